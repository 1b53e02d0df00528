/*
 * Runs one Oracle stored procedure that takes an XML request and returns reply XML, and manages
 * the database object's lifetime itself. The database is created once and handed to the query.
 * After the call it is disposed, whether the call succeeded or its exception was caught and
 * logged.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.LineDetails
{
    public class LineDetails
    {
        /// <summary>
        /// Calls WS_GETLINEDETAILS with pXMLInput and returns the reply XML, or the logged error
        /// text if the call fails.
        /// </summary>
        public String GetLineDetails(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            String vXMLRetorno = string.Empty;
            // Created outside the try, so a failure here propagates to the caller, and Dispose
            // below is not reached.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);

            #endregion


            try
            {
                SqlQuery oQuery = new SqlQuery(oDataBase, "WS_GETLINEDETAILS");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                // This procedure receives 13001 as its version value, not the 10001 sent by the
                // hot list calls.
                pProcVersion.Value = 13001;
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = 0;
                oParameter.Add(pResult);

                //Operation Message
                IDataParameter pResultMessage = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResultMessage).OracleType = Oracle.OracleType.VarChar;
                ((Oracle.OracleParameter)pResultMessage).Size = 2000;
                // The message output reserves 2000 characters here, twice the 1000 used by the
                // other calls shown.
                pResultMessage.ParameterName = "P_RESULT_MSG";
                pResultMessage.Direction = ParameterDirection.Output;
                pResultMessage.Value = string.Empty;
                oParameter.Add(pResultMessage);

                //XML Recebido
                IDataParameter pXML = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXML).OracleType = Oracle.OracleType.Clob;
                pXML.ParameterName = "P_ARQXML";
                pXML.Direction = ParameterDirection.Input;                
                pXML.Value = pXMLInput;
                // The request goes in as a CLOB at position 3.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // Left without a value; the procedure writes the reply here.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // Index 4 is P_ARQXMLRETORNO because of the Add order above. Inserting a parameter
                // before it would break this read.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                vXMLRetorno = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // The logged error string becomes the return value in place of reply XML.
                vXMLRetorno = ErrorControl.LogError(ex);
            }

            // Placed after the try/catch so the database object is released after both a
            // successful call and a caught exception.
            oDataBase.Dispose();

            return vXMLRetorno;

        }
    }
}
