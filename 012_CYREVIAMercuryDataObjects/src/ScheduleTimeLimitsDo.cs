/*
 * Writes rows of the schedule time limits table. Insert and Update take a DataFieldCollection of
 * column-to-value pairs and validate it into an OperationResult. They then build an InsertCommand
 * or UpdateCommand from the same pairs and run it inside a Transaction. When the caller passes no
 * transaction, one is opened over the given DataBase and committed or rolled back here; a
 * caller-supplied transaction is used but never finished, so the caller owns its outcome. Database
 * exceptions are stored on the result rather than thrown, while the convenience Insert overloads
 * throw on a null database or transaction.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ScheduleTimeLimitsDo
    {
        #region Validacao
        /// <summary>
        /// Runs the conversion checks and then the required-field checks even if conversion already
        /// failed, so one result can collect both kinds of error. The ID is required, so the caller
        /// must supply it rather than expect it to be generated here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Unlike ValidateInsert, required fields are checked only when conversion passed, so a
        /// badly typed collection reports conversion errors alone.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            //Valida a obrigatoriedade dos campos
            if (pResult.IsValid)
            {
                // The ID is required because Update reads it for the WHERE condition.
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Builds a DataBase from the connection info and delegates; if CreateDatabase returns
        /// null, the overload below throws DataBase_CannotBeNull.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// A null transaction makes the core Insert open and finish its own transaction on this
        /// database.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        /// <summary>
        /// A null database means the caller's transaction alone carries the command, and commit or
        /// rollback is left to the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // True only when no transaction was passed, and only then does this method commit or
            // roll back.
            bool localTransaction = pTransaction == null;
            InsertCommand command;
            OperationResult result = new OperationResult(TableDefinitions.ScheduleTimeLimitsTd.TableName, TableDefinitions.ScheduleTimeLimitsTd.TableName);

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Transação local, instanciando banco...");
                        // Opened inside the try, so if construction throws, pTransaction stays
                        // null and the closing block skips both commit and rollback.
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new InsertCommand(TableDefinitions.ScheduleTimeLimitsTd.TableName);

                    result.Trace("ScheduleTimeLimitsDo: Adicionando campos ao objeto de insert");
                    // Every key in the collection becomes an insert column, the ID included, with
                    // the field's DBType cast to ItemType.
                    foreach (DataField column in pValues.Keys)
                    {
                        command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                    }

                    result.Trace("ScheduleTimeLimitsDo: Executando o Insert");
                    command.Execute(pTransaction);
                }
                catch (Exception exception)
                {
                    // The exception is wrapped into the result instead of propagating, so callers
                    // must inspect the returned OperationResult.
                    result.OperationException = new SerializableException(exception);
                }
            }

            // Placed after the try so a local transaction is finished on both paths; it is skipped
            // when validation failed, because no transaction was opened then.
            if (localTransaction && pTransaction != null)
            {
                // IsValid is read after any exception has been recorded on the result, choosing
                // Commit or Rollback from that state.
                if (result.IsValid)
                {
                    result.Trace("ScheduleTimeLimitsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ScheduleTimeLimitsDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        #endregion

        #region Update
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = pTransaction == null;
            UpdateCommand command;
            OperationResult result = new OperationResult(TableDefinitions.ScheduleTimeLimitsTd.TableName, "ScheduleTimeLimits");

            ValidateUpdate(pValues, result, pDataBase);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new UpdateCommand(TableDefinitions.ScheduleTimeLimitsTd.TableName);

                    result.Trace("ScheduleTimeLimitsDo: Adicionando campos ao objeto de update");
                    foreach (DataField column in pValues.Keys)
                    {
                        // The ID is kept out of the SET list and used only as the match key.
                        if (column != TableDefinitions.ScheduleTimeLimitsTd._STL_ID)
                        {
                            command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                        }
                    }

                    // For a column named ID this yields "WHERE ID = <<ID"; the name after <<
                    // matches the Conditions entry added next, which carries the value.
                    command.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.ScheduleTimeLimitsTd._STL_ID.Name);
                    command.Conditions.Add(TableDefinitions.ScheduleTimeLimitsTd._STL_ID.Name, pValues[TableDefinitions.ScheduleTimeLimitsTd._STL_ID]);

                    result.Trace("ScheduleTimeLimitsDo: Executando o Update");
                    command.Execute(pTransaction);

                    // The commit sits inside the try, so an exception from Execute or from Commit
                    // itself reaches the catch, which rolls back.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    result.OperationException = new SerializableException(exception);

                    if (localTransaction && pTransaction != null)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
