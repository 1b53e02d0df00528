/*
 * Reads and writes the rows that link a web product (WPD) to a payment mode (PM_CODE) by calling
 * two Oracle stored procedures through the framework's SqlQuery. Save takes the caller's
 * Transaction, while List opens its own database from a ConnectionInfo. Both methods put the
 * version, result-code and result-message parameters first, then read the outcome back by position
 * after the call. They report procedure errors and exceptions through the returned OperationResult
 * instead of throwing.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class WebProductXPaymentModesDo
    {
        /// <summary>
        /// Each key present in pValues is converted and bound. An optional numeric key that is
        /// missing becomes DBNull, so the procedure receives NULL. STATUS, REGDATE and REGUSER are
        /// read without a ContainsKey check, unlike the other fields. On success ReturnObject holds
        /// whatever the procedure wrote into P_WPDPM_ID.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult pOR = new OperationResult(WebProductXPaymentModesTd.TableName, "WebProductXPaymentModesDo");
            // The order of this list fixes each parameter's index in pSqlQuery.Parameters, and the
            // result checks below read indexes 1, 2 and 3. Inserting or reordering entries before
            // P_WPDPM_ID would make those reads return the wrong values.
            List<IDataParameter> pIDataParameters = new List<IDataParameter>();
            try
            {
                IDataParameter pIDataParameter;
                // The query runs on the caller's transaction, so this write commits or rolls back
                // together with the caller's other work on that transaction.
                SqlQuery pSqlQuery = new SqlQuery(pTransaction, "WADM_ADD_WEBPRODXPAYMENTMODES");
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_PROC_VERSION";
                pIDataParameter.Direction = ParameterDirection.Input;
                // This fixed value goes to P_PROC_VERSION and is the same one List sends.
                pIDataParameter.Value = 14001;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                // This is the procedure's status code, read back as index 1. The text "0" means
                // success.
                pIDataParameter.ParameterName = "P_RESULT";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)pIDataParameter).Size = 1000;
                // An output VarChar needs an explicit size so the provider can allocate a buffer
                // for the message. Here the limit is 1000 characters.
                pIDataParameter.ParameterName = "P_RESULT_MSG";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_WPDPM_ID";
                // InputOutput sends the caller's existing id, or NULL, and then receives the id
                // the procedure leaves in it. That value becomes ReturnObject.
                pIDataParameter.Direction = ParameterDirection.InputOutput;
                // For example, if _WPDPM_ID is absent, Value is DBNull.Value. The object cast is
                // needed so both branches of the conditional share a type.
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._WPDPM_ID) ? (object)pValues[WebProductXPaymentModesTd._WPDPM_ID].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_WPD_ID";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._WPD_ID) ? (object)pValues[WebProductXPaymentModesTd._WPD_ID].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_PM_CODE";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._PM_CODE) ? (object)pValues[WebProductXPaymentModesTd._PM_CODE].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_WPDPM_MINVALUE";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._WPDPM_MINVALUE) ? (object)pValues[WebProductXPaymentModesTd._WPDPM_MINVALUE].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_WPDPM_MAXVALUE";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._WPDPM_MAXVALUE) ? (object)pValues[WebProductXPaymentModesTd._WPDPM_MAXVALUE].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_WPDPM_MAXTIMES";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._WPDPM_MAXTIMES) ? (object)pValues[WebProductXPaymentModesTd._WPDPM_MAXTIMES].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                pIDataParameter.ParameterName = "P_WPDPM_STATUS";
                pIDataParameter.Direction = ParameterDirection.Input;
                // Status is sent as text through ToString, while the numeric fields go through
                // DBToDecimal.
                pIDataParameter.Value = pValues[WebProductXPaymentModesTd._WPDPM_STATUS].ToString();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.DateTime;
                pIDataParameter.ParameterName = "P_WPDPM_REGDATE";
                pIDataParameter.Direction = ParameterDirection.Input;
                // The registration date is converted with DBToDateTime to match the DateTime
                // parameter type.
                pIDataParameter.Value = pValues[WebProductXPaymentModesTd._WPDPM_REGDATE].DBToDateTime();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                pIDataParameter.ParameterName = "P_WPDPM_REGUSER";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pValues[WebProductXPaymentModesTd._WPDPM_REGUSER].ToString();
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                pIDataParameter.Direction = ParameterDirection.Input;
                // This flag defaults to 0 rather than DBNull when absent, so the procedure always
                // gets a number here.
                pIDataParameter.Value = pValues.ContainsKey(WebProductXPaymentModesTd._FL_UPDONLYSTATUS) ? (object)pValues[WebProductXPaymentModesTd._FL_UPDONLYSTATUS].DBToDecimal() : 0;
                pIDataParameters.Add(pIDataParameter);
                // The parameters are added in one batch only after all of them are built, which
                // keeps their list order as their positional order.
                pSqlQuery.Parameters.AddRange(pIDataParameters);
                pSqlQuery.ExecuteNonQueryProc();
                // The status is compared as a string. Any value other than "0", including an empty
                // one, adds the message from P_RESULT_MSG and leaves ReturnObject unset.
                if (pSqlQuery.Parameters[1].Value.ToString() != "0")
                    pOR.AddErrorMessage(pSqlQuery.Parameters[2].Value.ToString());
                else
                    pOR.ReturnObject = pSqlQuery.Parameters[3].Value;
            }
            catch (Exception pExcp)
            {
                // Any exception here, whether from building parameters, the OracleParameter casts
                // or execution, is wrapped and stored, not rethrown. Callers must inspect
                // OperationException as well as the error messages.
                pOR.OperationException = new SerializableException(pExcp);
            }
            return pOR;
        }

        /// <summary>
        /// Passing 0 for both the page and the row count selects the unpaged branch of the overload
        /// below, so every row the procedure returns is loaded.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Lists link rows, optionally filtered by product, payment mode and status; any filter
        /// missing from pFieldValues is sent as NULL. The result is a table built from the
        /// procedure's cursor, placed in ReturnObject.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult pOR = new OperationResult();
            List<IDataParameter> pIDataParameters = new List<IDataParameter>();
            // The database is created outside the try block, so a failure here reaches the caller
            // as an exception instead of being stored in the OperationResult.
            DataBase pDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                IDataParameter pIDataParameter;
                // Unlike Save, this query runs on its own database object rather than a caller's
                // transaction.
                SqlQuery pSqlQuery = new SqlQuery(pDB, "WADM_SEL_WEBPRODXPAYMENTMODES");
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_PROC_VERSION";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = 14001;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_RESULT";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)pIDataParameter).Size = 1000;
                pIDataParameter.ParameterName = "P_RESULT_MSG";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_WPD_ID";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pFieldValues.ContainsKey(WebProductXPaymentModesTd._WPD_ID) ? (object)pFieldValues[WebProductXPaymentModesTd._WPD_ID].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Number;
                pIDataParameter.ParameterName = "P_PM_CODE";
                pIDataParameter.Direction = ParameterDirection.Input;
                pIDataParameter.Value = pFieldValues.ContainsKey(WebProductXPaymentModesTd._PM_CODE) ? (object)pFieldValues[WebProductXPaymentModesTd._PM_CODE].DBToDecimal() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.VarChar;
                pIDataParameter.ParameterName = "P_WPDPM_STATUS";
                pIDataParameter.Direction = ParameterDirection.Input;
                // Status is optional here, unlike in Save. When the key is missing the status
                // filter is NULL.
                pIDataParameter.Value = pFieldValues.ContainsKey(WebProductXPaymentModesTd._WPDPM_STATUS) ? (object)pFieldValues[WebProductXPaymentModesTd._WPDPM_STATUS].ToString() : DBNull.Value;
                pIDataParameters.Add(pIDataParameter);
                pIDataParameter = pSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)pIDataParameter).OracleType = OracleType.Cursor;
                pIDataParameter.ParameterName = "P_CUR";
                pIDataParameter.Direction = ParameterDirection.Output;
                pIDataParameters.Add(pIDataParameter);
                pSqlQuery.Parameters.AddRange(pIDataParameters);
                // Paging is used only when at least one argument is nonzero. For example, (0, 0)
                // loads everything, while (3, 25) goes to the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    pOR.ReturnObject = pSqlQuery.ExecuteDataTableProc();
                else
                    pOR.ReturnObject = pSqlQuery.ExecuteDataTableProc(pPage, pRowCount);
                // The status is checked only after the table has been fetched. On failure,
                // ReturnObject still holds that table and the procedure's message is added as an
                // error.
                if (pSqlQuery.Parameters[1].Value.ToString() != "0")
                    pOR.AddErrorMessage(pSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception pExcp)
            {
                // As in Save, execution failures are captured into OperationException and the
                // method still returns normally.
                pOR.OperationException = new SerializableException(pExcp);
            }
            return pOR;
        }
    }
}
