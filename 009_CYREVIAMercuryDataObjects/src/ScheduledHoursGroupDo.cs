/*
 * Writes rows of the scheduled hours group table through the framework's insert and update command
 * objects, taking a field-to-value collection from the caller. Every insert overload funnels into
 * one four-argument worker, and update has a single worker of the same shape: values are first
 * checked by a validation routine that records problems in an OperationResult, and only a
 * still-valid result leads to building and executing a command. The worker owns the transaction
 * only when the caller passes none. In that case it opens a transaction from the given database
 * and commits or rolls it back itself. A caller's transaction is left open for the caller to
 * finish. Failures while executing a command are caught and stored in the returned result instead
 * of propagating.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static holder with no fields, so calls share no state beyond the database or transaction
    /// handed in.
    /// </summary>
    public static class ScheduledHoursGroupDo
    {
        #region Consultas

        #region Validação
        /// <summary>
        /// The conversion check runs first, and the five required-field checks run after it even
        /// when conversion failed. One call can therefore record a bad conversion and missing
        /// fields together, and the caller reads the combined verdict through pResult.IsValid.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Unlike the insert check, the required-field checks run only when conversion passed, so a
        /// value that fails conversion is reported alone. The same five fields are required as for
        /// insert, so an update must carry the full row, key included.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Creates a database from the connection info and delegates to the database overload, so a
        /// null from CreateDatabase reaches that overload's null guard.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// A database with no transaction makes the worker open, commit or roll back a transaction
        /// of its own.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase == null)
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);

            return Insert(pDataBase, null, pValues);
        }

        /// <summary>
        /// Null is passed for the database because a caller's transaction means the worker never
        /// opens one, so it never reads that argument.
        /// </summary>
        public static OperationResult Insert(Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction == null)
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);

            return Insert(null, pTransaction, pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // Fixed from the incoming argument before pTransaction may be reassigned, so the
            // commit or rollback decision below still reflects whether the caller supplied a
            // transaction.
            bool localTransaction = pTransaction == null;
            InsertCommand sqlCommand;
            var result = new OperationResult(TableDefinitions.ScheduledHoursGroupTd.TableName, TableDefinitions.ScheduledHoursGroupTd.TableName);

            // If validation fails, no transaction is opened and no command is built; the result
            // comes back carrying only its validation errors.
            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduledHoursGroupDo: Transação local, instanciando banco...");
                        // Opened inside the try, so a failure here is caught and pTransaction
                        // stays null, which makes the finishing block below skip both commit and
                        // rollback.
                        pTransaction = new Framework.DataBase.Transaction(pDataBase);
                    }

                    sqlCommand = new InsertCommand(TableDefinitions.ScheduledHoursGroupTd.TableName);
                    result.Trace("ScheduledHoursGroupDo: Adicionando campos ao objeto de insert");
                    foreach (DataField field in pValues.Keys)
                    {
                        // Every supplied field, the key included, becomes a column of the insert,
                        // with the column type taken by casting the field's DBType to ItemType.
                        sqlCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("ScheduledHoursGroupDo: Executando o Insert");
                    sqlCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {

                    // The exception is kept in the result rather than rethrown, and the result's
                    // validity then chooses commit or rollback below.
                    result.OperationException = new SerializableException(ex);
                }
            }

            // Commit and rollback sit outside the try, so an exception thrown by either one is not
            // caught here and reaches the caller. With a caller's transaction neither runs, and
            // the insert stays pending in that transaction.
            if (localTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("ScheduledHoursGroupDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ScheduledHoursGroupDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        #endregion
        
        #region Update
         
        /// <summary>
        /// The only update entry point: when pTransaction is null, pDataBase is used to open the
        /// transaction.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // With a caller's transaction the caller decides commit or rollback; with a local one
            // commit happens here inside the try, and rollback in the catch.
            bool localTransaction = pTransaction == null;
            UpdateCommand sqlCommand;
            var result = new OperationResult(TableDefinitions.ScheduledHoursGroupTd.TableName, "ScheduledHoursGroup");
            ValidateUpdate(pValues, result, pDataBase);
            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduledHoursGroupDo: Transação local, instanciando banco...");
                        pTransaction = new Framework.DataBase.Transaction(pDataBase);
                    }
                    sqlCommand = new UpdateCommand(TableDefinitions.ScheduledHoursGroupTd.TableName);
                    result.Trace("ScheduledHoursGroupDo: Adicionando campos ao objeto de update");

                    foreach (DataField field in pValues.Keys)
                    {
                        // The key is kept out of the SET list and used only to pick the row. For
                        // example, values for SHOG_ID, SHOG_DESC and SHOG_STATUS set the
                        // description and status of the row whose SHOG_ID matches.
                        if (field != TableDefinitions.ScheduledHoursGroupTd._SHOG_ID)
                        {
                            sqlCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    // The "<<" placeholder in the condition text uses the key column's name, and
                    // the next line adds a condition under that same name carrying the key value,
                    // so the two names must stay equal.
                    sqlCommand.Condition = $"WHERE {TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name} = <<{TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name}";
                    sqlCommand.Conditions.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name, pValues[TableDefinitions.ScheduledHoursGroupTd._SHOG_ID]);

                    result.Trace("ScheduledHoursGroupDo: Executando o Update");
                    sqlCommand.Execute(pTransaction);

                    // When Execute throws, this commit is skipped and the exception is stored in
                    // the result; the local transaction is then rolled back in the catch.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("ScheduledHoursGroupDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Commit also runs inside the try, so a failing commit lands here as well and
                    // is stored in the result. A failed opening leaves pTransaction null, and then
                    // no rollback is attempted.
                    result.OperationException = new SerializableException(ex);
                    if (localTransaction && pTransaction != null)
                    {
                        result.Trace("ScheduledHoursGroupDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return result;
        }
        #endregion
        
        #endregion
    }
}
