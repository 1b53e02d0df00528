/*
 * Wraps two Oracle stored procedures, a read and an insert, behind methods that take an XML
 * request string and a ConnectionInfo and return a string. Each method creates its own DataBase
 * and builds the same five parameters in a fixed order: version, result code, result message,
 * input XML CLOB and output XML CLOB. It then runs the procedure and reads the reply CLOB back by
 * index. Any exception inside the try becomes the text returned by ErrorControl.LogError, so
 * callers get reply XML or error text through one return value and must tell them apart
 * themselves. The two methods share no state.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.HotListSAM
{
    /// <summary>
    /// Each method calls one procedure with the five-parameter layout and returns its XML reply or
    /// the logged error text.
    /// </summary>
    public class HotListSAM
    {
        /// <summary>
        /// Read through WS_UCAHOTLISTSAMGET.
        /// </summary>
        public string HotListSAMGet(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            // Filled here and handed to the query in one AddRange call, so the order of the Add
            // calls below becomes the index order used to read the reply.
            List<IDataParameter> oParameter = new List<IDataParameter>();
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            // Sent unchanged as P_PROC_VERSION; both methods pass this same value.
            Int32 vProcVersion = 10001;
            string xml = string.Empty;
            // Created outside the try, so a failure here propagates to the caller instead of
            // becoming returned error text.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);

            #endregion


            try
            {
                // From here on, any failure is caught below and returned as error text. That
                // includes an InvalidCastException if CreateParameter does not produce an
                // OracleParameter.
                SqlQuery oQuery = new SqlQuery(oDataBase, "WS_UCAHOTLISTSAMGET");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                // The zero assigned next is only the starting value of an output parameter; this
                // method never reads it back after execution.
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = vResult;
                oParameter.Add(pResult);

                //Operation Message
                IDataParameter pResultMessage = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResultMessage).OracleType = Oracle.OracleType.VarChar;
                ((Oracle.OracleParameter)pResultMessage).Size = 1000;
                // Size 1000 is the buffer given to the output message; no other parameter here
                // sets a Size.
                pResultMessage.ParameterName = "P_RESULT_MSG";
                pResultMessage.Direction = ParameterDirection.Output;
                pResultMessage.Value = vResultMessage;
                oParameter.Add(pResultMessage);

                //XML Recebido
                IDataParameter pXML = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXML).OracleType = Oracle.OracleType.Clob;
                // The request is bound as a CLOB, like the reply, with no Size set.
                pXML.ParameterName = "P_ARQXML";
                pXML.Direction = ParameterDirection.Input;                
                pXML.Value = pXMLInput;
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                // No Value is set before execution; afterwards the code expects the provider to
                // have placed an OracleLob here.
                pXMLRetorno.Direction = ParameterDirection.Output;
                oParameter.Add(pXMLRetorno);

                // The reply is read back by position, so the order in which the parameters were
                // added must stay as it is.
                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // Index 4 is P_ARQXMLRETORNO.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                // If the output at index 4 is not an OracleLob, the cast above throws and the
                // catch returns error text instead. Otherwise the LOB content becomes the reply.
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // The error text takes the place of the XML reply.
                xml = ErrorControl.LogError(ex);
            }

            // Releases the connection the procedure call left open, after both success and a caught error.
            oDataBase.Dispose();

            // The caller receives the reply XML, or the logged error text if the try block threw.
            return xml;

        }

        /// <summary>
        /// Calls WS_UCAHOTLISTSAMINSERT without a client-side transaction, and P_RESULT is not
        /// checked.
        /// </summary>
        public string HotListSAMInsert(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            // Same parameter layout as HotListSAMGet; only the procedure name differs, so a change
            // to the layout or its order must be made in both methods.
            List<IDataParameter> oParameter = new List<IDataParameter>();
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            Int32 vProcVersion = 10001;
            string xml = string.Empty;
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);

            #endregion

            try
            {
                SqlQuery oQuery = new SqlQuery(oDataBase, "WS_UCAHOTLISTSAMINSERT");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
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
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                oParameter.Add(pXMLRetorno);

                // As in HotListSAMGet, the order of the Add calls above fixes the index read after
                // execution.
                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // Index 4 is the output CLOB.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                // The insert's reply comes back the same way as the read's: the caller gets the
                // procedure's XML, not the outcome of ExecuteNonQueryProc.
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // As in the read, the logged error text is returned in place of XML.
                xml = ErrorControl.LogError(ex);
            }

            // Releases the connection the procedure call left open, after both success and a caught error.
            oDataBase.Dispose();

            // P_RESULT and P_RESULT_MSG are not read back here. Any outcome the procedure reports
            // through them reaches the caller only if it also appears in this XML.
            return xml;

        }
    }
}
