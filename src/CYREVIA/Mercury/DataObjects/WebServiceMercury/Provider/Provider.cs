/*
 * Calls four Oracle stored procedures, WS_PROVIDER_ADD, WS_PROVIDER_UPDATE, WS_PROVIDER_UPDATEID
 * and WS_PROVIDERSSYNC. Each takes an XML document through the P_ARQXML CLOB and answers with XML
 * through P_ARQXMLRETORNO. Each method opens its own Transaction from the connection info and
 * builds the same five parameters in the same order. It then executes the procedure and reads the
 * output XML by position. Insert, Update and UpdateProviderId commit whenever execution and the
 * read succeed. ProviderSync commits only when the P_RESULT output is zero and rolls back
 * otherwise. On an exception inside the try, each method rolls back and returns the text from
 * ErrorControl.LogError instead of the XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebServiceMercury.Provider
{
    /// <summary>
    /// The class has no fields. Every method keeps its parameters, transaction and result in
    /// locals, so the methods share no state.
    /// </summary>
    public class Provider
    {
        /// <summary>
        /// Método que realiza a chamada da procedure WS_PROVIDER_ADD
        /// </summary>
        public string Insert(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // Insert passes the input XML unchanged to WS_PROVIDER_ADD. It returns that
            // procedure's output XML, or the logged error text if anything inside the try throws.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 10001;
            string xmlRetorno = string.Empty;

            // This is created before the try. A failure building the database or the Transaction
            // is thrown to the caller without logging. Once inside the try, every exception leads
            // to Rollback.
            Transaction ts = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(ts, "WS_PROVIDER_ADD");
                // Adiciona parametros

                System.Data.IDataParameter p_procVersion = oDados.DataBase.CreateParameter();
                ((OracleParameter)p_procVersion).OracleType = OracleType.UInt32;
                // Positions matter. After execution the output XML is fetched as Parameters[4], so
                // the five must stay in this order: version, P_RESULT, P_RESULT_MSG, P_ARQXML,
                // P_ARQXMLRETORNO.
                p_procVersion.ParameterName = "P_PROC_VERSION";
                p_procVersion.Direction = ParameterDirection.Input;
                p_procVersion.Value = procVersion;
                parametros.Add(p_procVersion);

                IDataParameter _result = oDados.DataBase.CreateParameter();
                ((OracleParameter)_result).OracleType = OracleType.UInt32;
                _result.ParameterName = "P_RESULT";
                _result.Direction = ParameterDirection.Output;
                // P_RESULT is an output. The 0 placed in Value is only the local's starting value,
                // and Insert does not read the value the procedure returns.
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
                
                // Output values are read from the same parameter collection after
                // ExecuteNonQueryProc. Index 4 is P_ARQXMLRETORNO, the last parameter added.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();

                // Salva as alterações na base de dados
                ts.Commit();
            }
            catch (Exception ex)
            {
                // This undoes what the procedure wrote in this transaction. Any XML read above is
                // replaced by the LogError result.
                ts.Rollback();
                xmlRetorno = ErrorControl.LogError(ex);
            }
            finally
            {
                ts = null;
            }
            return xmlRetorno;
        }
        
        /// <summary>
        /// Método que realiza a chamada da procedure WS_PROVIDER_UPDATE
        /// </summary>
        public string Update(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // Update follows the same steps as Insert but targets WS_PROVIDER_UPDATE. Whatever
            // P_RESULT holds after execution, a run without exceptions is committed.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 10001;
            string xmlRetorno = string.Empty;

            // As in Insert, this is outside the try, so connection setup failures propagate
            // instead of being logged.
            Transaction ts = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(ts, "WS_PROVIDER_UPDATE");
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
                // The caller's XML is bound as a CLOB input with no changes.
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
                
                // If Value is not an OracleLob, the cast throws InvalidCastException and the catch
                // rolls back the procedure's work.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();

                // Salva as alterações na base de dados
                ts.Commit();
            }
            catch (Exception ex)
            {
                ts.Rollback();
                xmlRetorno = ErrorControl.LogError(ex);
            }
            finally
            {
                // This only clears the local. Nothing else is called on the transaction after
                // commit or rollback.
                ts = null;
            }
            return xmlRetorno;
        }
        
        /// <summary>
        /// Método que realiza a chamada da procedure WS_PROVIDER_UPDATEID
        /// </summary>
        public string UpdateProviderId(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // UpdateProviderId targets WS_PROVIDER_UPDATEID with the same parameter set and the
            // same commit rule as Update. It commits on any run that finishes without an
            // exception.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 10001;
            string xmlRetorno = string.Empty;

            // This transaction is separate from the ones in the other methods. Each call commits
            // or rolls back only its own work.
            Transaction ts = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(ts, "WS_PROVIDER_UPDATEID");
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
                
                // The whole CLOB content is taken as a string. Reading it before Commit keeps a
                // read failure inside the rollback path.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();

                // Salva as alterações na base de dados
                ts.Commit();
            }
            catch (Exception ex)
            {
                ts.Rollback();
                // LogError receives the exception, and its return value becomes the method's
                // result. Callers get a string rather than an exception for any failure inside the
                // try.
                xmlRetorno = ErrorControl.LogError(ex);
            }
            finally
            {
                ts = null;
            }
            return xmlRetorno;
        }
        
        /// <summary>
        /// Método que realiza a chamada da procedure WS_PROVIDERSSYNC
        /// </summary>
        public string ProviderSync(string pXMLInput, ConnectionInfo pConnInfo)
        {
            // ProviderSync differs from the other three methods only in the commit decision, which
            // depends on the procedure's P_RESULT output.
            List<IDataParameter> parametros = new List<IDataParameter>();
            int P_RESULT = 0;
            string P_RESULT_MSG = string.Empty;
            // Versão do método de acordo com o XSD
            int procVersion = 10001;
            string xmlRetorno = string.Empty;

            // This is built before the try, so failures here are thrown to the caller, unlike
            // those during execution.
            Transaction ts = new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                // Cria objeto de acesso á dados
                SqlQuery oDados = new SqlQuery(ts, "WS_PROVIDERSSYNC");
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
                
                // The XML is captured before the commit decision, so it is returned whether the
                // run is committed or rolled back.
                OracleLob lob = (OracleLob)oDados.Parameters[4].Value;
                xmlRetorno = lob.Value.ToString();

                // Parameters[1] is P_RESULT. A value of 0 commits; a value of 5 rolls back but
                // still returns the procedure's XML. Convert.ToUInt16 throws for values outside 0
                // to 65535 or for DBNull. That exception takes the catch path, which rolls back
                // again and returns the LogError text instead.
                if (Convert.ToUInt16(oDados.Parameters[1].Value) == 0)
                {
                    ts.Commit();
                }
                else
                {
                    // This rolls back without logging. The caller sees the procedure's own XML,
                    // not an error string, and must read P_RESULT's meaning from that XML.
                    ts.Rollback();
                }
            }
            catch (Exception ex)
            {
                ts.Rollback();
                // This point is reached only by an exception, including one from the P_RESULT
                // conversion above.
                xmlRetorno = ErrorControl.LogError(ex);
            }
            finally
            {
                // This only clears the local. It has no effect on which path ran or on the
                // returned string.
                ts = null;
            }
            // The returned string is the procedure's XML after a commit or a zero-less rollback,
            // or the logged error text after an exception.
            return xmlRetorno;
        }
    }
}
