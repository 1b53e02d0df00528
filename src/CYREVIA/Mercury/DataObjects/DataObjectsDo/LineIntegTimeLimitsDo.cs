/*
 * Wraps the add procedure for LineIntegTimeLimits records. Save builds an ordered list of Oracle
 * parameters from pValues, runs the procedure on the caller's transaction and returns the ID left
 * in the in-out parameter, or records the procedure's message as an error. Missing optional fields
 * are sent as DBNull, and exceptions are kept on the OperationResult instead of being thrown.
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
    public static class LineIntegTimeLimitsDo
    {
        /// <summary>
        /// GUARDAR LineIntegTimeLimits
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // When the new result reports IsValid false, it is returned as is and no procedure
            // runs.
            var operationResult = new OperationResult(TableDefs.LineIntegTimeLimitsTd.TableName, "LineIntegTimeLimitsDo");
            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery sqlQuery = null;

            if (operationResult.IsValid)
            {
                try
                {
                    // Tied to pTransaction, so the saved row is committed or rolled back along
                    // with the caller's other work.
                    sqlQuery = new SqlQuery(pTransaction, "WADM_ADD_LINEINTEGTIMELIMITS");
                    #region ProcVersion

                    // The order of the adds matters: the result is read from index 1, the message
                    // from 2 and the ID from 3.
                    parameter = sqlQuery.DataBase.CreateParameter();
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
                    // Starting values for the outputs, replaced when the procedure runs.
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
                    #region LIT_ID

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                    parameter.ParameterName = "P_LIT_ID";
                    // A given LIT_ID goes in; on success the value the procedure leaves here is
                    // the return value. A missing key sends DBNull.
                    parameter.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefs.LineIntegTimeLimitsTd._LIT_ID)) parameter.Value = pValues[TableDefs.LineIntegTimeLimitsTd._LIT_ID].DBToDecimal();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIT_DESC

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_LIT_DESC";
                    parameter.Direction = ParameterDirection.Input;
                    // The optional fields share one rule: a missing key sends DBNull instead of an
                    // empty string or a default date.
                    if (pValues.ContainsKey(TableDefs.LineIntegTimeLimitsTd._LIT_DESC)) parameter.Value = pValues[TableDefs.LineIntegTimeLimitsTd._LIT_DESC].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIT_STATUS

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Char;
                    parameter.ParameterName = "P_LIT_STATUS";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegTimeLimitsTd._LIT_STATUS)) parameter.Value = pValues[TableDefs.LineIntegTimeLimitsTd._LIT_STATUS].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIT_REGDATE

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                    parameter.ParameterName = "P_LIT_REGDATE";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegTimeLimitsTd._LIT_REGDATE)) parameter.Value = pValues[TableDefs.LineIntegTimeLimitsTd._LIT_REGDATE].DBToDateTime();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion
                    #region LIT_REGUSER

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    parameter.ParameterName = "P_LIT_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefs.LineIntegTimeLimitsTd._LIT_REGUSER)) parameter.Value = pValues[TableDefs.LineIntegTimeLimitsTd._LIT_REGUSER].ToString();
                    else parameter.Value = DBNull.Value;

                    parameters.Add(parameter);

                    #endregion

                    #region FL_UPDONLYSTATUS

                    parameter = sqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    parameter.Direction = ParameterDirection.Input;
                    // No ContainsKey check here, so _FL_UPDONLYSTATUS must be present in pValues.
                    parameter.Value = pValues[TableDefs.LineIntegTimeLimitsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    parameters.Add(parameter);

                    #endregion


                    sqlQuery.Parameters.AddRange(parameters);
                    // Executes as a non-query; results come back only through the output
                    // parameters.
                    sqlQuery.ExecuteNonQueryProc();

                    // A code other than "0" adds the index 2 message as an error; "0" returns the
                    // index 3 ID as ReturnObject.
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
            // Nothing is thrown; callers read errors and OperationException from the result.
            return operationResult;
        }
    }
}
