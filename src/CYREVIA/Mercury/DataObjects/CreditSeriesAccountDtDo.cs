/*
 * Inserts one row into the CreditSeriesAccountDt table from a collection of field values and
 * reports the outcome on an OperationResult instead of throwing. The public overload requires a
 * caller transaction and forwards to the three-argument Insert. That method validates the values,
 * copies every key into an InsertCommand and executes it. When no transaction is passed, it opens
 * its own on the given database and commits or rolls it back at the end; a caller's transaction is
 * left for the caller to finish.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    public static class CreditSeriesAccountDtDo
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

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction is refused with an exception before any trace or validation, so
            // this overload always joins the caller's transaction and never commits it.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction marks this call as owner of a local transaction, which it must
            // end itself below.
            bool lControlled = (pTransaction == null);

            OperationResult lResult = new OperationResult(CreditSeriesAccountDtTd.TableName, "CreditSeriesAccountDtDo");

            lResult.Trace("CreditSeriesAccountDtDo: Iniciar insert ...");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lControlled)
                    {
                        lResult.Trace("CreditSeriesAccountDtDo: Transação local, instanciar banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lCommand = new InsertCommand(CreditSeriesAccountDtTd.TableName);

                    // Each key becomes one insert column with its value and its DBType cast to
                    // ItemType; three keys give three columns. Keys are not checked against the
                    // table's fields.
                    foreach (DataField lDataField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lDataField.Name, pValues[lDataField], (ItemType)lDataField.DBType);
                    }

                    lResult.Trace("CreditSeriesAccountDtDo: Executar comando insert...");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.Trace("Erro ao executar comando insert na tabela CreditSeriesAccountDt...");
                    // The exception is kept on the result rather than rethrown, and the
                    // commit-or-rollback choice below reads that result.
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // When validation fails, pTransaction is never created. In controlled mode it is still
            // null here and there is nothing to commit or roll back.
            if (lControlled && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CreditSeriesAccountDtDo: Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CreditSeriesAccountDtDo: Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            }

            lResult.Trace("CreditSeriesAccountDtDo: Fim do insert.");
            return lResult;
        }
    }
}
