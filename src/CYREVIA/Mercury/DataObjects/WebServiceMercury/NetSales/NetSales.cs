/*
 * Calls two Oracle stored procedures, SNW_UPDATESALESSTATUS and SNW_RESOLVEPENDENCY, each with an
 * XML request, and returns each one's reply XML. Both methods create the database object and pass
 * it to a query built from an ordered parameter list. They read the reply CLOB from position 4 and
 * dispose the database after the try/catch. ConfirmSales adds a sixth parameter holding an
 * optional terminal id, and its two-argument overload forwards 0 so that parameter goes out as
 * database NULL. Exceptions raised inside the try become the string from ErrorControl.LogError.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Oracle = System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.NetSales
{
    public class NetSales
    {
        /// <summary>
        /// Sends pXMLInput and an optional terminal id to SNW_UPDATESALESSTATUS and returns the
        /// reply XML, or logged error text on failure.
        /// </summary>
        public String ConfirmSales(string pXMLInput, ConnectionInfo pConnInfo, int pTerminalId)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            String vXMLRetorno = string.Empty;
            // Created before the try, so a creation failure reaches the caller as an exception and
            // skips the Dispose below.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);

            #endregion


            try
            {
                SqlQuery oQuery = new SqlQuery(oDataBase, "SNW_UPDATESALESSTATUS");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                // Both methods in this file send 11001 as the version value.
                pProcVersion.Value = 11001;
                oParameter.Add(pProcVersion);


                //Operation Result
                IDataParameter pResult = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResult).OracleType = Oracle.OracleType.UInt32;
                pResult.ParameterName = "P_RESULT";
                pResult.Direction = ParameterDirection.Output;
                pResult.Value = 0;
                // This output is seeded with 0, and its returned value is not read by this method.
                oParameter.Add(pResult);

                //Operation Message
                IDataParameter pResultMessage = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pResultMessage).OracleType = Oracle.OracleType.VarChar;
                ((Oracle.OracleParameter)pResultMessage).Size = 1000;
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
                // The request XML is bound as a CLOB at position 3.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // The reply output sits at position 4, which the read after execution depends on.
                oParameter.Add(pXMLRetorno);

                //Terminal
                IDataParameter pTerminal = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pTerminal).OracleType = Oracle.OracleType.Number;
                // The terminal is appended last, at position 5, so it does not shift the reply's
                // index 4.
                pTerminal.ParameterName = "P_SD_ID";
                pTerminal.Direction = ParameterDirection.Input;

                // Only positive ids are sent. For example, 42 is passed as 42, while 0 or -3
                // become database NULL.
                if (pTerminalId > 0)
                    pTerminal.Value = pTerminalId;
                else pTerminal.Value = System.DBNull.Value;

                oParameter.Add(pTerminal);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // Index 4 still holds the reply because the terminal parameter was added after it.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                vXMLRetorno = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // The logged error text becomes the return value.
                vXMLRetorno = ErrorControl.LogError(ex);
            }

            // Runs after the try/catch, so the database object is disposed whether the call
            // succeeded or its exception was caught.
            oDataBase.Dispose();

            return vXMLRetorno;

        }        
        /// <summary>
        /// Forwards with terminal id 0, which the check above turns into a NULL P_SD_ID.
        /// </summary>
        public string ConfirmSales(string pXMLInput, ConnectionInfo pConnInfo)
        {
            return ConfirmSales(pXMLInput, pConnInfo, 0);
        }

        /// <summary>
        /// Calls SNW_RESOLVEPENDENCY with the five-parameter layout and no terminal parameter, and
        /// returns the reply XML or the logged error text.
        /// </summary>
        public String ResolvePendency(string pXMLInput, ConnectionInfo pConnInfo)
        {

            #region Variaveis

            List<IDataParameter> oParameter = new List<IDataParameter>();
            String vXMLRetorno = string.Empty;
            // As in ConfirmSales, creation is outside the try, so its exceptions propagate to the
            // caller.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);

            #endregion


            try
            {
                SqlQuery oQuery = new SqlQuery(oDataBase, "SNW_RESOLVEPENDENCY");

                //Procedure Version
                IDataParameter pProcVersion = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pProcVersion).OracleType = Oracle.OracleType.UInt32;
                pProcVersion.ParameterName = "P_PROC_VERSION";
                pProcVersion.Direction = ParameterDirection.Input;
                // Uses the same version value as ConfirmSales.
                pProcVersion.Value = 11001;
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
                ((Oracle.OracleParameter)pResultMessage).Size = 1000;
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
                // The caller's XML is the only data input, at position 3.
                oParameter.Add(pXML);

                //XML Retorno
                IDataParameter pXMLRetorno = oQuery.DataBase.CreateParameter();
                ((Oracle.OracleParameter)pXMLRetorno).OracleType = Oracle.OracleType.Clob;
                pXMLRetorno.ParameterName = "P_ARQXMLRETORNO";
                pXMLRetorno.Direction = ParameterDirection.Output;
                // This is the last parameter, so the reply stays at index 4.
                oParameter.Add(pXMLRetorno);

                oQuery.Parameters.AddRange(oParameter);
                oQuery.ExecuteNonQueryProc();

                // This is a positional read, so reordering the Add calls above would cast the
                // wrong parameter.
                Oracle.OracleLob lobXmlRetorno = (Oracle.OracleLob)oQuery.Parameters[4].Value;
                vXMLRetorno = lobXmlRetorno.Value.ToString();

            }
            catch (Exception ex)
            {
                // A caught failure yields the logged error text instead of reply XML.
                vXMLRetorno = ErrorControl.LogError(ex);
            }

            // Placed after the try/catch, so the database object is released on success and after
            // a caught exception.
            oDataBase.Dispose();

            return vXMLRetorno;

        }        
    }
}
