using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Data access for supplier e-mail rows, keyed by supplier id plus a per-supplier sequence
	/// number; every entry point reports failures through the returned OperationResult rather than
	/// by throwing.
	/// </summary>
	public class ProviderEmailDo
	{
        /// <summary>
        /// Only the supplier id and the e-mail type are required; status and registration fields
        /// are not checked here, unlike addresses and phones.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(ProviderEmailTd._PRV_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderEmailTd._EMT_ID, pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Runs without a transaction; a null database throws at once instead of returning an
        /// invalid result.
        /// </summary>
        public static OperationResult Insert(DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Runs inside the caller's transaction, which the caller must commit or roll back.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            InsertCommand oCmd;

            OperationResult oResult = new OperationResult(ProviderEmailTd.TableName, "Provider");

            ValidateInsert(pValues, oResult);
            
            // Only the e-mail insert checks value conversion before building the command.
            GenericDataObject.ValidateConversion(pValues, oResult);

            if (oResult.IsValid)
            {
                try
                {
                    oCmd = new InsertCommand(ProviderEmailTd.TableName);

                    oResult.Trace("Provider Emails: Pegando Sequence");
                    decimal nSeq;
                    var list = new List<DBItem>();
                    // Restricting by supplier id makes the sequence count per supplier, so two
                    // suppliers can each hold sequence 1.
                    list.Add(new DBItem(ProviderEmailTd._PRV_ID.Name, pValues[ProviderEmailTd._PRV_ID]));

                    // Whichever of database or transaction is non-null supplies the connection for
                    // the sequence lookup.
                    nSeq = DataBaseSequence.GetNext(ProviderEmailTd.TableName, ProviderEmailTd._PRVEM_SEQNBR.Name, pDataBase != null ? pDataBase : pTransaction.DataBase, list);

                    oResult.Trace("Provider Emails: Adicionando campos ao objeto de insert");
                    // Add rather than assign: if the caller already put a sequence number in
                    // pValues this is expected to fail and the error lands in the result. The
                    // caller's collection is changed, so it cannot be reused for a second insert
                    // unchanged.
                    pValues.Add(ProviderEmailTd._PRVEM_SEQNBR, nSeq);

                    // Every key in pValues becomes a column, so the collection must hold only
                    // fields of this table.
                    foreach (DataField Field in pValues.Keys)
                    {
                        oCmd.Fields.Add(Field.Name, pValues[Field], (ItemType)Field.DBType);
                    }

                    oResult.Trace("Provider Emails: Executando o Insert");
                    // Executed against pTransaction, or against a local transaction on pDataBase
                    // when called through the database overload. Unlike the other inserts, the new
                    // sequence number is not placed in ReturnObject.
                    if (pTransaction != null)
                        oCmd.Execute(pTransaction);
                    else
                    {
                        Transaction oLocalTransaction = new Transaction(pDataBase);
                        try
                        {
                            oCmd.Execute(oLocalTransaction);
                            oLocalTransaction.Commit();
                        }
                        catch
                        {
                            oLocalTransaction.Rollback();
                            throw;
                        }
                    }
                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                }
            }

            return oResult;
        }
        
        /// <summary>
        /// Atualiza os dados da Emails, cada coluna tem que ser um dataField, pois
        /// serao feitas validações de pk e not null em cima de dataFields e nao de nomes de colunas
        /// já que esses nomes nao sao as colunas, são os dataFields a ser referidos(field.cs)
        /// </summary>
        /// <param name="pValues">Colunas a serem atualizadas indexadas por DataField</param>
        /// <param name="pDataBase">Banco de Dados, caso null passe a transacao e e vice versa</param>
        /// <param name="pTransaction">Transacao, caso null passe o banco de dados e vice versa</param>
        /// <returns>Resukltado da Operacao</returns>
        public static OperationResult Update(DataFieldCollection pValues, DataBase.DataBase pDataBase, DataBase.Transaction pTransaction)
        {
            //flag indicadora de transacao passada ou nao
            bool bLocalTransaction = pTransaction == null;

            UpdateCommand update;

            // The result is tagged with the supplier table name, not the e-mail table name.
            OperationResult oResult = new OperationResult(ProviderTd.TableName, "ProviderEmailsDo");

            if (oResult.IsValid)
            {
                try
                {

                    //caso nao haja transacao, eh instanciada
                    if (bLocalTransaction)
                    {
                        oResult.Trace("Provider Emails: Transação local, instanciando banco...");
                        // A transaction opened here is always closed below by commit or rollback;
                        // one passed in is left open for the caller.
                        pTransaction = new Transaction(pDataBase);
                    }
                    update = new UpdateCommand(ProviderEmailTd.TableName);

                    // The key values are bound through the <<name placeholders; the primary-key
                    // fields in pValues fill Conditions below.
                    update.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProviderEmailTd._PRV_ID.Name, ProviderEmailTd._PRVEM_SEQNBR.Name);

                    foreach (DataField field in pValues.Keys)
                    {
                        // Primary-key fields go to the WHERE clause and never into SET, so the key
                        // itself cannot be changed through this method.
                        if (ProviderEmailTd.PKFields.Contains(field))
                        {
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    oResult.Trace("Provider Emails: Executando o Update");
                    // Sends the status column name to the command; the update runs on the
                    // transaction's database.
                    update.Execute(pTransaction.DataBase, false, ProviderEmailTd._PRVEM_STATUS.Name);

                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                }
                //caso a transacao tenha sido gerada localmente
                if (bLocalTransaction)
                {
                    if (oResult.IsValid)
                    {
                        oResult.Trace("Provider Emails: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        oResult.Trace("Provider Emails: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return oResult;
        }

    }
}
