/*
 * Wraps four Oracle stored procedures for student history records: fetch one record, list a page
 * of records, update a record's status, and delete a record. Each method builds its own database
 * from the connection info and sends a fixed, ordered parameter list to a named procedure. It then
 * reads the procedure's result flag and message back by position. Values come in through a
 * DataFieldCollection keyed by StudentHistoryTd constants, and each outcome goes back in an
 * OperationResult. Most failures inside the try block are stored on the result instead of being
 * thrown, so callers must inspect OperationException as well as the messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using System.Xml.Serialization;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds no state; each call creates its own database object, query and parameter list, so
    /// calls share nothing between them.
    /// </summary>
    public static class StudentHistoryDo
    {
        /// <summary>
        /// Calls WSCH_GETHISTORY for the record whose id is under StudentHistoryTd._PRSTU_ID and
        /// stores whatever ExecuteDataTableProc returns in ReturnObject.
        /// </summary>
        public static OperationResult Get(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParams = new List<IDataParameter>();
            String lResultMsg = String.Empty;
            // This call sits outside the try block, so any exception from creating the database
            // reaches the caller instead of being stored on the result.
            DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lDatabase, "WSCH_GETHISTORY");

                IDataParameter lParam;
                // The order of the parameters added below matters: the checks after execution read
                // P_RESULT at index 1 and P_RESULT_MSG at index 2.
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                // Every method here sends the same version number 15001 to its procedure.
                lParam.Value = 15001;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParams.Add(lParam);

                // The output text parameter gets an explicit size of 1000 so the provider has room
                // for the returned message.
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lResultMsg;
                lParams.Add(lParam);

                 // start of input parameter P_PRSTU_ID
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PRSTU_ID";
                lParam.Direction = ParameterDirection.Input;
                // A missing key sends DBNull; a present value that is not an integer makes
                // int.Parse throw, and the catch records that as the operation exception.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_ID)) lParam.Value = int.Parse(pFieldValues[StudentHistoryTd._PRSTU_ID].ToString());
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                lParam.ParameterName = "P_CURSOR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lQuery.Parameters.AddRange(lParams);

                // ReturnObject is assigned before the flag check, so it stays set even when the
                // procedure reports an error.
                lResult.ReturnObject = lQuery.ExecuteDataTableProc();
                // The procedure signals failure with a result of "1"; its message is then added as
                // an error. A null output value would throw here and end up in the catch.
                if (lQuery.Parameters[1].Value.ToString() == "1") lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // The exception is wrapped rather than rethrown, so this method returns normally
                // after any failure inside the try.
                lResult.OperationException = new SerializableException(e);
            }
            return lResult;
        }

        /// <summary>
        /// Lists one page of history rows from WSCH_LISTSTUDENTHISTORY, filtered by the optional
        /// name, PRV_ID and PRS_CODE fields. The total count is reported through pTotalCount and is
        /// also written into pFieldValues.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPageSize, int pRowCount, out int pTotalCount)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParams = new List<IDataParameter>();
            String lResultMsg = String.Empty;
            DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
            // pPageSize acts as a 1-based page number here and pRowCount as the page length. For
            // example, pPageSize 3 and pRowCount 20 give lStart (3 - 1) * 20 = 40, and pPageSize 1
            // gives 0.
            Int32 lStart = (pPageSize - 1) * pRowCount;
            // Starts at 0, so pTotalCount stays 0 when execution fails before the count is read.
            Int32 lTotalCount = 0;
            try
            {
                SqlQuery lQuery = new SqlQuery(lDatabase, "WSCH_LISTSTUDENTHISTORY");

                IDataParameter lParam;
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lResultMsg;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRSTU_NAME";
                lParam.Direction = ParameterDirection.Input;
                // A missing name key sends DBNull, which leaves this filter unset for the
                // procedure.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_NAME)) lParam.Value = pFieldValues[StudentHistoryTd._PRSTU_NAME].ToString();
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PRV_ID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRV_ID)) lParam.Value = int.Parse(pFieldValues[StudentHistoryTd._PRV_ID].ToString());
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRS_CODE";
                lParam.Direction = ParameterDirection.Input;
                // Unlike the other inputs, this value is passed as stored, without ToString or
                // parsing.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRS_CODE)) lParam.Value = pFieldValues[StudentHistoryTd._PRS_CODE];
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PAGE_SIZE";
                lParam.Direction = ParameterDirection.Input;
                // The row count per page is sent as P_PAGE_SIZE, while the computed offset lStart
                // is sent as P_PAGE_NUMBER.
                lParam.Value = pRowCount;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PAGE_NUMBER";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = lStart;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_TOTAL_COUNT";
                lParam.Direction = ParameterDirection.Output;
                // This is the ninth parameter added, index 8, which is where the total is read
                // from after execution.
                lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_ORDER";
                lParam.Direction = ParameterDirection.Input;
                // No ordering is passed; P_ORDER is always DBNull.
                lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                lParam.ParameterName = "P_CURSOR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lQuery.Parameters.AddRange(lParams);
                lResult.ReturnObject = lQuery.ExecuteDataTableProc();
                // The total written back is the P_TOTAL_COUNT output parameter (index 8); when the
                // procedure leaves it null, the row count of the returned table is used instead.
                // DataFieldCollection.Add is called on the caller's collection, so reusing the
                // same collection for a second List call adds this key again.
                object lTotalValue = lQuery.Parameters[8].Value;
                // For example, if P_TOTAL_COUNT comes back as DBNull and the returned table has 12
                // rows, lTotalCount becomes 12.
                lTotalCount = (lTotalValue == null || lTotalValue is DBNull) ? ((DataTable)lResult.ReturnObject).Rows.Count : Convert.ToInt32(lTotalValue);
                pFieldValues.Add(StudentHistoryTd._P_TOTAL_COUNT, lTotalCount);
                // The result flag is checked only after the total has been written, so
                // pFieldValues gets the count even when the procedure reports an error.
                if (lQuery.Parameters[1].Value.ToString() == "1") lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                lResult.OperationException = new SerializableException(e);
            }
            // The out parameter is assigned after the try/catch, so it is set on every path that
            // reaches this line, including caught failures.
            pTotalCount = lTotalCount;
            return lResult;
        }

        /// <summary>
        /// Runs WSCH_UPDATESTATUSHISTORY to set the status of the record with the given id, along
        /// with the registering user and date. It adds an operation message on success.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParams = new List<IDataParameter>();
            String lResultMsg = String.Empty;
            DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lDatabase, "WSCH_UPDATESTATUSHISTORY");

                IDataParameter lParam;
                // Here the version and result parameters are typed UInt32, while Get and List type
                // them as Number.
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lResultMsg;
                lParams.Add(lParam);

                 // start of input parameter P_PRSTU_STATUS
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRSTU_STATUS";
                lParam.Direction = ParameterDirection.Input;
                // The status is sent as text; a missing key sends DBNull.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_STATUS)) lParam.Value = pFieldValues[StudentHistoryTd._PRSTU_STATUS].ToString();
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PRSTU_ID";
                lParam.Direction = ParameterDirection.Input;
                // Non-integer ids throw from int.Parse and are recorded through the catch, so the
                // procedure is not called.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_ID)) lParam.Value = int.Parse(pFieldValues[StudentHistoryTd._PRSTU_ID].ToString());
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                // start of input parameter P_PRSTU_REGUSER
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PRSTU_REGUSER";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_REGUSER)) lParam.Value = pFieldValues[StudentHistoryTd._PRSTU_REGUSER].ToString();
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                // start of input parameter P_PRSTU_REGDATE
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                lParam.ParameterName = "P_PRSTU_REGDATE";
                lParam.Direction = ParameterDirection.Input;
                // DateTime.Parse reads the stored value's text using the current culture, so the
                // accepted date formats depend on the thread culture; an unparsable value ends up
                // in the catch.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_REGDATE)) lParam.Value = DateTime.Parse(pFieldValues[StudentHistoryTd._PRSTU_REGDATE].ToString());
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);


                lQuery.Parameters.AddRange(lParams);
                // ExecuteNonQueryProc is used because this procedure returns no cursor, so
                // ReturnObject stays unset.
                lQuery.ExecuteNonQueryProc();
                // The success message is added only when P_RESULT is not "1"; an error result gets
                // the procedure's message instead.
                if (lQuery.Parameters[1].Value.ToString() == "1") lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                else lResult.AddOperationMessage("UPDATE_SUCCESFULLY");
            }
            catch (Exception e)
            {
                lResult.OperationException = new SerializableException(e);
            }
            return lResult;
        }
        /// <summary>
        /// Runs WSCH_DELETESTATUSHISTORY for the record id under StudentHistoryTd._PRSTU_ID and
        /// reports the outcome in the same way as Update.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();
            List<IDataParameter> lParams = new List<IDataParameter>();
            String lResultMsg = String.Empty;
            DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lDatabase, "WSCH_DELETESTATUSHISTORY");

                IDataParameter lParam;
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParams.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lResultMsg;
                lParams.Add(lParam);

                 lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PRSTU_ID";
                lParam.Direction = ParameterDirection.Input;
                // When the id key is absent, DBNull is sent and the procedure decides what
                // happens, since this code does no check of its own.
                if (pFieldValues.ContainsKey(StudentHistoryTd._PRSTU_ID)) lParam.Value = int.Parse(pFieldValues[StudentHistoryTd._PRSTU_ID].ToString());
                else lParam.Value = DBNull.Value;
                lParams.Add(lParam);

                 lQuery.Parameters.AddRange(lParams);
                lQuery.ExecuteNonQueryProc();
                // P_RESULT and P_RESULT_MSG sit at indexes 1 and 2 here too, so any new parameter
                // must be added after them to keep these reads correct.
                if (lQuery.Parameters[1].Value.ToString() == "1") lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                else lResult.AddOperationMessage("DELETE_SUCCESFULLY");
            }
            catch (Exception e)
            {
                // Parse and database failures alike are stored here, and the method still returns
                // the result object.
                lResult.OperationException = new SerializableException(e);
            }
            return lResult;
        }

    }
}
