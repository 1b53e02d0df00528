/*
 * Calls two Oracle stored procedures that each take an XML request and return reply XML as a
 * string. Get and Sync share one flow: build five parameters in a fixed order, execute, and read
 * the reply CLOB from position 4. Only the procedure name differs between them. Neither method
 * uses a transaction or reads P_RESULT back, and both replace a caught exception with the text
 * returned by ErrorControl.LogError.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.ExternalHotlistVersionSync
{
    public class ExternalHotlistVersionSync
    {
        /// <summary>
        /// Runs WS_UCAEXTHOTLISTVERSIONGET with pXMLInput and returns the procedure's reply XML, or
        /// the logged error text on failure.
        /// </summary>
        public string Get(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            // Sent as P_PROC_VERSION. Sync below sends the same value.
            Int32 vProcVersion = 10001;
            string xml = string.Empty;

            #endregion

            try
            {
                // Creating the database inside the try means connection failures are logged and
                // returned rather than thrown to the caller.
                SqlQuery oQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_UCAEXTHOTLISTVERSIONGET");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
                // The order of Add calls sets positions 0 to 4 as version, result, message, input
                // XML, reply XML. Index 4 is read after execution, so that order must be kept.
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = vResult;
                // The seeded 0 is a starting value for an output parameter. This method does not
                // read the result back.
                oParameter.Add(pResult);

                //Operation Message
                IDataParameter pResultMessage = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResultMessage).OracleType = Oracle.OracleType.VarChar;
                ((Oracle.OracleParameter)pResultMessage).Size = 1000;
                pResultMessage.ParameterName = "P_RESULT_MSG";
                pResultMessage.Direction = ParameterDirection.Output;
                pResultMessage.Value = vResultMessage;
                // The message output reserves 1000 characters and is not read by this method.
                oParameter.Add(pResultMessage);

                //XML Recebido
                IDataParameter pXML = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXML).OracleType = Oracle.OracleType.Clob;
                pXML.ParameterName = "P_ARQXML";
                pXML.Direction = ParameterDirection.Input;                
                pXML.Value = pXMLInput;
                // Passing the request as a CLOB keeps large XML documents from being cut to a
                // VarChar length.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // The procedure writes this output, and after execution the provider presents it
                // as an OracleLob.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // Position 4 is the reply CLOB only while the five Add calls above stay in their
                // current order.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // The logged error text stands in for reply XML, so callers receive a string on
                // every handled failure.
                xml = ErrorControl.LogError(ex);
            }

            return xml;

        }

        /// <summary>
        /// Follows the same steps as Get but calls WS_UCAEXTHOTLISTVERSIONSYNC. No transaction is
        /// bound, so this method neither commits nor rolls back.
        /// </summary>
        public string Sync(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            Int32 vProcVersion = 10001;
            string xml = string.Empty;

            #endregion
            
            try
            {
                // Only this procedure name separates Sync from Get. The parameters, reading and
                // error handling are identical.
                SqlQuery oQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_UCAEXTHOTLISTVERSIONSYNC");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
                // The parameters are added in the same order as in Get, and the index-4 read below
                // relies on it.
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = vResult;
                // This output is seeded with 0, and its returned value is not inspected here.
                oParameter.Add(pResult);

                //Operation Message
                IDataParameter pResultMessage = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResultMessage).OracleType = Oracle.OracleType.VarChar;
                ((Oracle.OracleParameter)pResultMessage).Size = 1000;
                pResultMessage.ParameterName = "P_RESULT_MSG";
                pResultMessage.Direction = ParameterDirection.Output;
                pResultMessage.Value = vResultMessage;
                oParameter.Add(pResultMessage);

                //XML Recebido
                IDataParameter pXML = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXML).OracleType = Oracle.OracleType.Clob;
                pXML.ParameterName = "P_ARQXML";
                pXML.Direction = ParameterDirection.Input;                
                pXML.Value = pXMLInput;
                // The caller's XML becomes the only data input, at position 3.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // The procedure fills this output parameter, so it has no initial value.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // The reply is read by index, not name, so any new parameter must be appended
                // after this one to keep the read correct.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // Any failure in building, executing or reading ends here, and the caller receives
                // the logged text.
                xml = ErrorControl.LogError(ex);
            }

            return xml;

        }

    }
}
