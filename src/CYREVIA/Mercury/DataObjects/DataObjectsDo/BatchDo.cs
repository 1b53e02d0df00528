/*
 * Wraps six Oracle stored procedures for provider batches and their students behind static methods
 * that share one recipe. Each method creates a database object from the connection info, then
 * builds a parameter list that opens with the version input, the numeric status output and the
 * message output, followed by that procedure's own inputs. The three list methods append a cursor
 * output and put a DataTable in ReturnObject, with optional paging. The three update methods run
 * without a result set and add the operation message UPDATE_SUCCESFULLY when the status output is
 * not "1". No state is shared between calls and no transaction is used, so the methods can run in
 * any order.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Data access for provider batches through stored procedures. Every method returns an
    /// OperationResult and never throws: exceptions land in OperationException, and a procedure
    /// failure lands in the error messages.
    /// </summary>
    public static class BatchDo
    {
        /// <summary>
        /// Lists limit periods for batches. A missing provider id or description is sent as DBNull,
        /// which leaves the filtering to the procedure.
        /// </summary>
        public static OperationResult ListPeriodBatch(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // The result starts with no messages and no exception. From the try onward, the
            // outcome of the call is reported only through this object.
            OperationResult vResult = new OperationResult();

            // Parameters are gathered here and added to the query in a single AddRange call, so
            // their order in this list becomes their order on the command.
            List<IDataParameter> vParameters = new List<IDataParameter>();

            // cres and msg only seed the initial Value of the two output parameters. Because int
            // and string locals are not written back by the provider, the outputs are read from
            // query.Parameters afterwards, never from these variables.
            int cres = 0;
            string msg = string.Empty;

            // The database object is created outside the try, so a failure here throws to the
            // caller instead of being captured in the result.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            // Parameter building, parsing of the input values and the procedure call are all
            // inside this try, so a bad input value becomes an OperationException rather than a
            // thrown error.
            try
            {
                // The parameters are read back by position below (index 1 is P_RESULT, index 2 is
                // P_RESULT_MSG), so the first three must stay in this order.
                SqlQuery query = new SqlQuery(vDataBase, "WSCH_LISTLIMITSBATCH");

                // The cast to OracleParameter needs the database object to create
                // System.Data.OracleClient parameters. Any other parameter type throws
                // InvalidCastException here, which the catch below records.
                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                // 15001 is sent as the procedure version in every call in this class and must
                // match what the procedure expects.
                param.Value = 15001;
                vParameters.Add(param);

                // P_RESULT is an output parameter; the initial 0 is only a placeholder until the
                // procedure sets the status.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = cres;
                vParameters.Add(param);

                // The Size of 1000 is the buffer the provider reserves for the returned message
                // text.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = msg;
                vParameters.Add(param);

                // Here the description is added before the id. ListBatch adds them the other way
                // round, so each list has to keep the order of its own procedure.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_PRV_DESC";
                param.Direction = ParameterDirection.Input;
                // A key that is present but holds null makes ToString throw. The exception is then
                // recorded in the result instead of DBNull being sent.
                if (pFieldValues.ContainsKey(TableDefinitions.ProviderTd._PRV_DESC))
                    param.Value = pFieldValues[TableDefinitions.ProviderTd._PRV_DESC].ToString();
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PRV_ID";
                param.Direction = ParameterDirection.Input;
                // The value goes through ToString and int.Parse. For example, 42 or "42" is sent
                // as 42, while "42.5" or "abc" throws FormatException and a number above
                // int.MaxValue throws OverflowException, both captured below.
                if (pFieldValues.ContainsKey(TableDefinitions.ProviderTd._PRV_ID))
                    param.Value = int.Parse(pFieldValues[TableDefinitions.ProviderTd._PRV_ID].ToString());
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                // The cursor output carries the rows the procedure returns. Its DBNull value is
                // only a placeholder for an output parameter.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CURSOR";
                param.Direction = ParameterDirection.Output;
                param.Value = DBNull.Value;
                vParameters.Add(param);

                // All six parameters are attached together, so the positions read after execution
                // match the order in which they were added above.
                query.Parameters.AddRange(vParameters);

                vResult.ReturnObject = query.ExecuteDataTableProc();
                // The procedure reports failure with P_RESULT = "1". The table is still assigned
                // first, so a caller must check the messages as well as ReturnObject.
                if (query.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception vEx)
            {
                // The failure can also come after the table was assigned, for instance when the
                // status output is null and ToString throws. ReturnObject can then hold a table
                // while OperationException is set.
                vResult.OperationException = new SerializableException(vEx);
            }
            // A caller has to look at OperationException, the error messages and ReturnObject
            // together to tell success from failure.
            return vResult;
        }

        /// <summary>
        /// Lists batches for a provider. Page 0 with row count 0 means no paging; any other pair is
        /// passed to the paged overload.
        /// </summary>
        public static OperationResult ListBatch(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Follows the same steps as ListPeriodBatch against WSCH_LISTBATCH, and adds paging to
            // the call.
            OperationResult vResult = new OperationResult();

            List<IDataParameter> vParameters = new List<IDataParameter>();

            int cres = 0;
            string msg = string.Empty;

            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(vDataBase, "WSCH_LISTBATCH");

                // This method types the version and status parameters as UInt32, while
                // ListPeriodBatch uses Number. The value 15001 fits either type.
                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 15001;
                vParameters.Add(param);

                // The status check below compares ToString() with "1", so it does not depend on
                // the numeric type chosen for this parameter.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = cres;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = msg;
                vParameters.Add(param);

                // The provider id is added before the description here, which is the reverse of
                // ListPeriodBatch.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PRV_ID";
                param.Direction = ParameterDirection.Input;
                // Uses the same int.Parse conversion as ListPeriodBatch, so non-integer text fails
                // the whole call rather than being skipped.
                if (pFieldValues.ContainsKey(TableDefinitions.ProviderTd._PRV_ID))
                    param.Value = int.Parse(pFieldValues[TableDefinitions.ProviderTd._PRV_ID].ToString());
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_PRV_DESC";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.ProviderTd._PRV_DESC))
                    param.Value = pFieldValues[TableDefinitions.ProviderTd._PRV_DESC].ToString();
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                // The cursor is added last, after both filters, and is the source of the returned
                // rows.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CURSOR";
                param.Direction = ParameterDirection.Output;
                param.Value = DBNull.Value;
                vParameters.Add(param);

                // The six parameters are attached only once the list is complete, so a parse
                // failure above leaves the query without any parameters.
                query.Parameters.AddRange(vParameters);

                // Both arguments must be zero to skip paging. For example, page 0 with 20 rows
                // still goes to the paged call.
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = query.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = query.ExecuteDataTableProc(pPage, pRowCount);

                // The status is read after either execution path. Negative page or row values are
                // not rejected here; for example, page -1 with 0 rows still takes the paged call
                // with those values.
                if (query.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception vEx)
            {
                // Parse, cast and execution failures are all recorded here, and the partly built
                // query is left unused.
                vResult.OperationException = new SerializableException(vEx);
            }
            // ReturnObject stays null when the failure came before the table was returned.
            return vResult;
        }

        /// <summary>
        /// Lists the students of one batch, optionally filtered by student name. Paging follows the
        /// same zero/zero rule as ListBatch.
        /// </summary>
        internal static OperationResult ListStudentBatch(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Follows the ListBatch pattern against WSCH_LISTDETAILBATCH and filters by batch and
            // student name instead of provider.
            OperationResult vResult = new OperationResult();

            List<IDataParameter> vParameters = new List<IDataParameter>();

            int cres = 0;
            string msg = string.Empty;

            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Only the procedure name and the two filter inputs differ from ListBatch.
                SqlQuery query = new SqlQuery(vDataBase, "WSCH_LISTDETAILBATCH");

                // The version input is UInt32, as in the other batch methods apart from
                // ListPeriodBatch.
                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 15001;
                vParameters.Add(param);

                // P_RESULT stays at index 1 because the version and status parameters keep the
                // same positions as in the other methods.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = cres;
                vParameters.Add(param);

                // The message output sits at index 2, which the error check below reads.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = msg;
                vParameters.Add(param);

                // The batch id is read through the BatchTd key. When it is missing, DBNull is sent
                // and the procedure alone decides what a missing batch means.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PRB_ID";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.BatchTd._PRB_ID))
                    param.Value = int.Parse(pFieldValues[DataObjectsTd.BatchTd._PRB_ID].ToString());
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                // The student-name filter comes from the PreRegistrationStudentTd key in the same
                // collection, so one collection can carry keys from both table definitions.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_PRSTU_NAME";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAME))
                    param.Value = pFieldValues[DataObjectsTd.PreRegistrationStudentTd._PRSTU_NAME].ToString();
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                // The cursor is the last parameter and supplies the student rows.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CURSOR";
                param.Direction = ParameterDirection.Output;
                param.Value = DBNull.Value;
                vParameters.Add(param);

                // The seven parameters are attached in the order built above.
                query.Parameters.AddRange(vParameters);

                // Paging here works as in ListBatch: only page 0 together with row count 0 takes
                // the unpaged call.
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = query.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = query.ExecuteDataTableProc(pPage, pRowCount);

                // The status is read after the table is assigned, so an error message can come
                // together with a table.
                if (query.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception vEx)
            {
                // Any exception, including a failed int.Parse of the batch id, is stored instead
                // of being thrown.
                vResult.OperationException = new SerializableException(vEx);
            }
            // Returns the result with the table, an error message or an exception.
            return vResult;
        }

        /// <summary>
        /// Updates a batch's status, limit period, registering user and date. Any field missing
        /// from the collection is sent as DBNull.
        /// </summary>
        internal static OperationResult UpdateStatusBatch(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Runs WSCH_STATUSBATCH as a non-query. Unlike the list methods, success is shown by
            // an operation message rather than by a table.
            OperationResult vResult = new OperationResult();

            List<IDataParameter> vParameters = new List<IDataParameter>();

            int cres = 0;
            string msg = string.Empty;

            // As in the other methods, the database object is created before the try.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // No cursor parameter is added, because this call only changes data.
                SqlQuery query = new SqlQuery(vDataBase, "WSCH_STATUSBATCH");

                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 15001;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = cres;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = msg;
                vParameters.Add(param);

                // Without a batch id, DBNull is sent and the procedure decides which rows, if any,
                // change.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PRB_ID";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.BatchTd._PRB_ID))
                    param.Value = int.Parse(pFieldValues[DataObjectsTd.BatchTd._PRB_ID].ToString());
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                // P_PRLI_ID is filled by a name and type match rather than by ContainsKey, unlike
                // the other inputs.
                param.ParameterName = "P_PRLI_ID";
                param.Direction = ParameterDirection.Input;
                // PRLI_ID is looked up by name and DBType 0 because no table-definition constant
                // is used for it. A value of 0 or below is sent as DBNull, so a non-positive id
                // means "none".
                if (pFieldValues.Where(x => x.Key.Name == "PRLI_ID" && x.Key.DBType == DataFieldType.Number).Any())
                {
                    // The filter runs a second time and First takes the earliest match when
                    // several keys qualify. For example, "7" sends 7, "0" or "-3" sends DBNull,
                    // and "abc" throws FormatException, which is recorded.
                    int value = int.Parse(pFieldValues.Where(x => x.Key.Name == "PRLI_ID" && x.Key.DBType == DataFieldType.Number).First().Value.ToString());
                    if (value > 0)
                        param.Value = value;
                    else
                        param.Value = DBNull.Value;
                }
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_PRB_STATUS";
                param.Direction = ParameterDirection.Input;
                // The status text is sent exactly as ToString returns it, with no check on allowed
                // values.
                if (pFieldValues.ContainsKey(DataObjectsTd.BatchTd._PRB_STATUS))
                {
                    param.Value = pFieldValues[DataObjectsTd.BatchTd._PRB_STATUS].ToString();
                }
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_PRB_REGUSER";
                param.Direction = ParameterDirection.Input;
                // The registering user is sent as text, and DBNull is sent when the key is
                // missing.
                if (pFieldValues.ContainsKey(DataObjectsTd.BatchTd._PRB_REGUSER))
                {
                    param.Value = pFieldValues[DataObjectsTd.BatchTd._PRB_REGUSER].ToString();
                }
                else
                    param.Value = DBNull.Value;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.DateTime;
                param.ParameterName = "P_PRB_REGDATE";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DataObjectsTd.BatchTd._PRB_REGDATE))
                {
                    // DateTime.Parse uses the current culture, so the stored text must be in a
                    // format that culture can read. Otherwise the exception is captured in the
                    // result.
                    param.Value = DateTime.Parse(pFieldValues[DataObjectsTd.BatchTd._PRB_REGDATE].ToString());
                }
                else
                    param.Value = DBNull.Value;
                // The date is the last input, so the parameter order is version, status, message,
                // batch, period, status text, user and date.
                vParameters.Add(param);

                // The eight parameters are attached together, keeping P_RESULT at index 1 and
                // P_RESULT_MSG at index 2.
                query.Parameters.AddRange(vParameters);

                // The procedure returns no rows, so only the status outputs at indexes 1 and 2 are
                // inspected afterwards.
                query.ExecuteNonQueryProc();

                // Exactly one of the two messages is added: the procedure's own text on status
                // "1", otherwise the fixed success code.
                if (query.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(query.Parameters[2].Value.ToString());
                else
                    vResult.AddOperationMessage("UPDATE_SUCCESFULLY");

            }
            catch (Exception vEx)
            {
                // A parse or execution failure leaves neither message in place; only the exception
                // is set.
                vResult.OperationException = new SerializableException(vEx);
            }
            // Callers tell success apart by the operation message, since ReturnObject is not set
            // here.
            return vResult;
        }

        /// <summary>
        /// Removes one student from its batch. The student id and registering user are passed
        /// straight through with no null check, so a null user reaches the procedure unchanged.
        /// </summary>
        internal static OperationResult RemoveStudentBatch(ConnectionInfo pConnInfo, int pStudentId, string pRegUser)
        {
            // Runs WSCH_REMOVESTUDENTBATCH with plain arguments instead of a field collection, so
            // no parsing can fail before the call.
            OperationResult vResult = new OperationResult();

            List<IDataParameter> vParameters = new List<IDataParameter>();

            int cres = 0;
            string msg = string.Empty;

            // As in the other methods, a failure while creating the database object is thrown to
            // the caller.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // This is a non-query: it produces no table, only status outputs.
                SqlQuery query = new SqlQuery(vDataBase, "WSCH_REMOVESTUDENTBATCH");

                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 15001;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = cres;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = msg;
                vParameters.Add(param);

                // The student id is sent exactly as given. Unlike P_PRLI_ID in UpdateStatusBatch,
                // zero or negative ids are not turned into DBNull.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PRSTU_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pStudentId;
                vParameters.Add(param);

                // The user goes in as the last input, after the student id.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_REGUSER";
                param.Direction = ParameterDirection.Input;
                param.Value = pRegUser;
                vParameters.Add(param);

                query.Parameters.AddRange(vParameters);

                // The batch count is not changed by this method; UpdateCountBatch does that as a
                // separate call.
                query.ExecuteNonQueryProc();

                // The success check matches UpdateStatusBatch: status "1" adds the procedure's
                // message, and any other value adds the fixed success code.
                if (query.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(query.Parameters[2].Value.ToString());
                else
                    vResult.AddOperationMessage("UPDATE_SUCCESFULLY");

            }
            catch (Exception vEx)
            {
                // Execution errors are stored here, and no message is added.
                vResult.OperationException = new SerializableException(vEx);
            }
            // The caller reads the result from its messages or its exception.
            return vResult;
        }

        /// <summary>
        /// Asks the procedure to recount the students of a batch, for example after a removal. The
        /// count itself is computed on the database side.
        /// </summary>
        internal static OperationResult UpdateCountBatch(ConnectionInfo pConnInfo, int pBatchId, string pRegUser)
        {
            // Runs WSCH_UPDATEBATCHCOUNT for a single batch id. It takes no field collection, so
            // the only exceptions come from the cast, the provider or execution.
            OperationResult vResult = new OperationResult();

            List<IDataParameter> vParameters = new List<IDataParameter>();

            int cres = 0;
            string msg = string.Empty;

            // The database object is created outside the try, as in the other methods.
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(vDataBase, "WSCH_UPDATEBATCHCOUNT");

                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 15001;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = cres;
                vParameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = msg;
                vParameters.Add(param);

                // The batch id is sent as given, with no range check, so 0 or a negative id
                // reaches the procedure.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Number;
                param.ParameterName = "P_PRB_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pBatchId;
                vParameters.Add(param);

                // The user is sent as given; a null user is not replaced with DBNull here.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_REGUSER";
                param.Direction = ParameterDirection.Input;
                param.Value = pRegUser;
                vParameters.Add(param);

                query.Parameters.AddRange(vParameters);

                // No rows are read back; the recount happens inside the procedure.
                query.ExecuteNonQueryProc();

                // Success and failure are reported the same way as in the other two update
                // methods.
                if (query.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(query.Parameters[2].Value.ToString());
                else
                    vResult.AddOperationMessage("UPDATE_SUCCESFULLY");

            }
            catch (Exception vEx)
            {
                // Any provider or cast exception ends up here instead of being thrown.
                vResult.OperationException = new SerializableException(vEx);
            }
            // Returns the result holding either one message or an exception.
            return vResult;
        }

    }
}
