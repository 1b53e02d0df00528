/*
 * Saves an interval mode with one stored procedure inside the caller's transaction, and lists
 * modes with another on a connection of its own. Every List overload ends in the five-argument
 * version, which picks a plain or paged table execution from its sort, page and row count. Both
 * procedures take the same first three parameters: version, result code and message. After
 * execution they are read back by position. Failures come back inside the OperationResult, as an
 * error message or a wrapped exception.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Data access for interval modes, following the same parameter layout and result handling as
    /// the fee conditions class.
    /// </summary>
    public static class ProviderConditionsIntervalModeDo
    {
        /// <summary>
        /// Inserts or updates one interval mode within the caller's transaction; fields missing
        /// from pValues go as DBNull.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // The result is built from the table name and the class name. When IsValid is false,
            // the procedure is never called, and the result comes back with nothing set by this
            // method.
            OperationResult lOpResult = new OperationResult(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd.TableName, "ProviderConditionsIntervalModeDo");
            IDataParameter lParameter = null;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lSQL = null;
            if (lOpResult.IsValid)
            {
                try
                {
                    // The positional reads after execution depend on this order: version, result
                    // code, message, then the id as the fourth parameter.
                    lSQL = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERCONDINTERMODE");
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    // The version is a string on a UInt32 parameter, so the provider has to
                    // convert it. List sends the same value to its procedure.
                    lParameter.Value = "12001";

                    lParameters.Add(lParameter);
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    // The starting 0 only fills the output slot; the procedure's code replaces it
                    // after execution.
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);
                    // This message buffer is 200 characters, while List allows 1000 for the same
                    // output.
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);
                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PCIM_ID";
                    // InputOutput lets the procedure return the id of a newly created mode when
                    // none was supplied.
                    lParameter.Direction = ParameterDirection.InputOutput;
                    // A present id such as 7 goes as decimal 7. The same slot is read back as the
                    // returned object after a zero result code.
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIM_ID))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIM_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    // This key is input-only, so, unlike the mode id, it is never read back after
                    // execution.
                    lParameter.ParameterName = "P_PCIT_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIT_ID))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIT_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lSQL.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_PCIM_DESCRIPTION";
                    lParameter.Direction = ParameterDirection.Input;
                    // The description goes through ToString rather than DBToDecimal, so any value
                    // stored under this key is sent as its text.
                    if (pValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIM_DESCRIPTION))
                        lParameter.Value = pValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIM_DESCRIPTION].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    // The list keeps the order the parameters were built in, which puts the result
                    // code at index 1, the message at 2 and the id at 3.
                    lSQL.Parameters.AddRange(lParameters);
                    // The call runs on the caller's transaction, so nothing here commits or rolls
                    // back, even when the result code reports an error.
                    lSQL.ExecuteNonQueryProc();
                    // Any code other than "0" is an error; otherwise the returned object is the id
                    // from the fourth parameter.
                    if (lSQL.Parameters[1].Value.ToString() != "0")
                        lOpResult.AddErrorMessage(lSQL.Parameters[2].Value.ToString());
                    else
                        lOpResult.ReturnObject = lSQL.Parameters[3].Value;
                }
                catch (Exception lEx)
                {
                    // Failures come back through OperationException and are never thrown to the
                    // caller.
                    lOpResult.OperationException = new SerializableException(lEx);
                }
            }
            // Callers need to check the error messages and OperationException. ReturnObject holds
            // the id only when the code was "0".
            return lOpResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // All defaults select the plain unpaged execution.
            return List(pConnInfo, pFieldValues, string.Empty, 0, 0);
        }

        /// <summary>
        /// Page 0 with row count 0 falls back to the plain call. Page 2 with row count 0 takes the
        /// paged call because the page is set.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            return List(pConnInfo, pFieldValues, string.Empty, pPage, pRowCount);
        }

        /// <summary>
        /// Filters only by P_PCIM_ID; when it is missing, DBNull goes to the procedure, which
        /// decides what to return.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // Built without a table name, unlike Save, so List has no IsValid check before it
            // runs.
            OperationResult lOpResult = new OperationResult();
            List<System.Data.IDataParameter> lParameters = new List<System.Data.IDataParameter>();
            int lResult = 0;
            string lResultMessage = string.Empty;
            CYREVIA.Framework.DataBase.Data lResultDataset = null;
            // The database is created before the try block, so an exception from CreateDatabase
            // reaches the caller instead of being wrapped.
            CYREVIA.Framework.DataBase.DataBase oDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Runs outside any transaction, on the database created above from pConnInfo.
                CYREVIA.Framework.DataBase.SqlQuery oSQL = new CYREVIA.Framework.DataBase.SqlQuery(oDatabase, "WADM_SEL_PROVIDERCONDINTERMODE");
                //Entradas
                System.Data.IDataParameter lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "12001";
                lParameters.Add(lParameter);
                //Salidas
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                // lResult and lResultMessage only supply starting values and are never read after
                // execution.
                lParameter.Value = lResult;
                lParameters.Add(lParameter);
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                // The message buffer here is 1000 characters, five times the buffer in Save.
                lParameter.Value = lResultMessage;
                lParameters.Add(lParameter);


                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                // Input-only here, unlike in Save, because the select procedure returns rows
                // rather than an id.
                lParameter.ParameterName = "P_PCIM_ID";
                lParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIM_ID))
                    lParameter.Value = pFieldValues[CYREVIA.Mercury.DataObjects.DataObjectsTd.ProviderConditionsIntervalModeTd._PCIM_ID].DBToDecimal();
                else
                    lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);
                // The cursor goes last so that the positional reads of the result code and message
                // stay at indexes 1 and 2.
                lParameter = oSQL.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                // lResultDataset is null and stays null. The rows reach the caller through the
                // value returned by ExecuteDataTableProc.
                lParameter.Value = lResultDataset;
                lParameters.Add(lParameter);
                // Attached in a single call after all five are built, so the collection order
                // matches the build order.
                oSQL.Parameters.AddRange(lParameters);
                // The paged overload runs whenever a sort, a page or a row count is given.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    lOpResult.ReturnObject = oSQL.ExecuteDataTableProc();
                else
                    lOpResult.ReturnObject = oSQL.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                // Only the code "1" is reported as an error, unlike Save, which treats any
                // non-zero code as one; the rows are kept either way.
                if (oSQL.Parameters[1].Value.ToString() == "1")
                    lOpResult.AddErrorMessage(oSQL.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // If the exception comes from reading the outputs after execution, ReturnObject
                // already holds the table and keeps it next to the exception.
                lOpResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            // An empty DataFieldCollection still runs the procedure, with DBNull as the only
            // filter.
            return lOpResult;
        }
    }
}
