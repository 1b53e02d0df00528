/*
 * Wraps six Oracle stored procedures that list, fetch, insert, update, change the status of, and
 * check the availability of limit records. Every method takes the same path: get a DataBase from
 * the connection info, build an ordered list of OracleParameters, attach the list to a SqlQuery
 * and run it. The first three parameters are always the fixed version input, the numeric result
 * output and the message output, and the remaining inputs come from the caller's
 * DataFieldCollection. A missing field key becomes DBNull, so the procedure receives SQL NULL.
 * Outcomes are read back by position from query.Parameters, which makes the order in which
 * parameters are added part of the contract with each procedure.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds no fields. Each method asks Instance.CreateDatabase for its own DataBase and builds a
    /// new SqlQuery, so calls share nothing and can come in any order.
    /// </summary>
    public static class LimitsDo
    {
        /// <summary>
        /// Runs WSCH_LISTLIMITS, filtered by an optional limit id and an optional P_PRL_ID, and
        /// stores the table from ExecuteDataTableProc in ReturnObject. It is the only public method
        /// here. pPage and pRowCount choose between unpaged and paged execution. A failure while
        /// parsing the filters happens before execution, so ReturnObject is left unset and the
        /// exception is placed in OperationException.
        /// </summary>
        public static OperationResult ListLimits(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int returnResult = 0;
            string returnMessage = string.Empty;
            // Created outside the try block, so a failure in CreateDatabase reaches the caller as
            // a thrown exception instead of being wrapped into the result. The same holds in every
            // method of this class.
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                // The query is tied to the database created above, and every parameter is created
                // through query.DataBase. The OracleParameter casts below rely on that provider
                // producing OracleParameters; any other type would throw InvalidCastException,
                // which is caught and wrapped.
                SqlQuery query = new SqlQuery(database, "WSCH_LISTLIMITS");

                // This is index 0, and the first three parameters must stay in this order. The
                // checks after execution read P_RESULT as Parameters[1] and P_RESULT_MSG as
                // Parameters[2].
                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // The same fixed input value is sent in every method of this class and passed to
                // the procedure unchanged.
                parameter.Value = 15001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                // returnResult and returnMessage only seed the output parameters. The procedure's
                // values are read back from query.Parameters afterwards, and these locals never
                // change.
                parameter.Value = returnResult;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnMessage;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ID";
                parameter.Direction = ParameterDirection.Input;
                // A present key is converted through ToString and int.Parse, so "42" becomes 42,
                // while "abc" or a number beyond the Int32 range throws and is caught below. An
                // absent key sends DBNull, which the procedure sees as NULL.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_ID))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRL_ID";
                parameter.Direction = ParameterDirection.Input;
                // This filter is looked up under PreregistrationLocalTd's key, not LimitsTd's, so
                // callers must put that key name into the field collection.
                if (pFieldValues.ContainsKey(PreregistrationLocalTd._PRL_ID))
                    parameter.Value = int.Parse(pFieldValues[PreregistrationLocalTd._PRL_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CURSOR";
                parameter.Direction = ParameterDirection.Output;
                // The cursor is declared as an output with a DBNull placeholder. The rows the
                // procedure returns arrive through it when the query runs.
                parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                // Parameters are attached in one step after the list is complete, keeping the
                // order in which they were added. That order fixes the indices used below.
                query.Parameters.AddRange(parameters);

                // Only the pair (0, 0) runs the plain overload. Any other pair, such as (2, 20) or
                // even (0, 20), goes unchanged to the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    result.ReturnObject = query.ExecuteDataTableProc();
                else
                    result.ReturnObject = query.ExecuteDataTableProc(pPage, pRowCount);

                // A P_RESULT of 1 is the only value treated as failure, and the procedure's
                // message is added as an error. ReturnObject keeps whatever table was produced.
                // Any other value, including 0, adds nothing.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // Any exception from parsing, the provider or the procedure call is wrapped, so
                // the method returns normally. Callers must check OperationException as well as
                // the error messages.
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Runs WSCH_GETLIMITS for a single limit id and returns the resulting table in
        /// ReturnObject, always unpaged. It shares the first three parameters and the result check
        /// with ListLimits but sends no P_PRL_ID filter.
        /// </summary>
        internal static OperationResult GetLimits(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int returnResult = 0;
            string returnMessage = string.Empty;
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                // The parameter list below has five entries, so the cursor sits at index 4, but
                // only indices 1 and 2 are read after execution.
                SqlQuery query = new SqlQuery(database, "WSCH_GETLIMITS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 15001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnResult;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnMessage;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ID";
                parameter.Direction = ParameterDirection.Input;
                // An id that does not parse as an int throws before the query runs. ReturnObject
                // then stays unset and the exception ends up in OperationException. Without the
                // key, NULL is sent.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_ID))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CURSOR";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // There is no paging here; the whole result of the cursor is loaded in one call.
                result.ReturnObject = query.ExecuteDataTableProc();

                // Parameters[1] and Parameters[2] are still P_RESULT and P_RESULT_MSG because the
                // fixed three parameters were added first.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
        
        /// <summary>
        /// Sends only the limit id, status, registering user and registration date to
        /// WSCH_UPDATESTATUSLIMITS and runs it as a non-query. ReturnObject is never set, so the
        /// outcome shows only in the error messages and OperationException. Keys missing from
        /// pFieldValues reach the procedure as NULL.
        /// </summary>
        internal static OperationResult UpdateStatusLimit(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int returnResult = 0;
            string returnMessage = string.Empty;
            DataBase database = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery query = new SqlQuery(database, "WSCH_UPDATESTATUSLIMITS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 15001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnResult;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnMessage;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_ID))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);
                
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_PRLI_STATUS";
                parameter.Direction = ParameterDirection.Input;
                // The status is passed as whatever text the caller's value gives through ToString;
                // its content is not checked here.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_STATUS))
                    parameter.Value = pFieldValues[LimitsTd._PRLI_STATUS].ToString();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_PRLI_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                // The registering user is sent as text. An absent key sends NULL rather than an
                // empty string.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_REGUSER))
                    parameter.Value = pFieldValues[LimitsTd._PRLI_REGUSER].ToString();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_REGDATE";
                parameter.Direction = ParameterDirection.Input;
                // DateTime.Parse uses the current culture, so the same day-and-month string can
                // read differently on machines with different regional settings. A string that
                // does not parse throws and is wrapped below.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_REGDATE))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_REGDATE].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // The return value of ExecuteNonQueryProc is not used. The outcome comes only from
                // the output parameters read next.
                query.ExecuteNonQueryProc();

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
        
        /// <summary>
        /// Creates a limit through WSCH_INSERTLIMITS. The academic year and the status are set by
        /// this method, not taken from pFieldValues. The new id is returned in the P_PRLI_ID
        /// output, but this method does not read it back into the result.
        /// </summary>
        internal static OperationResult InsertLimit(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int returnResult = 0;
            string returnMessage = string.Empty;
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Unlike the other methods, P_PRLI_ID is an output here, and ten parameters follow
                // the fixed three.
                SqlQuery query = new SqlQuery(database, "WSCH_INSERTLIMITS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 15001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnResult;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnMessage;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ID";
                // P_PRLI_ID keeps index 3, as in the other methods, but flows out. The DBNull
                // value is only a placeholder for the id the procedure assigns.
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ACADEMICYEAR";
                parameter.Direction = ParameterDirection.Input;
                // Taken from the local clock at call time, so the year reflects when the call is
                // made, whatever start and end dates are supplied.
                parameter.Value = DateTime.Now.Year;
                parameters.Add(parameter);
                
                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_DATESTART";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_DATESTART))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_DATESTART].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_DATEEND";
                parameter.Direction = ParameterDirection.Input;
                // The end date is not compared with the start date; both are passed as they parse,
                // and either one may be NULL.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_DATEEND))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_DATEEND].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRL_ID";
                parameter.Direction = ParameterDirection.Input;
                // As in ListLimits, P_PRL_ID is read under PreregistrationLocalTd's key; a missing
                // key means NULL.
                if (pFieldValues.ContainsKey(PreregistrationLocalTd._PRL_ID))
                    parameter.Value = int.Parse(pFieldValues[PreregistrationLocalTd._PRL_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_AUTHORIZEDQTY";
                parameter.Direction = ParameterDirection.Input;
                // The quantity is parsed as an int, so "30" becomes 30. A decimal text such as
                // "30.5" throws FormatException, and the insert never runs.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_AUTHORIZEDQTY))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_AUTHORIZEDQTY].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_PRLI_STATUS";
                parameter.Direction = ParameterDirection.Input;
                // Every insert gets the char 'A' as its status, bound to a VarChar parameter. Any
                // status key in pFieldValues is ignored.
                parameter.Value = 'A';
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_PRLI_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_REGUSER))
                    parameter.Value = pFieldValues[LimitsTd._PRLI_REGUSER].ToString();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_REGDATE";
                parameter.Direction = ParameterDirection.Input;
                // Registration user and date come from the caller, not from the current clock.
                // Missing values are sent as NULL.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_REGDATE))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_REGDATE].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                // The query runs as a non-query, so ReturnObject remains unset even when the call
                // succeeds.
                query.ExecuteNonQueryProc();

                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Rewrites a limit's dates, authorized quantity, status and registration fields through
        /// WSCH_UPDATELIMITS, keyed by P_PRLI_ID. Unlike InsertLimit, the status comes from the
        /// caller, and neither the academic year nor P_PRL_ID is sent. A partial field collection
        /// passes NULL for every absent column.
        /// </summary>
        internal static OperationResult UpdateLimit(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int returnResult = 0;
            string returnMessage = string.Empty;
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery query = new SqlQuery(database, "WSCH_UPDATELIMITS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 15001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnResult;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnMessage;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_ID))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_DATESTART";
                parameter.Direction = ParameterDirection.Input;
                // Same parsing rule as the other date fields: the current culture, NULL when the
                // key is absent, and a thrown exception on unreadable text.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_DATESTART))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_DATESTART].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_DATEEND";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_DATEEND))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_DATEEND].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_PRLI_AUTHORIZEDQTY";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_AUTHORIZEDQTY))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_AUTHORIZEDQTY].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_PRLI_STATUS";
                parameter.Direction = ParameterDirection.Input;
                // The status is taken as text from the caller, so an update can set any status
                // value the procedure accepts.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_STATUS))
                    parameter.Value = pFieldValues[LimitsTd._PRLI_STATUS].ToString();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_PRLI_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_REGUSER))
                    parameter.Value = pFieldValues[LimitsTd._PRLI_REGUSER].ToString();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_REGDATE";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_REGDATE))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_REGDATE].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                query.ExecuteNonQueryProc();

                // Same failure rule as the other methods: only a P_RESULT of "1" records the
                // procedure's message as an error.
                if (query.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Asks WSCH_VERIFYLIMITS how many limits match the given ids and date range, and returns
        /// true only when that count is zero. It does not look at P_RESULT or P_RESULT_MSG; the
        /// count alone decides the answer.
        /// </summary>
        internal static bool VerifyLimits(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int returnResult = 0;
            string returnMessage = string.Empty;
            // Starts as false, so any path that does not reach the count check returns false.
            bool limitAvailable = false;
            DataBase database = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Eight parameters are added in total. The count output is the last one, and the
                // check below depends on its position.
                SqlQuery query = new SqlQuery(database, "WSCH_VERIFYLIMITS");

                IDataParameter parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 15001;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnResult;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = returnMessage;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRLI_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_ID))
                    parameter.Value = int.Parse(pFieldValues[LimitsTd._PRLI_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRL_ID";
                parameter.Direction = ParameterDirection.Input;
                // P_PRL_ID is read under PreregistrationLocalTd's key, matching ListLimits and
                // InsertLimit.
                if (pFieldValues.ContainsKey(PreregistrationLocalTd._PRL_ID))
                    parameter.Value = int.Parse(pFieldValues[PreregistrationLocalTd._PRL_ID].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_DATESTART";
                parameter.Direction = ParameterDirection.Input;
                // The start and end dates are parsed with the current culture; a missing key sends
                // NULL.
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_DATESTART))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_DATESTART].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_PRLI_DATEEND";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LimitsTd._PRLI_DATEEND))
                    parameter.Value = DateTime.Parse(pFieldValues[LimitsTd._PRLI_DATEEND].ToString());
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = query.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                // This is index 7, counted as the three fixed parameters, the two ids and the two
                // dates before it.
                parameter.ParameterName = "P_PRLI_COUNT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                query.Parameters.AddRange(parameters);
                query.ExecuteNonQueryProc();

                // The check compares the count's text form. A count of 0 gives "0" and true, and a
                // count of 3 gives false. A NULL count prints as an empty string through DBNull
                // and also gives false.
                if (query.Parameters[7].Value.ToString() == "0")
                    limitAvailable = true;
                else
                    limitAvailable = false;
            }
            catch (Exception e)
            {
                // The wrapped exception stays in a local result that is not returned. Only the
                // boolean reaches the caller, and after an exception it is false.
                result.OperationException = new SerializableException(e);
            }
            return limitAvailable;
        }
    }
}
