/*
 * Fetches vehicle data by calling WS_GETVEHTP with the caller's XML and returning the reply XML
 * from an output CLOB. GetVehicles builds the same five positional parameters as the other
 * web-service data objects here and runs them on a database with no transaction. It keeps the
 * DataBase in a local so it can dispose of it once the try/catch finishes. The message output here
 * is sized at 2000 rather than 1000.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.Vehicles
{
    public class Vehicles
    {
        #region Methods
        public string GetVehicles(string pXMLInput, ConnectionInfo pConnInfo)
        {
            #region PL/SQL Automatic code
            List<IDataParameter> sqlParams = new List<IDataParameter>();

            int procResult = 0;

            int procMethodVersion = 13001;

            string ret = string.Empty;
            #endregion PL/SQL Automatic code

            // Created outside the try, so a failure here reaches the caller as an exception rather
            // than as the LogError string.
            DataBase DB = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Bound to the database directly, not to a Transaction, so there is no commit or
                // rollback step.
                var query = new SqlQuery(DB, "WS_GETVEHTP");

                #region Classic PROC Parameters Creation

                IDataParameter param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = procMethodVersion;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = procResult;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 2000;
                // An output VarChar needs a buffer size; the 2000 set just above bounds the
                // message length.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                // The direction is Output, so this empty starting value is not sent to the
                // procedure.
                param.Value = string.Empty;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXML";
                param.Direction = ParameterDirection.Input;
                param.Value = pXMLInput;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.Clob;
                param.ParameterName = "P_ARQXMLRETORNO";
                param.Direction = ParameterDirection.Output;

                sqlParams.Add(param);

                query.Parameters.AddRange(sqlParams);
                #endregion Classic PROC Parameters Creation

                query.ExecuteNonQueryProc();

                // Index 4 is P_ARQXMLRETORNO because it was added fifth; a non-OracleLob value
                // makes the cast throw, and the catch returns the LogError string.
                var procLob = (OracleLob)query.Parameters[4].Value;

                ret = procLob.Value.ToString();
            }
            catch (Exception ex)
            {
                // The caller gets the LogError string in place of the reply XML.
                ret = ErrorControl.LogError(ex);
            }
            finally
            {
            }
            // Both the success path and the catch fall through to this point, so the database is
            // disposed in either case before the result is returned.
            DB.Dispose();
            return ret;
        }
        #endregion Methods
    }
}
