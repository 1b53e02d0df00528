/*
 * Wraps the add procedure for LineIntegPeriods records. Save turns the entries of pValues into a
 * fixed, ordered list of Oracle parameters, runs the procedure on the caller's transaction and
 * returns the ID the procedure leaves in the in-out parameter. Optional fields missing from
 * pValues go as DBNull. The result code and message come back through output parameters read by
 * position, and exceptions are stored on the OperationResult instead of being thrown.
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
    public static class LineIntegPeriodsDo
    {
        /// <summary>
        /// GUARDAR LineIntegPeriods
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Built with the table name and class name; when IsValid is false the method returns
            // it at once and no procedure runs.
            var operationResult = new OperationResult(TableDefs.LineIntegPeriodsTd.TableName, "LineIntegPeriodsDo");
            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery sqlQuery = null;

            if (operationResult.IsValid)
            {
                try
                {
                    // Bound to the caller's transaction, so committing or rolling back the row is
                    // left to the caller.
                    sqlQuery = new SqlQuery(pTransaction, "WADM_ADD_LINEINTEGPERIODS");
                    #region ProcVersion

                    // The add order fixes the indexes read after execution: 0 version, 1 result
                    // code, 2 result message, 3 LIP_ID.
                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    // The same fixed version value is sent on every call, whatever pValues holds.
                    parameter.Value = "12001";
                    parameters.Add(parameter);

                    #endregion

                    #region Result Code

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    // Starting values for the outputs; the procedure replaces them when it runs.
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
                    #region LIP_ID

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_LIP_ID";
                    // In-out ID: a supplied LIP_ID is passed in, and on success whatever the
                    // procedure leaves here is returned as ReturnObject. With no key, DBNull goes
                    // in.
                    parameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_ID)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_ID].DBToDecimal();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_DESC

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_LIP_DESC";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_DESC)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_DESC].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_STARTTIME

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_LIP_STARTTIME";
                    parameter.Direction = ParameterDirection.Input;
                    // The start and end times are converted separately with DBToDateTime; either
                    // one missing is sent as DBNull on its own.
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_STARTTIME)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_STARTTIME].DBToDateTime();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_ENDTIME

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_LIP_ENDTIME";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_ENDTIME)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_ENDTIME].DBToDateTime();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_INTEGTIME

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_LIP_INTEGTIME";
                    parameter.Direction = ParameterDirection.Input;
                    // LIP_INTEGTIME is converted with DBToDecimal and bound as UInt32, the same
                    // way as the ID.
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_INTEGTIME)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_INTEGTIME].DBToDecimal();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_STATUS

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Char;
                    parameter.ParameterName = "P_LIP_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    // The status goes as its ToString into a Char parameter; a missing key sends
                    // DBNull.
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_STATUS)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_STATUS].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_REGDATE

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_LIP_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_REGDATE)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_REGDATE].DBToDateTime();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIP_REGUSER

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_LIP_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegPeriodsTd._LIP_REGUSER)) parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._LIP_REGUSER].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion

                    #region FL_UPDONLYSTATUS

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    parameter.Direction = ParameterDirection.Input;
                    // Read without a ContainsKey check, so pValues must always include
                    // _FL_UPDONLYSTATUS.
                    parameter.Value = pValues[TableDefs.LineIntegPeriodsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    parameters.Add(parameter);

                    #endregion


                    sqlQuery.Parameters.AddRange(parameters);
                    // Runs as a non-query; only the output parameters carry results back.
                    sqlQuery.ExecuteNonQueryProc();

                    // A code other than "0" adds the message from index 2 as an error; "0" returns
                    // the ID from index 3, e.g. 12 left in P_LIP_ID becomes ReturnObject 12.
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
            // Failures and exceptions are recorded on the result and never thrown, so the caller
            // must check it.
            return operationResult;
        }
    }
}
