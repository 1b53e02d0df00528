/*
 * Inserts recharge provider account detail rows. The Insert overloads funnel into the
 * three-argument form. That form validates the fields, opens and finishes a local transaction when
 * none is passed, and inserts every key of pValues as supplied. No sequence is read and no field
 * is added here. Apart from the null-argument guards, errors are returned in the OperationResult.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System;

    public static class RechargeProviderAccountDtDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            // Required-field checks are skipped when conversion already failed, so only the
            // conversion errors are reported.
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(RechargeProviderAccountDtTd._PRV_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeProviderAccountDtTd._RPAD_TRANID, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeProviderAccountDtTd._RPAD_AMOUNT, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeProviderAccountDtTd._RPAD_DATE, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeProviderAccountDtTd._RPAD_DC, pValues, pResult);
            }
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo) {
            // Builds a new DataBase from the connection info on every call, then lets the next
            // overload own the transaction.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // With a caller transaction the local branch is never taken, so the null DataBase sent
            // on is never used.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues) {
            // True when this call creates the transaction and so must commit or roll it back.
            bool localTransaction = (pTransaction == null);
            InsertCommand pInsertCommand;

            OperationResult result = new OperationResult(RechargeProviderAccountDtTd.TableName, "RechargeProviderAccountDtDo");

            ValidateInsert(pValues, result);
            if (result.IsValid) {
                try {
                    //Criando o DataBase e Transaction...
                    if (localTransaction) {
                        result.Trace ("RechargeProviderAccountDtDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction (pDataBase);
                    }

                    pInsertCommand = new InsertCommand (RechargeProviderAccountDtTd.TableName);
                    // Every key in pValues, unchanged, becomes an insert column with its DBType
                    // cast to ItemType.
                    foreach (DataField fld in pValues.Keys) {
                        pInsertCommand.Fields.Add (fld.Name, pValues[fld], (ItemType)fld.DBType);
                    }

                    result.Trace ("RechargeProviderAccountDtDo: Executando o Insert");
                    pInsertCommand.Execute (pTransaction);

                } catch (Exception x) {
                    result.OperationException = new SerializableException (x);
                }

            }

            // This block runs even after failed validation, but pTransaction is then still null
            // for a local call, so nothing is finished.
            if (localTransaction && pTransaction != null) {
                if (result.IsValid) {
                    result.Trace ("RechargeProviderAccountDtDo: Insert finalizado, executando commit");
                    pTransaction.Commit ();
                } else {
                    result.Trace ("RechargeProviderAccountDtDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback ();
                }
            }
            return result;
        }
    }
}
