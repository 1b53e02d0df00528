/*
 * Inserts and updates rows of the schedule time limits table from a field-to-value collection,
 * using the framework's command objects. The public insert overloads all reach one four-argument
 * worker, and update uses a single worker built the same way. Both validate into an
 * OperationResult first and touch the database only when the result is still valid. Execution
 * errors are captured in the result. A transaction is created, committed and rolled back here only
 * when the caller passes none. Otherwise the caller's transaction is used as is and left open.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Stateless static class; each call works only on the arguments it receives.
    /// </summary>
    public static class ScheduleTimeLimitsDo
    {
        #region Consultas

        #region Validação
        /// <summary>
        /// Four fields are required: id, status, registration date and registration user. These
        /// checks run even after a conversion failure, so both kinds of error can appear in one
        /// result.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// The required checks are skipped when conversion already failed, so an update with a bad
        /// value reports only that conversion error.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduleTimeLimitsTd._STL_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Obtains a database from the connection info and continues through the database overload
        /// and its null check.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// With a database and no transaction, the worker manages its own transaction.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase == null)
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);

            return Insert(pDataBase, null, pValues);
        }

        /// <summary>
        /// A caller's transaction means no local transaction is opened, so no database is needed
        /// and null is passed.
        /// </summary>
        public static OperationResult Insert(Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction == null)
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);

            return Insert(null, pTransaction, pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // Captured before pTransaction may be replaced by a local one, so it remembers who
            // must finish the transaction.
            bool localTransaction = pTransaction == null;
            InsertCommand sqlCommand;
            var result = new OperationResult(TableDefinitions.ScheduleTimeLimitsTd.TableName, TableDefinitions.ScheduleTimeLimitsTd.TableName);

            // A failed validation skips everything up to the return, and no transaction is opened.
            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Transação local, instanciando banco...");
                        // A failure to open lands in the catch with pTransaction still null, and
                        // the block below then neither commits nor rolls back.
                        pTransaction = new Framework.DataBase.Transaction(pDataBase);
                    }

                    sqlCommand = new InsertCommand(TableDefinitions.ScheduleTimeLimitsTd.TableName);
                    result.Trace("ScheduleTimeLimitsDo: Adicionando campos ao objeto de insert");
                    // All supplied fields go into the insert, the id among them, typed by casting
                    // DBType to ItemType.
                    foreach (DataField field in pValues.Keys)
                    {
                        sqlCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("ScheduleTimeLimitsDo: Executando o Insert");
                    sqlCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {

                    result.OperationException = new SerializableException(ex);
                }
            }

            // This runs after the try, so an exception from Commit or Rollback goes to the caller
            // instead of into the result. It has no effect when the caller supplied the
            // transaction.
            if (localTransaction && pTransaction != null)
            {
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
         
        /// <summary>
        /// Only update overload; with no transaction supplied, a transaction is opened from
        /// pDataBase.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = pTransaction == null;
            UpdateCommand sqlCommand;
            var result = new OperationResult(TableDefinitions.ScheduleTimeLimitsTd.TableName, "ScheduleTimeLimits");
            ValidateUpdate(pValues, result, pDataBase);
            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Transação local, instanciando banco...");
                        pTransaction = new Framework.DataBase.Transaction(pDataBase);
                    }
                    sqlCommand = new UpdateCommand(TableDefinitions.ScheduleTimeLimitsTd.TableName);
                    result.Trace("ScheduleTimeLimitsDo: Adicionando campos ao objeto de update");

                    foreach (DataField field in pValues.Keys)
                    {
                        // The id column is excluded from the SET list and serves only as the row
                        // selector, so every other supplied field is overwritten on the row whose
                        // id matches.
                        if (field != TableDefinitions.ScheduleTimeLimitsTd._STL_ID)
                        {
                            sqlCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    // The placeholder name after "<<" is the id column's name, and it matches the
                    // name under which the id value is added on the next line.
                    sqlCommand.Condition = $"WHERE {TableDefinitions.ScheduleTimeLimitsTd._STL_ID.Name} = <<{TableDefinitions.ScheduleTimeLimitsTd._STL_ID.Name}";
                    sqlCommand.Conditions.Add(TableDefinitions.ScheduleTimeLimitsTd._STL_ID.Name, pValues[TableDefinitions.ScheduleTimeLimitsTd._STL_ID]);

                    result.Trace("ScheduleTimeLimitsDo: Executando o Update");
                    sqlCommand.Execute(pTransaction);

                    // A thrown Execute skips this commit; the catch below rolls back the local
                    // transaction in that case.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("ScheduleTimeLimitsDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Commit sits inside the try, so a failing commit is also captured here and
                    // followed by rollback. Unlike the other rollbacks in this code, this one
                    // writes no trace.
                    result.OperationException = new SerializableException(ex);
                    if (localTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return result;
        }
        #endregion
        
        #endregion
    }
}
