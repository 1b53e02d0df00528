/*
 * Calls two Oracle stored procedures that take an XML document through the P_ARQXML CLOB and
 * return XML through P_ARQXMLRETORNO. PersonnelGet calls WS_UCAPERSONNELGET directly on a database
 * created from the connection info and uses no Transaction. PersonnelSync calls
 * WS_UCAPERSONNELSYNC inside a Transaction that it commits on success and rolls back on any
 * exception. Both build the same five parameters in the same order and read the output XML from
 * position 4. Neither rethrows: the string from ErrorControl.LogError is returned instead of the
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.Personnel
{
    /// <summary>
    /// The class has no fields. Each method keeps its query, parameters and result in locals, so
    /// calls share no state through this class.
    /// </summary>
    public class Personnel
    {

        /// <summary>
        /// Método que realiza a chamada da procedure WS_UCAPERSONNELGET
        /// </summary>
        public string PersonnelGet(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // The list order decides each parameter's position in oDados.Parameters, and the
            // output XML is read back by position.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 10001;
            string xmlRetorno = string.Empty;

            // Unlike PersonnelSync, database creation happens inside the try. A failure in
            // Instance.CreateDatabase here is logged and returned as a string rather than thrown.
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WS_UCAPERSONNELGET");
                // Adiciona parametros

                System.Data.IDataParameter p_procVersion = oDados.DataBase.CreateParameter();
                ((OracleParameter)p_procVersion).OracleType = OracleType.UInt32;
                p_procVersion.ParameterName = "P_PROC_VERSION";
                p_procVersion.Direction = ParameterDirection.Input;
                p_procVersion.Value = procVersion;
                parametros.Add(p_procVersion);

                // P_RESULT and P_RESULT_MSG are declared as outputs. This method returns only the
                // XML and does not read them after execution.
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
                
                // The caller's XML is passed unchanged as a CLOB. No parsing or checking of it
                // happens in this method.
                IDataParameter pXml = oDados.DataBase.CreateParameter();
                ((OracleParameter)pXml).OracleType = OracleType.Clob;
                pXml.ParameterName = "P_ARQXML";
                pXml.Direction = ParameterDirection.Input;
                pXml.Value = pXMLInput;
                parametros.Add(pXml);

                // No initial value is set. The procedure fills this CLOB, and it is the fifth
                // parameter, read back as index 4.
                IDataParameter _xmlRetorno = oDados.DataBase.CreateParameter();
                ((OracleParameter)_xmlRetorno).OracleType = OracleType.Clob;
                _xmlRetorno.ParameterName = "P_ARQXMLRETORNO";
                _xmlRetorno.Direction = ParameterDirection.Output;
                parametros.Add(_xmlRetorno);

                // Adiciona os parametros
                oDados.Parameters.AddRange(parametros);

                // Executa a procedure e guarda o retorno na lista de parametros
                oDados.ExecuteNonQueryProc();
                // The cast expects an OracleLob. If the value is anything else, the exception goes
                // to the catch below and the logged text is returned instead.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();
            }
            catch (Exception ex)
            {
                // There is no Transaction object in this method, so the catch only logs and
                // produces the returned text.
                xmlRetorno = ErrorControl.LogError(ex);
            }
            return xmlRetorno;
        }

        /// <summary>
        /// Método que realiza a chamada da procedure WS_UCAPERSONNELSYNC
        /// </summary>
        public string PersonnelSync(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // The parameter layout is the same as in PersonnelGet. The difference is the
            // Transaction that wraps the call and decides commit or rollback.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 10001;
            string xmlRetorno = string.Empty;

            // This is built before the try. If creating the database or the transaction throws,
            // the exception reaches the caller unlogged.
            Transaction ts = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(ts, "WS_UCAPERSONNELSYNC");
                // Adiciona parametros

                System.Data.IDataParameter p_procVersion = oDados.DataBase.CreateParameter();
                ((OracleParameter)p_procVersion).OracleType = OracleType.UInt32;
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
                
                // The XML is read before Commit, so a failure reading it also takes the rollback
                // path.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();

                // Salva as alterações na base de dados
                ts.Commit();
            }
            catch (Exception ex)
            {
                // If Rollback itself throws, LogError is not reached and that exception leaves the
                // method.
                ts.Rollback();
                xmlRetorno = ErrorControl.LogError(ex);
            }
            finally
            {
                // This only clears the local. Nothing else is called on the transaction
                // afterwards.
                ts = null;
            }
            // This is the procedure's XML after a commit, or the logged error text after a
            // rollback.
            return xmlRetorno;
        }
    }
}
