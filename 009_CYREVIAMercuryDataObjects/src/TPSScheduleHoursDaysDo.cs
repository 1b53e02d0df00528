/*
 * Validates and writes rows of the TpsScheduleHoursDays table through framework insert and update
 * commands. Insert and Update first check that the values convert and that the seven required
 * columns are present. Only then do they build a command from the fields in the collection. When
 * the caller passes no transaction, a local one is opened on the database and ended here; with a
 * caller's transaction, nothing here commits or rolls back. Exceptions raised while building or
 * running a command are caught and stored on the returned OperationResult rather than rethrown.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TpsScheduleHoursDaysDo
    {
        #region Validate

        /// <summary>
        /// The conversion check and all seven required-field checks run unconditionally, so one
        /// call can record several errors at once on pResult.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._SHOG_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_DATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Unlike ValidateInsert, the required checks run only when conversion succeeded, so a
        /// conversion error is reported on its own; pDataBase is not read here.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TPS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_DATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGUSER, pValues, pResult);
            }
        }

        #endregion

        #region Insert

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Creates a database from the connection info and passes it to the two-argument
            // overload, which supplies a null transaction, so this insert opens and ends its own
            // local transaction.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // Null is rejected here because, with no transaction, the three-argument overload
            // would open a local transaction on pDataBase.
            if (pDataBase != null)
            {
                return Insert(pDataBase, null, pValues);
            }
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null database is passed on purpose: with a transaction supplied, the
            // three-argument overload never opens a local transaction, which is the only place it
            // uses pDataBase.
            if (pTransaction != null)
            {
                return Insert(null, pTransaction, pValues);
            }
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // local records whether this call owns the transaction; it decides both whether one is
            // opened below and whether this method commits or rolls it back at the end.
            bool local = pTransaction == null;
            InsertCommand insertCmd;
            OperationResult result = new OperationResult(TableDefinitions.TpsScheduleHoursDaysTd.TableName, TableDefinitions.TpsScheduleHoursDaysTd.TableName);

            // Validation runs before any transaction is created, so invalid input never opens a
            // local transaction.
            ValidateInsert(pValues, result);
            
            if (result.IsValid)
            {
                try
                {
                    if (local)
                    {
                        result.Trace("TpsScheduleHoursDaysDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    insertCmd = new InsertCommand(TableDefinitions.TpsScheduleHoursDaysTd.TableName);

                    result.Trace("TpsScheduleHoursDaysDo: Adicionando campos ao objeto de insert");
                    // Every field in pValues becomes a column of the INSERT, including TSHD_ID, so
                    // the caller supplies the key; each value is typed by casting the field's
                    // DBType to ItemType.
                    foreach (DataField field in pValues.Keys)
                    {
                        insertCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("TpsScheduleHoursDaysDo: Executando o Insert");
                    insertCmd.Execute(pTransaction);

                }
                catch (Exception exc)
                {
                    // The exception is stored instead of rethrown, so callers must inspect the
                    // result; the commit or rollback decision below then reads result.IsValid.
                    result.OperationException = new SerializableException(exc);
                }
            }

            // This runs even when validation failed. In that case no transaction was opened, so
            // pTransaction is still null here and the block is skipped.
            if (local && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("TpsScheduleHoursDaysDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("TpsScheduleHoursDaysDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return result;
        }

        #endregion

        #region Update
        /// <summary>
        /// With pTransaction null, a local transaction is opened on pDataBase and committed only on
        /// success and rolled back when an exception is caught.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Same ownership rule as Insert, but here the commit happens inside the try and the
            // rollback only in the catch.
            bool local = pTransaction == null;
            UpdateCommand updateCmd;
            OperationResult result = new OperationResult(TableDefinitions.TpsScheduleHoursDaysTd.TableName, TableDefinitions.TpsScheduleHoursDaysTd.TableName);

            ValidateUpdate(pValues, result, pDataBase);

            if (result.IsValid)
            {
               try
                {
                    if (local)
                    {
                        result.Trace("TpsScheduleHoursDaysDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    
                    updateCmd = new UpdateCommand(TableDefinitions.TpsScheduleHoursDaysTd.TableName);

                    result.Trace("TpsScheduleHoursDaysDo: Adicionando campos ao objeto de update");
                    foreach (DataField field in pValues.Keys)
                    {
                        // TSHD_ID is left out of the SET list and used only in the WHERE clause,
                        // so this method never changes the key of an existing row.
                        if (field != TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID)
                        {
                            updateCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }
                    // For a column named X this produces "WHERE X = <<X"; the <<X placeholder is
                    // filled from the Conditions entry added next, which is keyed by the same
                    // Name.
                    updateCmd.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID.Name);
                    updateCmd.Conditions.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID.Name, pValues[TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID]);

                    result.Trace("TpsScheduleHoursDaysDo: Executando o Update");
                    updateCmd.Execute(pTransaction);

                    // Commit sits inside the try, so an exception thrown by Commit itself lands in
                    // the catch below and triggers the rollback there.
                    if (local)
                    {
                        if (result.IsValid)
                        {
                            result.Trace("TpsScheduleHoursDaysDo: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                    }
                }
                catch (Exception exc)
                {
                    result.OperationException = new SerializableException(exc);
                    // When local, pTransaction is still null only if creating the Transaction
                    // threw, and then there is nothing to roll back.
                    if (local && pTransaction != null)
                    {
                        result.Trace("TpsScheduleHoursDaysDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return result;
           
        }
        #endregion
    }
}
