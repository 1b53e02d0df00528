/*
 * Records the start and end of one scheduler execution through the Oracle stored procedures
 * EOD_EXECUTEDSCHEDULER_START and EOD_EXECUTEDSCHEDULER_END. Start registers the run with
 * scheduler id, code, version, type and user, and returns the id the procedure writes into
 * P_ESCH_ID. End sends that id back in the same P_ESCH_ID slot together with a final status. Both
 * methods add parameters in a fixed order and read outputs by position, so P_RESULT and
 * P_RESULT_MSG must stay at indexes 1 and 2. Errors from the procedure or from any step in between
 * are returned inside the OperationResult rather than thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Data.Common;

namespace CYREVIA.Mercury.DataObjects.EOD
{
    public static class ExecutedSchedulerDo
    {
        /// <summary>
        /// On success, ReturnObject holds the new execution id as a boxed int, unlike BuildVersion,
        /// which returns a string. On failure, only error messages are set.
        /// </summary>
        public static OperationResult Start(ConnectionInfo pConnInfo, int pSchedulerId, string pEviCode, int pEviVersion, ExecutedSchedulerType pExecutedType, string pRegUser)
        {
            OperationResult oResult = new OperationResult();

            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            DataBase oDataBase = null;
            int nEschId = 0;
            string sResultMsg = string.Empty;
            int nResult = 0;
            string sResultMessage = string.Empty;

            DataTable oData = new DataTable();

            try
            {
                oDataBase = Instance.CreateDatabase(pConnInfo);
                oSqlQuery = new SqlQuery(oDataBase, "EOD_EXECUTEDSCHEDULER_START");

                parameters = new List<IDataParameter>();

                // The OracleParameter casts below depend on this check, since the created
                // parameters must be Oracle ones.
                if (pConnInfo.DataBaseType == (Int32)CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    // P_PROC_VERSION carries the same fixed number 10001 as the other procedures
                    // in this namespace.
                    parameter.Value = uint.Parse("10001");
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = nResult;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1000;
                    // Size 1000 is the buffer the driver reserves for the message the procedure
                    // writes back.
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = sResultMessage;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_ESCH_ID";
                    // This is an InputOutput parameter that starts at 0. The procedure fills it
                    // with the execution id, which is read back at index 3 after the call.
                    parameter.Direction = ParameterDirection.InputOutput;
                    parameter.Value = nEschId;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_SCH_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pSchedulerId;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 10;
                    // Size caps P_EVI_CODE at 10 characters, so the code passed in must fit that
                    // width.
                    parameter.ParameterName = "P_EVI_CODE";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEviCode;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_EVI_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEviVersion;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1;
                    parameter.ParameterName = "P_ESCH_TYPE";
                    parameter.Direction = ParameterDirection.Input;
                    // Convert.ToChar takes the enum's underlying number as a character code, so a
                    // member with value 65 would be sent as 'A'. A value outside the char range
                    // throws OverflowException, which the catch below reports. Size 1 matches this
                    // single character.
                    parameter.Value = Convert.ToChar(pExecutedType);
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 20;
                    parameter.ParameterName = "P_ESCH_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pRegUser;
                    parameters.Add(parameter);

                    oSqlQuery.Parameters.AddRange(parameters);
                    oSqlQuery.ExecuteNonQueryProc();

                    // A non-zero P_RESULT signals failure, and the procedure's own message then
                    // becomes the error text.
                    if (Convert.ToInt32(oSqlQuery.Parameters[1].Value) != 0)
                    {
                        oResult.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        oResult.AddOperationMessage(oSqlQuery.Parameters[2].Value.ToString());
                        // Index 3 is P_ESCH_ID, now holding the id that End expects as
                        // pExecutedSchedulerId.
                        oResult.ReturnObject = Convert.ToInt32(oSqlQuery.Parameters[3].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion errors, such as a DBNull result code or an enum value that is not a
                // valid character, also end up here as error messages.
                oResult.AddErrorMessage("Erro ao executar procedure INS_EXECUTEDSCHEDULER: " + ex.Message);
            }
            return oResult;
        }

        /// <summary>
        /// Closes an execution opened by Start, sending the id Start returned together with the
        /// final status and the user.
        /// </summary>
        public static OperationResult End(ConnectionInfo pConnInfo, int pExecutedSchedulerId, ExecutedSchedulerStatus pExecutedStatus, string pRegUser)
        {
            OperationResult oResult = new OperationResult();

            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            DataBase oDataBase = null;
            string sResultMsg = string.Empty;
            int nResult = 0;

            try
            {
                oDataBase = Instance.CreateDatabase(pConnInfo);
                oSqlQuery = new SqlQuery(oDataBase, "EOD_EXECUTEDSCHEDULER_END");

                parameters = new List<IDataParameter>();

                if (pConnInfo.DataBaseType == (Int32)CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = uint.Parse("10001");
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_RESULT";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = nResult;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1000;
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = sResultMsg;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_ESCH_ID";
                    parameter.Direction = ParameterDirection.InputOutput;
                    // The parameter is declared InputOutput, but End never reads it back, and only
                    // the result code and message are used.
                    parameter.Value = pExecutedSchedulerId;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 1;
                    parameter.ParameterName = "P_ESCH_EXECSTATUS";
                    parameter.Direction = ParameterDirection.Input;
                    // This uses the same conversion as the execution type in Start, turning the
                    // status enum's underlying value into a one-character code.
                    parameter.Value = Convert.ToChar(pExecutedStatus);
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 20;
                    parameter.ParameterName = "P_ESCH_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pRegUser;
                    parameters.Add(parameter);

                    oSqlQuery.Parameters.AddRange(parameters);
                    oSqlQuery.ExecuteNonQueryProc();

                    // On success End only records the procedure's message and leaves ReturnObject
                    // unset.
                    if (Convert.ToInt32(oSqlQuery.Parameters[1].Value) != 0)
                    {
                        oResult.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        oResult.AddOperationMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed result-code conversion, is reported as an
                // error message rather than rethrown.
                oResult.AddErrorMessage("Erro ao executar procedure INS_EXECUTEDSCHEDULER: " + ex.Message);
            }
            return oResult;
        }
    }
}
