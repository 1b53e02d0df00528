/*
 * Inserts rows into the RechargeProviderPaymentDetails table and reports the outcome as an
 * OperationResult carrying trace messages. Three entry overloads all lead to the one taking both a
 * DataBase and a Transaction. The first builds the DataBase from connection info. The second
 * demands a database and passes no transaction, so the insert runs in its own transaction. The
 * third demands a caller's transaction and leaves committing to that caller.
 */
using System;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class RechargeProviderPaymentDetailsDo
    {
        #region Validations
        /// <summary>
        /// Only value conversion is checked, and no field is marked required.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }
        #endregion

        #region Insert
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // A new DataBase is created from pInfo on every call and handed on with no
            // transaction, so the insert commits or rolls back on its own.
            return (Insert(Instance.CreateDatabase(pInfo), pValues));
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return (Insert(pDataBase, null, pValues));
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return (Insert(null, pTransaction, pValues));
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // True when no transaction was given. The insert then creates one from pDataBase and
            // commits or rolls it back itself.
            Boolean vLocalTransaction = (pTransaction == null);

            InsertCommand oInsert;
            OperationResult oResult = new OperationResult(RechargeProviderPaymentDetailsTd.TableName, "RechargeProviderPaymentDetailsDo");
            oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Iniciar insert ..."));

            ValidateInsert(pValues, oResult);

            if (oResult.IsValid)
            {
                try
                {
                    if (vLocalTransaction)
                    {
                        oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Transação local, instanciar banco..."));
                        pTransaction = new Transaction(pDataBase);
                    }

                    oInsert = new InsertCommand(RechargeProviderPaymentDetailsTd.TableName);

                    oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Montar comando insert..."));
                    // Every field in pValues becomes a column of the insert, with its DBType cast
                    // to ItemType.
                    foreach (DataField field in pValues.Keys)
                        oInsert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Executar comando insert..."));
                    oInsert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    oResult.Trace(String.Format("Erro ao executar comando insert na tabela RechargeProviderPaymentDetails..."));
                    oResult.OperationException = new SerializableException(ex);
                }
            }

            // The null guard covers validation failure and an exception from the Transaction
            // constructor, where no transaction exists to finish.
            if (vLocalTransaction && pTransaction != null)
            {
                if (oResult.IsValid)
                {
                    oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Insert finalizado, executar commit..."));
                    pTransaction.Commit();
                }
                else
                {
                    oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Insert realizado com erros, executar rollback..."));
                    pTransaction.Rollback();
                }
            }

            oResult.Trace(String.Format("RechargeProviderPaymentDetailsDo: Fim do insert."));
            return (oResult);
        }
        #endregion
    }
}
