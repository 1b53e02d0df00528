/*
 * Inserts one row into the CreditSeriesAccountMt table from a collection of field values and
 * reports the outcome on an OperationResult. The overloads all end in the three-argument Insert.
 * One builds a DataBase from connection info, one requires a database and passes no transaction,
 * and one requires a transaction and passes no database. The core method validates, opens its own
 * transaction when none was given, adds every key of the collection as an insert column and
 * executes. Only a transaction it opened is committed or rolled back here.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    public static class CreditSeriesAccountMtDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
            }
        }

        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
            }
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds the database from the connection info and takes the database-only path, so
            // the insert runs in a transaction local to this call.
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
            // With a caller's transaction the database argument is null, because the transaction
            // alone carries the insert and is not ended here.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lControlled = (pTransaction == null);

            OperationResult lResult = new OperationResult(CreditSeriesAccountMtTd.TableName, "CreditSeriesAccountMtDo");

            lResult.Trace("CreditSeriesAccountMtDo: Iniciar insert ...");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lControlled)
                    {
                        lResult.Trace("CreditSeriesAccountMtDo: Transação local, instanciar banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lCommand = new InsertCommand(CreditSeriesAccountMtTd.TableName);

                    // Every key goes into the statement unfiltered, each typed by casting its
                    // DBType to ItemType.
                    foreach (DataField lDataField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lDataField.Name, pValues[lDataField], (ItemType)lDataField.DBType);
                    }

                    lResult.Trace("CreditSeriesAccountMtDo: Executar comando insert...");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.Trace("Erro ao executar comando insert na tabela CreditSeriesAccountMt...");
                    // Failures are stored on the result, so callers read the returned
                    // OperationResult instead of catching.
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Only a transaction opened by this call is ended here; commit or rollback follows the
            // result's IsValid after the insert attempt.
            if (lControlled && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CreditSeriesAccountMtDo: Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CreditSeriesAccountMtDo: Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            }

            lResult.Trace("CreditSeriesAccountMtDo: Fim do insert.");
            return lResult;
        }
    }
}
