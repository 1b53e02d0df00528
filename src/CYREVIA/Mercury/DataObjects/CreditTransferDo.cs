/*
 * Inserts credit transfer rows, taking the key from a counter and reporting the outcome on an
 * OperationResult instead of throwing. The overloads for connection info, a database or a
 * transaction all reach the three-argument Insert, and only the first two leave the transaction to
 * it. That method validates, opens a local transaction when none is given and draws the key
 * through the transaction's own connection settings. It then adds the key to the field values,
 * copies every key into an InsertCommand and executes. Finally it commits or rolls back a local
 * transaction according to the result.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Inserts credit transfers. The key comes from the SEQUENCESCONTROL counter CT_ID.
    /// </summary>
    public static class CreditTransferDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Creates the database from pInfo and runs the insert in a transaction local to this
            // call.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is refused with an exception; with a database and no transaction,
            // the insert opens and ends its own transaction.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // A caller's transaction is required here; the database passed on is null, and the key
            // lookup below works from the transaction's database instead.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this call opens one on pDataBase and must commit or roll it
            // back itself.
            bool lControlled = (pTransaction == null);

            OperationResult lResult = new OperationResult(CreditTransferTd.TableName, "CreditTransferDo");

            lResult.Trace("CreditTransferDo: Iniciar insert ...");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lControlled)
                    {
                        lResult.Trace("CreditTransferDo: Transação local, instanciar banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lCommand = new InsertCommand(CreditTransferTd.TableName);

                    lResult.Trace("CreditTransferDo: Obter sequence " + CreditTransferTd.SequenceName + "...");
                    // The ID comes from the SEQUENCESCONTROL counter CT_ID, with which CardTransfer
                    // numbers credit transfers too, read through the connection settings of the
                    // transaction. With existing IDs up to 57 the counter gives 58; it hands out
                    // each value once, so two transactions inserting at once get different IDs.
                    decimal lNewID = DataBaseSequence.GetNext(CreditTransferTd.TableName, CreditTransferTd._CT_ID.Name,
                        new ConnectionInfo(pTransaction.DataBase.ConnectionString, (int)pTransaction.DataBase.DataBaseType, null), null, CreditTransferTd.SequenceName);

                    lResult.Trace("CreditTransferDo: Montar comando insert...");
                    // The new key is written into the caller's pValues, so that collection holds
                    // _CT_ID after the call, even if the insert then fails.
                    pValues.Add(CreditTransferTd._CT_ID, lNewID);

                    // Every key, including the new _CT_ID, becomes one insert column typed by its
                    // DBType.
                    foreach (DataField lDataField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lDataField.Name, pValues[lDataField], (ItemType)lDataField.DBType);
                    }

                    lResult.Trace("CreditTransferDo: Executar comando insert...");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.Trace("Erro ao executar comando insert na tabela CreditTransfer...");
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Only a transaction opened here is finished; failed validation leaves pTransaction
            // null in local mode, and a caller's transaction is never committed or rolled back by
            // this method.
            if (lControlled && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CreditTransferDo: Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CreditTransferDo: Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            }

            lResult.Trace("CreditTransferDo: Fim do insert.");
            return lResult;
        }
    }
}
