/*
 * Calls the WS_EODLINEPRICEGET stored procedure with the caller's XML and returns the reply XML
 * that the procedure writes to an output CLOB. Get builds five parameters in a fixed order: a
 * version number, a numeric result and a message as outputs, the request XML as a CLOB input, and
 * the reply CLOB as an output. It runs the procedure straight on a database from
 * Instance.CreateDatabase, with no transaction. Any exception raised inside its try is turned into
 * the string returned by ErrorControl.LogError, so the caller always gets a string.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.EODLinePriceSync
{
    public class EODLinePriceSync
    {
        #region Methods
        public string Get(string pXMLInput, ConnectionInfo pConnInfo)
        {
            #region PL/SQL Automatic code
            List<IDataParameter> sqlParams = new List<IDataParameter>();

            int procResult = 0;

            string procResultMsg = string.Empty;

            // Sent as P_PROC_VERSION; this method sends a different value from the recharge
            // methods.
            int procMethodVersion = 13001;

            string ret = string.Empty;
            #endregion PL/SQL Automatic code

            try
            {
                // The database is created inside the try, so a connection failure also comes back
                // as the LogError string rather than as an exception.
                var query = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_EODLINEPRICEGET");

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
                // Because the direction is Output rather than InputOutput, this starting value is
                // not sent to the procedure.
                param.Value = procResult;

                sqlParams.Add(param);

                param = query.DataBase.CreateParameter();

                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size       = 1000;
                // The 1000 set just above gives this output VarChar its buffer size and bounds how
                // long a message can come back.
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = procResultMsg;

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
                // No Value is set because this parameter only carries data back from the
                // procedure, as an OracleLob.
                param.Direction = ParameterDirection.Output;

                sqlParams.Add(param);

                query.Parameters.AddRange(sqlParams);
                #endregion Classic PROC Parameters Creation

                query.ExecuteNonQueryProc();

                // Index 4 is P_ARQXMLRETORNO only because it was added fifth; reordering the adds
                // changes what is read. If the value there is not an OracleLob, the cast throws
                // and the catch handles it.
                var procLob = (OracleLob)query.Parameters[4].Value;

                ret = procLob.Value.ToString();
            }
            catch (Exception ex)
            {
                // The caller gets the LogError string in place of the reply XML, with no separate
                // flag marking the failure.
                ret = ErrorControl.LogError(ex);
            }
            finally
            {
            }
            return ret;
        }
        #endregion Methods
    }
}
