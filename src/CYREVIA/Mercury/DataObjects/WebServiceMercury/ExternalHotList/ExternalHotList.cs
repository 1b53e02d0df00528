/*
 * Runs two Oracle stored procedures that take an XML document and return the procedure's reply XML
 * as a string. Each method builds the same five parameters in a fixed order, executes the
 * procedure, and reads the reply from the fifth parameter by position. Only Insert runs inside a
 * transaction, and it chooses commit or rollback from the numeric result the procedure reports.
 * Get runs without a transaction. In both methods a caught exception is turned into the string
 * from ErrorControl.LogError, so callers get a string back on success and on handled failure.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.ExternalHotList
{
    public class ExternalHotList
    {
        /// <summary>
        /// Sends pXMLInput to WS_EXTERNALHOTLIST_SYNC inside a transaction and returns the reply
        /// XML whether the work was committed or rolled back.
        /// </summary>
        public string Insert(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            // These seed the two scalar output parameters. After execution the outcome is read
            // back from oQuery.Parameters, not from these locals.
            Int32 vResult = 0;
            String vResultMessage = string.Empty;
            // Sent unchanged as P_PROC_VERSION. Get below sends the same value.
            Int32 vProcVersion = 10001;
            string xml = string.Empty;

            #endregion

            // This is created before the try, so a failure while creating the database or
            // transaction reaches the caller as an exception instead of a logged error string.
            Transaction oTrans = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                // Binding the query to the transaction means the later Commit or Rollback covers
                // whatever the procedure changed.
                SqlQuery oQuery = new SqlQuery(oTrans, "WS_EXTERNALHOTLIST_SYNC");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                pProcVersion.Value = vProcVersion;
                // The order of the Add calls fixes each parameter's position: 0 version, 1 result,
                // 2 message, 3 input XML, 4 reply XML. Later code reads indexes 1 and 4, so
                // inserting or reordering a parameter shifts those reads.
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
                // The size sets the room reserved for the message the procedure writes back.
                pResultMessage.ParameterName = "P_RESULT_MSG";
                pResultMessage.Direction = ParameterDirection.Output;
                pResultMessage.Value = vResultMessage;
                oParameter.Add(pResultMessage);

                //XML Recebido
                IDataParameter pXML = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXML).OracleType = Oracle.OracleType.Clob;
                pXML.ParameterName = "P_ARQXML";
                pXML.Direction = ParameterDirection.Input;                
                // The request travels as a CLOB, so its length is not bound by the VarChar size
                // used for the message.
                pXML.Value = pXMLInput;
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // No value is set here. The procedure fills it, and after execution the provider
                // exposes it as an OracleLob.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // Index 4 is P_ARQXMLRETORNO because of the Add order above.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                xml = lobXmlRetorno.Value.ToString();


                // P_RESULT decides the transaction. 0 commits, and any other value, such as 3,
                // rolls back. Either way the reply XML is already stored and is still returned. A
                // null result, or one above 65535 such as 70000, makes the conversion throw, which
                // lands in the catch and rolls back there.
                if (Convert.ToUInt16(oQuery.Parameters[1].Value) == 0)
                {
                    oTrans.Commit();
                }
                else
                {
                    oTrans.Rollback();
                }

            }
            catch (Exception ex)
            {
                // The rollback runs before logging, so the pending work is undone and the caller
                // receives the logged error text in place of reply XML.
                oTrans.Rollback();
                xml = ErrorControl.LogError(ex);
            }

            return xml;

        }

        /// <summary>
        /// Calls WS_UCAEXTERNALHOTLISTGET with the same five-parameter layout as Insert, but with
        /// no transaction and no check of P_RESULT. The reply XML is returned whatever result code
        /// the procedure sets.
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
                // Database creation sits inside the try here, so a connection failure becomes a
                // logged error string rather than an exception.
                SqlQuery oQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_UCAEXTERNALHOTLISTGET");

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

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // This is the same positional read as in Insert: index 4 holds the reply CLOB only
                // while the Add order above is kept.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                xml = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // The logged error text replaces the reply, so callers cannot tell the two apart
                // by type alone.
                xml = ErrorControl.LogError(ex);
            }

            return xml;

        }
    }
}
