/*
 * Writes rows of the ProviderTelephoneTd table, numbering each row within its _PRV_ID. Inserts
 * take the next sequence from DataBaseSequence and return it in ReturnObject. Update binds
 * primary-key fields into its WHERE clause, and Delete rewrites _PRVTEL_STATUS to "I". In Update
 * and Delete, and in Insert through the database overload, the method commits or rolls back a
 * transaction of its own. A transaction passed in is left for the caller to finish.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ProviderTelephoneDo
    {
        /// <summary>
        /// Requires _PRV_ID, _TT_ID, _PRVTEL_STATUS, _PRVTEL_REGDATE and _PRVTEL_REGUSER in
        /// pValues. The sequence column is left out because Insert assigns it.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(ProviderTelephoneTd._PRV_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderTelephoneTd._TT_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderTelephoneTd._PRVTEL_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderTelephoneTd._PRVTEL_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderTelephoneTd._PRVTEL_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Any null database from CreateDatabase is turned into a thrown DataBase_CannotBeNull
        /// exception by the next overload.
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

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Computes the sequence before any local transaction exists, then builds the insert from
        /// all of pValues and runs it. Failures from the sequence lookup onward go into
        /// OperationException, while validation errors are reported by ValidateInsert.
        /// </summary>
        public static OperationResult Insert(DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            InsertCommand oCmd;
            // Stays null unless this method creates the transaction; commit and rollback check it
            // so that a caller's transaction is never finished here.
            Transaction oLocalTransaction = null;

            OperationResult oResult = new OperationResult(ProviderTelephoneTd.TableName, "ProviderTelephones");

            ValidateInsert(pValues, oResult);
            if (oResult.IsValid)
            {
                try
                {
                    oCmd = new InsertCommand(ProviderTelephoneTd.TableName);

                    oResult.Trace("Provider Telephones: Pegando Sequence");
                    // Taken from GetNext, with the per-_PRV_ID filter passed as a DBItem list.
                    decimal nSeq;
                    var list = new List<DBItem>();
                    list.Add(new DBItem(ProviderTelephoneTd._PRV_ID.Name, pValues[ProviderTelephoneTd._PRV_ID]));
                    // Per-supplier next sequence; uses pDataBase, or the transaction's database when
                    // reached through the transaction-only overload.
                    nSeq = DataBaseSequence.GetNext(ProviderTelephoneTd.TableName, ProviderTelephoneTd._PRVTEL_SEQNBR.Name, pDataBase ?? pTransaction.DataBase, list);

                    oResult.Trace("Provider Telephones: Adicionando campos ao objeto de insert");
                    // Overwrites any sequence the caller supplied, and the new number remains in
                    // the caller's pValues after the call.
                    if (pValues.ContainsKey(ProviderTelephoneTd._PRVTEL_SEQNBR))
                    {
                        pValues[ProviderTelephoneTd._PRVTEL_SEQNBR] = nSeq;
                    }
                    else
                    {
                        pValues.Add(ProviderTelephoneTd._PRVTEL_SEQNBR, nSeq);
                    }

                    // Each DataField key becomes one insert column, including the sequence just
                    // added.
                    foreach (DataField Field in pValues.Keys)
                    {
                        oCmd.Fields.Add(Field.Name, pValues[Field], (ItemType)Field.DBType);
                    }

                    oResult.Trace("Provider Telephones: Executando o Insert");
                    // Runs on the given transaction, left open for the caller to commit; a local
                    // transaction on pDataBase is used when reached through the database overload.
                    if (pTransaction == null)
                        oLocalTransaction = pTransaction = new Transaction(pDataBase);
                    oCmd.Execute(pTransaction);
                    // Commit is inside the try, so if it throws, the catch below records the error
                    // and attempts a rollback on the same transaction.
                    if (oLocalTransaction != null)
                        oLocalTransaction.Commit();
                    // Reached only after a successful execute, and commit when the transaction is
                    // local.
                    oResult.ReturnObject = nSeq;
                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                    // Skipped when the failure happened before the local transaction was created,
                    // such as during the sequence lookup, or when the transaction came from the
                    // caller.
                    if (oLocalTransaction != null)
                        oLocalTransaction.Rollback();
                }
            }

            return oResult;
        }

        /// <summary>
        /// Atualiza os dados do telefone, cada coluna tem que ser um dataField, pois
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

            // Nothing is validated before the command is built; the WHERE placeholders depend on
            // pValues containing _PRV_ID and _PRVTEL_SEQNBR.
            UpdateCommand update;

            OperationResult oResult = new OperationResult(ProviderTelephoneTd.TableName, "ProviderTelephonesDo");

            if (oResult.IsValid)
            {
                try
                {

                    //caso nao haja transacao, eh instanciada
                    if (bLocalTransaction)
                    {
                        oResult.Trace("ProviderTelephones: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    update = new UpdateCommand(ProviderTelephoneTd.TableName);

                    // Each placeholder is << followed by the column name, filled from Conditions
                    // entries added under that same name.
                    update.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProviderTelephoneTd._PRV_ID.Name, ProviderTelephoneTd._PRVTEL_SEQNBR.Name);

                    // Fields in PKFields go to Conditions, and all other fields become SET
                    // columns. A pValues holding only keys therefore produces an update with no
                    // columns to set.
                    foreach (DataField field in pValues.Keys)
                    {
                        if (ProviderTelephoneTd.PKFields.Contains(field))
                        {
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    oResult.Trace("ProviderTelephones: Executando o Update");
                    // Runs against the transaction's database, passing false and the status column
                    // name to the framework command.
                    update.Execute(pTransaction.DataBase, false, ProviderTelephoneTd._PRVTEL_STATUS.Name);

                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                }
                //caso a transacao tenha sido gerada localmente
                if (bLocalTransaction)
                {
                    // Only a transaction created in this method is finished here; the commit or
                    // rollback follows the result's validity.
                    if (oResult.IsValid)
                    {
                        oResult.Trace("ProviderTelephones: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        oResult.Trace("ProviderTelephones: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return oResult;
        }

        /// <summary>
        /// Marks the row instead of removing it: sets _PRVTEL_STATUS to "I" where _PRV_ID and
        /// _PRVTEL_SEQNBR match the values in pValues. Other entries of pValues are not used.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, DataBase.DataBase pDataBase, DataBase.Transaction pTransaction)
        {
            // Flag utilizada para verificar se foi criada uma nova conexão ou não(para caso de transações).
            bool bLocalTransaction = (pTransaction == null);

            UpdateCommand oCmd;

            OperationResult oResult = new OperationResult(ProviderTelephoneTd.TableName, "ProviderTelephonesDo");

            if (oResult.IsValid)
            {
                try
                {
                    if (bLocalTransaction)
                    {
                        oResult.Trace("ProviderTelephones: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    oCmd = new UpdateCommand(ProviderTelephoneTd.TableName);

                    // The status is the only column changed, so the row's other data stays in
                    // place.
                    oCmd.Fields.Add(ProviderTelephoneTd._PRVTEL_STATUS.Name, "I", ItemType.String);

                    oCmd.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProviderTelephoneTd._PRV_ID.Name,
                        ProviderTelephoneTd._PRVTEL_SEQNBR.Name
                    );

                    // Both key lookups happen inside the try, so a missing key ends in
                    // OperationException and a rollback of any local transaction.
                    oCmd.Conditions.Add(ProviderTelephoneTd._PRV_ID.Name, pValues[ProviderTelephoneTd._PRV_ID]);
                    oCmd.Conditions.Add(ProviderTelephoneTd._PRVTEL_SEQNBR.Name, pValues[ProviderTelephoneTd._PRVTEL_SEQNBR]);

                    oResult.Trace("ProviderTelephones: Executando o Update");
                    // Executes on pTransaction.DataBase with false and the status column name, in
                    // the same way Update does.
                    oCmd.Execute(pTransaction.DataBase, false, ProviderTelephoneTd._PRVTEL_STATUS.Name);
                    
                }
                catch (Exception ex)
                {
                    oResult.OperationException = new SerializableException(ex);
                }
                //caso a transacao tenha sido gerada localmente
                if (bLocalTransaction)
                {
                    // The caller's transaction is left open; only a locally created one is
                    // committed or rolled back.
                    if (oResult.IsValid)
                    {
                        oResult.Trace("ProviderTelephones: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        oResult.Trace("ProviderTelephones: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return oResult;
        }
    }
}
