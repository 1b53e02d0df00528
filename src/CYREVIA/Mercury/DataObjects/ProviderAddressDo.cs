/*
 * Writes rows of the ProviderAddressTd table through the framework's command objects. Inserts
 * number each row within its _PRV_ID, updates are keyed on _PRV_ID plus _PRVADD_SEQNBR, and Delete
 * only rewrites the status column to "I". The insert overloads all lead into the three-argument
 * Insert, while Update and Delete take the database and transaction directly. When no transaction
 * is passed, a method opens one on the database and then commits or rolls it back itself. A
 * caller's transaction is left open for the caller to finish, and exceptions inside the main
 * bodies are stored in the returned OperationResult.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ProviderAddressDo
    {
        /// <summary>
        /// Checks through GenericDataObject that pValues holds _PRV_ID, _PRVADD_STATUS,
        /// _PRVADD_REGDATE and _PRVADD_REGUSER, reporting into pResult. The sequence column is not
        /// required because Insert computes it.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(ProviderAddressTd._PRV_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderAddressTd._PRVADD_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderAddressTd._PRVADD_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderAddressTd._PRVADD_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Goes through the database overload, so a null from CreateDatabase surfaces as a thrown
        /// DataBase_CannotBeNull exception, not in the OperationResult.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// With pDataBase null, the core Insert reads the sequence from pTransaction.DataBase and
        /// leaves commit or rollback to the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Validates, computes the next sequence for the _PRV_ID, writes every entry of pValues as
        /// a column, and returns the sequence in ReturnObject. Validation runs outside the try, so
        /// an exception from ValidateInsert propagates to the caller.
        /// </summary>
        public static OperationResult Insert(DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            InsertCommand oCmd;

            // Decides ownership: only a transaction created here is committed or rolled back by
            // this method.
            bool bLocalTransaction = pTransaction == null;

            OperationResult oResult = new OperationResult(ProviderAddressTd.TableName, "ProviderAddresses");

            ValidateInsert(pValues, oResult);
            if (oResult.IsValid)
            {
                try
                {
                    if (bLocalTransaction)
                    {
                        // Created inside the try, so a failing constructor is captured in
                        // OperationException and leaves pTransaction null, which the check before
                        // commit relies on.
                        pTransaction = new Transaction(pDataBase);
                    }
                    oCmd = new InsertCommand(ProviderAddressTd.TableName);

                    oResult.Trace("Provider Addresses: Pegando Sequence");
                    // Start at 1 and add the current maximum _PRVADD_SEQNBR among rows with the
                    // same _PRV_ID. For example, with a maximum of 3 the new row gets 4, and if
                    // the maximum comes back as 0 the first row gets 1.
                    decimal nNSeq = 1;
                    var list = new List<DBItem>();
                    list.Add(new DBItem(ProviderAddressTd._PRV_ID.Name, pValues[ProviderAddressTd._PRV_ID]));
                    // Uses pDataBase, or the transaction's database when called only with a
                    // transaction.
                    nNSeq += DataBaseSequence.GetMaxValueField(ProviderAddressTd.TableName, ProviderAddressTd._PRVADD_SEQNBR.Name, pDataBase ?? pTransaction.DataBase, list);

                    oResult.Trace("Provider Addresses: Adicionando campos ao objeto de insert");
                    // Any caller-supplied sequence is overwritten, and because pValues is the
                    // caller's collection, the caller sees the computed number afterward.
                    if (pValues.ContainsKey(ProviderAddressTd._PRVADD_SEQNBR))
                    {
                        pValues[ProviderAddressTd._PRVADD_SEQNBR] = nNSeq;
                    }
                    else
                    {
                        pValues.Add(ProviderAddressTd._PRVADD_SEQNBR, nNSeq);
                    }

                    // Every key becomes an insert column, including the computed sequence; the
                    // DataField's DBType is cast to the framework's ItemType.
                    foreach (DataField Field in pValues.Keys)
                    {
                        oCmd.Fields.Add(Field.Name, pValues[Field], (ItemType)Field.DBType);
                    }

                    oResult.Trace("Provider Addresses: Executando o Insert");
                    oCmd.Execute(pTransaction);
                    // Set only after Execute returns, so a failed insert leaves ReturnObject
                    // unset.
                    oResult.ReturnObject = nNSeq;
                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                }
                // The null check covers a local transaction whose constructor threw; the result's
                // validity after the try decides between commit and rollback.
                if (bLocalTransaction && pTransaction != null)
                {
                    if (oResult.IsValid)
                    {
                        pTransaction.Commit();
                    }
                    else
                    {
                        pTransaction.Rollback();
                    }
                }
            }

            return oResult;
        }

        /// <summary>
        /// Atualiza os dados do endereço, cada coluna tem que ser um dataField, pois
        /// serao feitas validações de pk e not null em cima de dataFields e nao de nomes de colunas
        /// já que esses nomes nao sao as colunas, são os dataFields a ser referidos(field.cs)
        /// </summary>
        /// <param name="pValues">Colunas a serem atualizadas indexadas por DataField</param>
        /// <param name="pDataBase">Banco de Dados, caso null passe a transacao e e vice versa</param>
        /// <returns>Resukltado da Operacao</returns>
        public static OperationResult Update(DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Update(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Entries of pValues whose DataField is in PKFields bind the WHERE clause, and the rest
        /// become SET columns. pValues must therefore carry _PRV_ID and _PRVADD_SEQNBR, or the
        /// placeholders have no values. Unlike Insert, nothing is validated beforehand.
        /// </summary>
        public static OperationResult Update(DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            //flag indicadora de transacao passada ou nao
            bool bLocalTransaction = pTransaction == null;

            UpdateCommand update;

            OperationResult oResult = new OperationResult(ProviderAddressTd.TableName, "ProviderAddress");

            if (oResult.IsValid)
            {
                try
                {

                    //caso nao haja transacao, eh instanciada
                    if (bLocalTransaction)
                    {
                        oResult.Trace("Provider Address: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    update = new UpdateCommand(ProviderAddressTd.TableName);

                    // Each placeholder is written as << followed by the column name, matching the
                    // Name under which Conditions entries are added below.
                    update.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProviderAddressTd._PRV_ID.Name, ProviderAddressTd._PRVADD_SEQNBR.Name);

                    foreach (DataField field in pValues.Keys)
                    {
                        // Membership in PKFields, not the column name, decides whether a value is
                        // a condition or a column to update.
                        if (ProviderAddressTd.PKFields.Contains(field))
                        {
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    oResult.Trace("Provider Address: Executando o Update");
                    // Runs against the transaction's database, passing false and the status column
                    // name to the framework command.
                    update.Execute(pTransaction.DataBase, false, ProviderAddressTd._PRVADD_STATUS.Name);

                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                }
                //caso a transacao tenha sido gerada localmente
                if (bLocalTransaction)
                {
                    // Commit or rollback happens only for a transaction created here. A caller's
                    // transaction stays open, even when this update failed.
                    if (oResult.IsValid)
                    {
                        oResult.Trace("Provider Address: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        oResult.Trace("Provider Address: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return oResult;
        }

        /// <summary>
        /// Marks the row rather than removing it: sets _PRVADD_STATUS to "I" for the row matched by
        /// _PRV_ID and _PRVADD_SEQNBR. Entries of pValues other than those two keys are ignored.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, DataBase.DataBase pDataBase, DataBase.Transaction pTransaction)
        {
            // Flag utilizada para verificar se foi criada uma nova conexão ou não(para caso de transações).
            bool bLocalTransaction = (pTransaction == null);

            UpdateCommand oCmd;

            OperationResult oResult = new OperationResult(ProviderAddressTd.TableName, "ProviderAddressesDo");

            if (oResult.IsValid)
            {
                try
                {
                    if (bLocalTransaction)
                    {
                        oResult.Trace("ProviderAddresses: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    oCmd = new UpdateCommand(ProviderAddressTd.TableName);

                    // The status is the only column written; the row and its other values remain
                    // in the table.
                    oCmd.Fields.Add(ProviderAddressTd._PRVADD_STATUS.Name, "I", ItemType.String);

                    oCmd.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProviderAddressTd._PRV_ID.Name,
                        ProviderAddressTd._PRVADD_SEQNBR.Name
                    );

                    // Both keys are read from pValues inside the try, so a missing key is stored
                    // in OperationException rather than thrown.
                    oCmd.Conditions.Add(ProviderAddressTd._PRV_ID.Name, pValues[ProviderAddressTd._PRV_ID]);
                    oCmd.Conditions.Add(ProviderAddressTd._PRVADD_SEQNBR.Name, pValues[ProviderAddressTd._PRVADD_SEQNBR]);

                    oResult.Trace("ProviderAddresses: Executando o Update");
                    oCmd.Execute(pTransaction.DataBase, false, ProviderAddressTd._PRVADD_STATUS.Name);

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
                        oResult.Trace("ProviderAddresses: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        oResult.Trace("ProviderAddresses: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return oResult;
        }
        
    }
}
