/*
 * Runs the Oracle stored procedure EOD_BUILDVERSION and wraps its outcome in an OperationResult.
 * BuildVersion adds the parameters in a fixed order, executes the procedure, then reads the output
 * values back by position, so the order of the Add calls is part of the contract with the reading
 * code. A non-zero P_RESULT turns P_RESULT_MSG into an error message. Otherwise that message
 * becomes an operation message and the P_EVI_VERSION output is returned as a string. Exceptions
 * are caught and reported inside the result, so callers inspect the result instead of catching.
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
    public static class EODBuildVersionDo
    {
        public static OperationResult BuildVersion(ConnectionInfo pConnInfo, int pEpkgId, int pSchedulerId, string pRegUser)
        {
            OperationResult oResult = new OperationResult();

            IDataParameter parameter;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery oSqlQuery = null;
            DataBase oDataBase = null;
            string sResultMsg = string.Empty;
            int nResult = 0;
            string sEvtiVersion = string.Empty;

            DataTable oData = new DataTable();

            try
            {
                oDataBase = Instance.CreateDatabase(pConnInfo);

                oSqlQuery = new SqlQuery(oDataBase, "EOD_BUILDVERSION");

                parameters = new List<IDataParameter>();

                // The OracleParameter casts below rely on this check, since the database object
                // created for an Oracle connection must hand out OracleParameter instances.
                if (pConnInfo.DataBaseType == (Int32)CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_PROC_VERSION";
                    parameter.Direction = ParameterDirection.Input;
                    // P_PROC_VERSION is always sent as the fixed number 10001, the same value the
                    // scheduler procedures receive.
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
                    ((OracleParameter)parameter).Size = 300;
                    // An output VarChar needs a Size, and 300 bounds the message this call can
                    // receive, which is smaller than the 1000 used by the scheduler procedures.
                    parameter.ParameterName = "P_RESULT_MSG";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = sResultMsg;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_EPKG_ID";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pEpkgId;
                    parameters.Add(parameter);

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)parameter).Size = 20;
                    parameter.ParameterName = "P_REGUSER";
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = pRegUser;
                    parameters.Add(parameter);

                    // P_SCH_ID is added only for a positive scheduler id, and adding it shifts
                    // every later parameter one position to the right.
                    if (pSchedulerId > 0)
                    {
                        parameter = oSqlQuery.DataBase.CreateParameter();
                        ((OracleParameter)parameter).OracleType = OracleType.Number;
                        parameter.ParameterName = "P_SCH_ID";
                        parameter.Direction = ParameterDirection.Input;
                        parameter.Value = pSchedulerId;
                        parameters.Add(parameter);
                    }

                    parameter = oSqlQuery.DataBase.CreateParameter();
                    parameter.DbType = DbType.VarNumeric;
                    ((OracleParameter)parameter).OracleType = OracleType.Number;
                    parameter.ParameterName = "P_EVI_VERSION";
                    parameter.Direction = ParameterDirection.Output;
                    parameter.Value = DBNull.Value;
                    parameters.Add(parameter);

                    oSqlQuery.Parameters.AddRange(parameters);
                    oSqlQuery.ExecuteNonQueryProc();

                    // Outputs are read by index, where 1 is P_RESULT and 2 is P_RESULT_MSG. If
                    // P_RESULT came back as DBNull, Convert.ToInt32 would throw and the catch
                    // below would report it.
                    if (Convert.ToInt32(oSqlQuery.Parameters[1].Value) != 0)
                    {
                        oResult.AddErrorMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // P_EVI_VERSION sits at index 6 when P_SCH_ID was added and at index 5
                        // otherwise. For example, with pSchedulerId = 0 the list is PROC_VERSION,
                        // RESULT, RESULT_MSG, EPKG_ID, REGUSER, EVI_VERSION, so index 5.
                        if (pSchedulerId > 0)
                            oResult.ReturnObject = oSqlQuery.Parameters[6].Value.ToString();
                        else
                            oResult.ReturnObject = oSqlQuery.Parameters[5].Value.ToString();

                        oResult.AddOperationMessage(oSqlQuery.Parameters[2].Value.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including cast and conversion errors, becomes an error message
                // carrying the exception text, and nothing is rethrown.
                oResult.AddErrorMessage("Erro ao executar procedure EOD_BUILDVERSION: " + ex.Message);
            }
            return oResult;
        }
    }
}
