/*
 * Calls two Oracle stored procedures, one per method, and each procedure takes an XML document and
 * returns reply XML as a string. Both methods build an identical list of five parameters whose
 * order matters, execute the procedure without a transaction, and read the reply from position 4.
 * Neither method reads back P_RESULT or P_RESULT_MSG, so any outcome the caller needs must come
 * from the returned XML. A caught exception is replaced by the text that ErrorControl.LogError
 * returns.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.ExternalHotList
{
    public class ExternalHotListApplications
    {
        /// <summary>
        /// Passes pXMLInput to WS_UCAEXTERNALHOTLISTAPPSINS and returns its reply XML. No
        /// Transaction is created, so this method neither commits nor rolls back what the procedure
        /// writes.
        /// </summary>
        public string Insert(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            // Sent as P_PROC_VERSION, and Get below sends the same value.
            Int32 vProcVersion = 10001;
            string xml = string.Empty;

            #endregion


            try
            {
                // Database creation is inside the try, so a connection failure is logged and
                // returned as text instead of thrown.
                SqlQuery oQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_UCAEXTERNALHOTLISTAPPSINS");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
                // Adding in this order gives indexes 0 version, 1 result, 2 message, 3 input XML,
                // 4 reply XML. The read of index 4 below depends on it.
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = vResult;
                // The 0 only seeds an output parameter, and this method never reads the value
                // back.
                oParameter.Add(pResult);

                //Operation Message
                IDataParameter pResultMessage = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResultMessage).OracleType = Oracle.OracleType.VarChar;
                ((Oracle.OracleParameter)pResultMessage).Size = 1000;
                pResultMessage.ParameterName = "P_RESULT_MSG";
                pResultMessage.Direction = ParameterDirection.Output;
                pResultMessage.Value = vResultMessage;
                // The 1000-character size reserves room for the message text the procedure
                // returns.
                oParameter.Add(pResultMessage);

                //XML Recebido
                IDataParameter pXML = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXML).OracleType = Oracle.OracleType.Clob;
                pXML.ParameterName = "P_ARQXML";
                pXML.Direction = ParameterDirection.Input;                
                pXML.Value = pXMLInput;
                // The request is passed as a CLOB, so large XML documents are not limited by a
                // VarChar size.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // This parameter is left without a value because the procedure supplies it. After
                // execution it is read as an OracleLob.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                // Index 4 is P_ARQXMLRETORNO only because it was the fifth parameter added.
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // Any exception from building, executing or reading the reply ends here, and the
                // logged text is what the caller receives.
                xml = ErrorControl.LogError(ex);
            }

            return xml;

        }

        /// <summary>
        /// Calls WS_UCAEXTERNALHOTLISTAPPSGET with the same layout and flow as Insert, again
        /// without a transaction or a result-code check.
        /// </summary>
        public string Get(string pXMLInput, ConnectionInfo pConnInfo)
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
                // As in Insert, database creation inside the try means connection errors come back
                // as logged text.
                SqlQuery oQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_UCAEXTERNALHOTLISTAPPSGET");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
                // The five Add calls must keep this order, because the reply is read by position,
                // not by name.
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = vResult;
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
                // The caller's XML request is bound as the only data input, at position 3.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // The output CLOB gets no initial value. Its content comes entirely from the
                // procedure.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // The cast assumes the provider returned an OracleLob at index 4, which holds
                // while the Add order above is unchanged.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // A failure anywhere in the try yields the logged error string instead of reply
                // XML.
                xml = ErrorControl.LogError(ex);
            }

            return xml;

        }
    }
}
