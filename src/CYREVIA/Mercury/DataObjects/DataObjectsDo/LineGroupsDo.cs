/*
 * Wraps two Oracle stored procedures for LineGroups. Save turns the entries of pValues into an
 * ordered list of parameters for the add procedure, runs it on the caller's transaction and
 * returns the ID left in the in-out parameter. List opens its own database from connection info
 * and runs the select procedure with optional filters, sorted and paged when asked. Both methods
 * put a version value, a result code and a result message first, then read the code by position to
 * choose between an error message and a return value. Exceptions never escape either method; they
 * travel back inside the OperationResult.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    #region Using

    using CYREVIA.Framework.DataBase;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;

    using TableDefs = CYREVIA.Mercury.DataObjects.TableDefinitions;
    #endregion
    /// <summary>
    /// Stateless: each call builds its own query and parameter list, so calls share nothing but the
    /// database they reach.
    /// </summary>
    public static class LineGroupsDo
    {
        /// <summary>
        /// GUARDAR LineGroups
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is tagged with the table name and this class name. IsValid is tested
            // right after, and when it is false the object is returned untouched with no database
            // call made.
            var operationResult = new OperationResult(TableDefs.LineGroupsTd.TableName, "LineGroupsDo");
            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery sqlQuery = null;

            if (operationResult.IsValid)
            {
                try
                {
                    // The query is bound to pTransaction, so the saved row takes part in whatever
                    // the caller later commits or rolls back.
                    sqlQuery = new SqlQuery(pTransaction, "WADM_ADD_LINEGROUPS");
                    #region ProcVersion

                    // Parameters are added in a fixed order, and the reads by index after
                    // execution depend on it: 0 version, 1 result code, 2 result message, 3 LG_ID.
                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    // Sent unchanged on every call; nothing in pValues affects it.
                    parameter.Value = "12001";
                    parameters.Add(parameter);

                    #endregion

                    #region Result Code

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    // The output parameters are given starting values (0 here, an empty string for
                    // the message) that the procedure replaces when it runs.
                    parameter.Value = 0;
                    parameters.Add(parameter);

                    #endregion

                    #region Result Message

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 200;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = string.Empty;
                    parameters.Add(parameter);

                    #endregion
                    #region LG_ID

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_LG_ID";
                    // InputOutput: a supplied ID goes in, and whatever the procedure leaves here
                    // becomes ReturnObject on success. Without the key DBNull is sent, so a record
                    // saved with no LG_ID in pValues passes null in and gets its ID only from the
                    // output.
                    parameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefs.LineGroupsTd._LG_ID)) parameter.Value = pValues[TableDefs.LineGroupsTd._LG_ID].DBToDecimal();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LG_DESC

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_LG_DESC";
                    parameter.Direction = ParameterDirection.Input;
                    // Each optional field follows the same rule: a missing key sends DBNull, so an
                    // absent description reaches the procedure as null, not as an empty string.
                    if (pValues.ContainsKey(TableDefs.LineGroupsTd._LG_DESC)) parameter.Value = pValues[TableDefs.LineGroupsTd._LG_DESC].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LG_STATUS

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Char;
                    parameter.ParameterName = "P_LG_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineGroupsTd._LG_STATUS)) parameter.Value = pValues[TableDefs.LineGroupsTd._LG_STATUS].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LG_REGDATE

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_LG_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    // DBToDateTime converts the stored value so it matches the DateTime parameter
                    // type; a missing key still sends DBNull.
                    if (pValues.ContainsKey(TableDefs.LineGroupsTd._LG_REGDATE)) parameter.Value = pValues[TableDefs.LineGroupsTd._LG_REGDATE].DBToDateTime();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LG_REGUSER

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_LG_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineGroupsTd._LG_REGUSER)) parameter.Value = pValues[TableDefs.LineGroupsTd._LG_REGUSER].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion

                    #region FL_UPDONLYSTATUS

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    parameter.Direction = ParameterDirection.Input;
                    // This flag has no ContainsKey check and no DBNull fallback, so pValues must
                    // always carry _FL_UPDONLYSTATUS for the call to go ahead.
                    parameter.Value = pValues[TableDefs.LineGroupsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    parameters.Add(parameter);

                    #endregion


                    sqlQuery.Parameters.AddRange(parameters);
                    // Runs the procedure as a non-query; the results come back only through the
                    // output parameters read below.
                    sqlQuery.ExecuteNonQueryProc();

                    // Any code other than "0" counts as failure and adds the message at index 2,
                    // leaving ReturnObject unset. On "0" the value at index 3 is returned: e.g.
                    // code 0 with ID 57 left in P_LG_ID gives ReturnObject 57 and no error.
                    if (sqlQuery.Parameters[1].Value.ToString() != "0")
                        operationResult.AddErrorMessage(sqlQuery.Parameters[2].Value.ToString());
                    else
                        operationResult.ReturnObject = sqlQuery.Parameters[3].Value;
                }
                catch (Exception e)
                {
                    // Captura excepción completo para enlazar en cascada
                    operationResult.OperationException = new SerializableException(e);
                }
            }
            // Nothing is thrown, so callers must inspect the error messages and OperationException
            // on the result.
            return operationResult;
        }
        /// <summary>
        /// LISTA LineGroups
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // Unlike Save there is no IsValid gate and no transaction: the result is built without
            // table details, and the query runs on a database created from pConnInfo.
            OperationResult operationResult = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            DataBase sqlQueryDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery sqlQuery = new SqlQuery(sqlQueryDb, "WADM_SEL_LINEGROUPS");

                #region ProcVersion

                // Same three leading parameters as Save, so after execution P_RESULT is index 1
                // and P_RESULT_MSG is index 2.
                IDataParameter parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "12001";
                parameters.Add(parameter);

                #endregion

                #region Result Code

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                #endregion
                #region Result Message

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                #endregion

                #region LG_STATUS

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Char;
                parameter.ParameterName = "P_LG_STATUS";
                parameter.Direction = ParameterDirection.Input;
                // Every filter that pFieldValues lacks is sent as DBNull.
                if (pFieldValues.ContainsKey(TableDefs.LineGroupsTd._LG_STATUS)) parameter.Value = pFieldValues[TableDefs.LineGroupsTd._LG_STATUS].ToString();
                else parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                #endregion
                #region TP_ID

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_TP_ID";
                parameter.Direction = ParameterDirection.Input;
                // The key for this filter comes from the TransportProvidersTd definitions, not
                // from LineGroupsTd.
                if (pFieldValues.ContainsKey(TableDefs.TransportProvidersTd._TP_ID)) parameter.Value = pFieldValues[TableDefs.TransportProvidersTd._TP_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                #endregion
                #region LG_ID

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_LG_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefs.LineGroupsTd._LG_ID)) parameter.Value = pFieldValues[TableDefs.LineGroupsTd._LG_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                #endregion
                #region LG_ID_START

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_LG_ID_START";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefs.LineGroupsTd._LG_ID_START)) parameter.Value = pFieldValues[TableDefs.LineGroupsTd._LG_ID_START].DBToDecimal();
                else parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                #endregion
                #region LG_ID_END

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_LG_ID_END";
                parameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefs.LineGroupsTd._LG_ID_END)) parameter.Value = pFieldValues[TableDefs.LineGroupsTd._LG_ID_END].DBToDecimal();
                else parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                #endregion
                #region NOT_LG_ID

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_NOT_LG_ID";
                parameter.Direction = ParameterDirection.Input;
                // Bound as text, not as a number, so whatever the caller stored is passed as its
                // ToString.
                if (pFieldValues.ContainsKey(TableDefs.LineGroupsTd._NOT_LG_ID)) parameter.Value = pFieldValues[TableDefs.LineGroupsTd._NOT_LG_ID].ToString();
                else parameter.Value = DBNull.Value;

                parameters.Add(parameter);

                #endregion

                #region Recordset

                parameter = sqlQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                #endregion

                sqlQuery.Parameters.AddRange(parameters);

                // Sorting and paging are skipped only when all three are unset: ("", 0, 0) uses
                // the plain call, while ("", 2, 20) or a sort expression with page 0 uses the
                // overload that takes pSortExpression, pPage and pRowCount.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    operationResult.ReturnObject = sqlQuery.ExecuteDataTableProc();
                else
                    operationResult.ReturnObject = sqlQuery.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // Only a code of exactly "1" records the message as an error. Any other code
                // leaves the rows in ReturnObject with no error added, and the rows stay there
                // even when "1" is returned.
                if (sqlQuery.Parameters[1].Value.ToString() == "1")
                    operationResult.AddErrorMessage(sqlQuery.Parameters[2].Value.ToString());

            }
            catch (Exception e)
            {
                // Captura excepción completo para enlazar en cascada
                operationResult.OperationException = new SerializableException(e);
            }

            // Callers check the errors and OperationException here; a failed call may still carry
            // rows from before the check.
            return operationResult;
        }
    }
}
