/*
 * Sends an XML document to the Oracle stored procedure WS_PENDING_PAYMENT_UPDATE inside a database
 * transaction and returns the XML that the procedure writes to its output CLOB. Update builds five
 * parameters in a fixed order, runs the procedure, reads the output XML by position and then
 * commits. Any exception inside the try rolls the transaction back, and the caller gets the string
 * from ErrorControl.LogError in place of the XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.Order
{
    public class Order
    {

        /// <summary>
        /// The caller gets a string in both cases: the procedure's output XML after a commit, or
        /// the logged error text after a rollback.
        /// </summary>
        public string Update(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // Parameters are added in the order they are appended here, and the read after
            // execution depends on that order.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 14001;
            string xmlRetorno = string.Empty;

            // This is created before the try. If Instance.CreateDatabase or the Transaction
            // constructor throws, the exception goes to the caller with no rollback and no
            // logging.
            Transaction ts = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(ts, "WS_PENDING_PAYMENT_UPDATE");
                // Adiciona parametros

                System.Data.IDataParameter p_procVersion = oDados.DataBase.CreateParameter();
                ((OracleParameter)p_procVersion).OracleType = OracleType.UInt32;
                // Keep the five parameters in this order: version, P_RESULT, P_RESULT_MSG,
                // P_ARQXML, then P_ARQXMLRETORNO. The output XML is later fetched as
                // Parameters[4].
                p_procVersion.ParameterName = "P_PROC_VERSION";
                p_procVersion.Direction = ParameterDirection.Input;
                p_procVersion.Value = procVersion;
                parametros.Add(p_procVersion);

                IDataParameter _result = oDados.DataBase.CreateParameter();
                ((OracleParameter)_result).OracleType = OracleType.UInt32;
                _result.ParameterName = "P_RESULT";
                _result.Direction = ParameterDirection.Output;
                _result.Value = P_RESULT;
                parametros.Add(_result);

                System.Data.IDataParameter _resultMsg = oDados.DataBase.CreateParameter();
                ((OracleParameter)_resultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)_resultMsg).Size = 1000;
                _resultMsg.ParameterName = "P_RESULT_MSG";
                _resultMsg.Direction = ParameterDirection.Output;
                _resultMsg.Value = P_RESULT_MSG;
                parametros.Add(_resultMsg);
                
                IDataParameter pXml = oDados.DataBase.CreateParameter();
                ((OracleParameter)pXml).OracleType = OracleType.Clob;
                pXml.ParameterName = "P_ARQXML";
                pXml.Direction = ParameterDirection.Input;
                pXml.Value = pXMLInput;
                parametros.Add(pXml);

                IDataParameter _xmlRetorno = oDados.DataBase.CreateParameter();
                ((OracleParameter)_xmlRetorno).OracleType = OracleType.Clob;
                _xmlRetorno.ParameterName = "P_ARQXMLRETORNO";
                _xmlRetorno.Direction = ParameterDirection.Output;
                parametros.Add(_xmlRetorno);

                // Adiciona os parametros
                oDados.Parameters.AddRange(parametros);

                // Executa a procedure e guarda o retorno na lista de parametros
                oDados.ExecuteNonQueryProc();
                
                // Index 4 is P_ARQXMLRETORNO, the last parameter added. It is read before Commit,
                // so a failed cast or LOB read still reaches the catch and rolls back.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();

                // Salva as alterações na base de dados
                ts.Commit();
            }
            catch (Exception ex)
            {
                ts.Rollback();
                // The XML read earlier, if any, is discarded and the error text becomes the
                // result.
                xmlRetorno = ErrorControl.LogError(ex);
            }
            finally
            {
                // This only clears the local variable. The return value has already been set by
                // one path or the other.
                ts = null;
            }
            return xmlRetorno;
        }
    }
}
