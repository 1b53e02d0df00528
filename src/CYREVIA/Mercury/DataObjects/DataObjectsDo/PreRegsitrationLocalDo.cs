/*
 * Runs the WSCH_LISTLOCAL stored procedure through SqlQuery and returns the outcome as an
 * OperationResult. ListLocal builds the Oracle parameters in a fixed order and executes them. It
 * stores what ExecuteDataTableProc returns as ReturnObject, then reads the status and message back
 * by position. Exceptions raised inside the try are stored on OperationException instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class PreRegsitrationLocalDo
    {
        public static OperationResult ListLocal(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            OperationResult oRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            // The database is created before the try, so a failure here reaches the caller instead
            // of being stored on OperationException.
            CYREVIA.Framework.DataBase.DataBase oDB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery oSql = new SqlQuery(oDB, "WSCH_LISTLOCAL");

                IDataParameter oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = 15001;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                // vResult is boxed into the parameter here, so it stays 0. The status after
                // execution is read from oSql.Parameters[1], not from this local.
                oParam.Value = vResult;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = vResultMessage;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Number;
                oParam.ParameterName = "P_PRL_ID";
                oParam.Direction = ParameterDirection.Input;
                // An absent key sends DBNull. A present value is turned into text and parsed, so
                // "42" becomes 42, while "4a" throws FormatException, which the catch below stores
                // on the result.
                if (pFieldValues.ContainsKey(PreregistrationLocalTd._PRL_ID))
                    oParam.Value = Int32.Parse(pFieldValues[PreregistrationLocalTd._PRL_ID].ToString());
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CURSOR";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oSql.Parameters.AddRange(oParams);

                // The parameters are bound in insertion order, so P_RESULT sits at index 1 and
                // P_RESULT_MSG at index 2 for the check below.
                oRes.ReturnObject = oSql.ExecuteDataTableProc();

                // Only a status of exactly "1" adds the message as an error. A status of "0" or
                // "2" leaves the result without error messages, and the returned table is kept
                // either way.
                if (oSql.Parameters[1].Value.ToString() == "1")
                    oRes.AddErrorMessage(oSql.Parameters[2].Value.ToString());
            }
            catch (Exception oEx)
            {
                oRes.OperationException = new SerializableException(oEx);
            }
            return oRes;
        }

    }
}
