/*
 * Stores rows tying a TPS to a schedule group on a given date, keyed by their own ID. Insert
 * requires the ID, TPS, group, date, status and registration fields, while Update requires only
 * the ID and the registration date and user. Each operation validates the DataFieldCollection into
 * an OperationResult, builds an InsertCommand or UpdateCommand from its pairs and executes it in a
 * Transaction. A transaction is committed or rolled back here only when this code opened it
 * because none was passed. Database exceptions are stored on the result rather than thrown.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TpsScheduleHoursDaysDo
    {
        #region Validacao
        /// <summary>
        /// All seven required checks run even after a conversion failure, letting one result carry
        /// every error found.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Valida o tipo dos campos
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
        /// Required fields are checked only when conversion passed, and fewer are demanded than on
        /// insert, so an update may send just the ID, the registration fields and whatever columns
        /// change.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            //Valida a obrigatoriedade dos campos
            if (pResult.IsValid)
            {
                // The ID is needed because Update matches the row on it.
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID, pValues, pResult);
				
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Creates a DataBase from connection info and passes it on; a null result from
        /// CreateDatabase leads to DataBase_CannotBeNull being thrown.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// With no transaction given, the core Insert opens and finishes its own.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        /// <summary>
        /// The insert joins the caller's transaction; this class will not commit or roll it back.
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
            // True only for a missing transaction; this flag alone permits commit and rollback
            // below.
            bool localTransaction = pTransaction == null;
            InsertCommand command;
            OperationResult result = new OperationResult(TableDefinitions.TpsScheduleHoursDaysTd.TableName, TableDefinitions.TpsScheduleHoursDaysTd.TableName);

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("TpsScheduleHoursDaysDo: Transação local, instanciando banco...");
                        // Built inside the try, so a failure here leaves pTransaction null and the
                        // finishing block does nothing.
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new InsertCommand(TableDefinitions.TpsScheduleHoursDaysTd.TableName);

                    result.Trace("TpsScheduleHoursDaysDo: Adicionando campos ao objeto de insert");
                    // Every key supplied is inserted as a column, with its DBType cast to ItemType
                    // for the command.
                    foreach (DataField column in pValues.Keys)
                    {
                        command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                    }

                    result.Trace("TpsScheduleHoursDaysDo: Executando o Insert");
                    command.Execute(pTransaction);
                }
                catch (Exception exception)
                {
                    // The exception is stored on the result so the method still returns normally.
                    result.OperationException = new SerializableException(exception);
                }
            }

            // Not entered when validation failed, since the local transaction is only created
            // after validation passes.
            if (localTransaction && pTransaction != null)
            {
                // Because the exception has already been recorded, IsValid here separates a clean
                // insert, which commits, from a failed one, which rolls back.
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
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = pTransaction == null;
            UpdateCommand command;
            OperationResult result = new OperationResult(TableDefinitions.TpsScheduleHoursDaysTd.TableName, "TpsScheduleHoursDays");

            ValidateUpdate(pValues, result, pDataBase);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("TpsScheduleHoursDaysDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new UpdateCommand(TableDefinitions.TpsScheduleHoursDaysTd.TableName);

                    result.Trace("TpsScheduleHoursDaysDo: Adicionando campos ao objeto de update");
                    foreach (DataField column in pValues.Keys)
                    {
                        // The ID is excluded from the SET list and serves only as the key.
                        if (column != TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID)
                        {
                            command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                        }
                    }

                    // A column named ID would give "WHERE ID = <<ID"; the value comes from the
                    // Conditions entry added under that same name.
                    command.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID.Name);
                    command.Conditions.Add(TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID.Name, pValues[TableDefinitions.TpsScheduleHoursDaysTd._TSHD_ID]);

                    result.Trace("TpsScheduleHoursDaysDo: Executando o Update");
                    command.Execute(pTransaction);

                    // Committing within the try means a Commit failure is caught and the
                    // transaction rolled back.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("TpsScheduleHoursDaysDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    // Records the error; a transaction opened by this call is rolled back, while a
                    // caller's transaction is left untouched.
                    result.OperationException = new SerializableException(exception);
                    if (localTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }
            return result;
        }
        #endregion
    }
}
