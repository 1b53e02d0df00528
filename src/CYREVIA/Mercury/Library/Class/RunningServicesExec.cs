using System;
using System.Collections;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    #region class RunningServicesExec
    /// <summary>
    /// Collects log lines for one service run in memory and writes them either one by one through a
    /// stored procedure (when LogId is set) or all together through Insert.
    /// </summary>
    [Serializable]
    public sealed class RunningServicesExec : CYREVIA.Mercury.Library.Base.Object
    {
        #region Private Variables

        #region Consts
        private const string gGetSequenceByRSR_ID			= "SELECT MAX(RSRE_SEQ) FROM RUNNINGSERVICESEXEC WHERE 1 = 1";
        #endregion

        #region Variables
        /// <summary>
        /// Each entry is a string of four fields joined by '#': sequence, line, data and message.
        /// Insert reads field 2 as the date and field 3 as the description, so a '#' inside a
        /// message shifts the fields.
        /// </summary>
        ArrayList  gLogList         = new ArrayList();
        ArrayList  gImmediateLogList = new ArrayList();
        private string _ErrorMessage = string.Empty;
        private decimal _LogId       = 0;
        #endregion

        #endregion

        #region Public Constructors
        public RunningServicesExec() 
        { 
        }
        #endregion

        #region Public Methods
		/// <summary>
		/// Método responsável por adicionar na lista de erros de log.
		/// </summary>
		/// <param name="pSequence">número sequencial do log</param>
		/// <param name="pLine">número da linha</param>
		/// <param name="pData">dados da linha que ocasinou o erro</param>
		/// <param name="pMessage">descrição do erro</param>
		/// <param name="pRegUser">usuário de registro da inserção imediata</param>
		public void AddErrorMessage(string pSequence, string pLine, string pData, string pMessage, string pRegUser)
		{
            // ErrorMessage keeps only the latest message; the log list keeps every one.
            this.ErrorMessage   = pMessage;
		    this.AddLogMessage(pSequence, pLine, pData, pMessage, pRegUser);
		}
		
		/// <summary>
		/// Método responsável por adicionar na lista de erros de log.
		/// </summary>
		/// <param name="pSequence">número sequencial do log</param>
		/// <param name="pLine">número da linha</param>
		/// <param name="pData">dados da linha que ocasinou o erro</param>
		/// <param name="pMessage">descrição do erro</param>
		public void AddErrorMessage(string pSequence, string pLine, string pData, string pMessage)
		{
            this.ErrorMessage   = pMessage;
            this.AddLogMessage(pSequence, pLine, pData, pMessage);
		}
		
		/// <summary>
		/// Método responsável por adicionar na lista de log.
		/// </summary>
		/// <param name="sequence">número da sequencia</param>
		/// <param name="pLine">número da linha</param>
		/// <param name="pData">dados da linha que ocasinou o erro</param>
		/// <param name="pMessage">descrição do erro</param>
		/// <param name="pRegUser">usuário de registro da inserção imediata</param>
		public void AddLogMessage(string sequence, string pLine, string pData, string pMessage, string pRegUser)
		{
            // With LogId above zero the message is written to the database at once and also kept
            // in memory. Insert later skips such entries so they are not written twice.
            if (this.LogId > 0)
                this.InsertImmediately(this.LogId, pMessage, pRegUser);

		    // The overload without a user only adds to the list, so the message is always kept in
		    // memory whether or not it was written at once.
		    this.AddLogMessage(sequence, pLine, pData, pMessage);
		    if (this.LogId > 0)
		        gImmediateLogList.Add(gLogList[gLogList.Count - 1]);
		}
		
		/// <summary>
		/// Método responsável por adicionar na lista de log.
		/// </summary>
		/// <param name="sequence">número da sequencia</param>
		/// <param name="pLine">número da linha</param>
		/// <param name="pData">dados da linha que ocasinou o erro</param>
		/// <param name="pMessage">descrição do erro</param>
		public void AddLogMessage(string sequence, string pLine, string pData, string pMessage)
		{
			// In this overload the third field is pData, not a date. When Insert parses it and
			// fails, the row is stored with DateTime.MinValue.
			string msg      = sequence;
			msg				= msg + "#" + pLine;
			msg				= msg + "#" + pData;
			msg				= msg + "#" + pMessage;
			gLogList.Add(msg);
		}

        /// <summary>
        /// Método responsável por adicionar na lista de log.
        /// </summary>
        /// <param name="pMessage">descrição do erro</param>
        public void AddLogMessage(string pMessage)
        {
            // Sequence and line are fixed at "0". The third field holds the current time in pt-BR
            // format so Insert can parse it back with the same culture.
            string msg      = "0";
            msg				+= "#" + "0";
            msg				= msg + "#" + Convert.ToString(DateTime.Now, new CultureInfo("pt-BR"));
            msg				= msg + "#" + pMessage;
            gLogList.Add(msg);
        }

        /// <summary>
        /// Same as the overload above, but with a time supplied by the caller, for example the
        /// moment an event happened and not the moment it is logged.
        /// </summary>
        public void AddLogMessage(DateTime pData, string pMessage)
        {
            string msg = "0";
            msg += "#" + "0";
            // Insert parses this with pt-BR, so both sides must use the same culture or the date
            // becomes DateTime.MinValue.
            msg = msg + "#" + Convert.ToString(pData, new CultureInfo("pt-BR"));
            msg = msg + "#" + pMessage;
            gLogList.Add(msg);
        }

        /// <summary>
        /// Método responsável por inserir imediatamente o log e retornar o id do registor inserido
        /// </summary>
        /// <param name="pRSR_ID">ID da execução do serviço</param>
        /// <param name="pMessage">Mensagem a ser gravada no log</param>
        /// <param name="pRegUser">regitro do usuários</param>
        public void InsertImmediatelyError(decimal pRSR_ID, string pMessage, string pRegUser)
        {
            this.ErrorMessage   = pMessage;
            InsertImmediately(pRSR_ID, pMessage, pRegUser);
        }

        /// <summary>
        /// Método responsável por inserir imediatamente o log e retornar o id do registor inserido
        /// </summary>
        /// <param name="pRSR_ID">ID da execução do serviço</param>
        /// <param name="pMessage">Mensagem a ser gravada no log</param>
        /// <param name="pRegUser">regitro do usuários</param>
        public void InsertImmediately(decimal pRSR_ID, string pMessage, string pRegUser)
        {
            // oResult receives the procedure result or 1 on failure, but nothing returns it.
            // Errors in immediate logging are swallowed and never reach the caller.
            decimal oResult                         = 0;
            IDataParameter parameter                = null;
            System.Collections.Generic.List<System.Data.IDataParameter> lstParameters = new System.Collections.Generic.List<IDataParameter>();
            CYREVIA.Framework.DataBase.SqlQuery lSqlQuery = null;
            string sSqlString                       = string.Empty;

            try
            {
                CYREVIA.Framework.DataBase.DataBase oDataBase = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
                lSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(oDataBase, "INS_RUNNINGSERVICEEXEC");

                parameter = lSqlQuery.DataBase.CreateParameter();
                
                // Each parameter is cast to the concrete provider type. Any database type other
                // than Oracle is assumed to be SQL Server, and a different provider would fail the
                // cast.
                if (oDataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)parameter).SqlDbType = System.Data.SqlDbType.Int;

                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // The version is sent as the string "11001" even though the parameter is typed as
                // an integer; the provider does the conversion.
                parameter.Value = "11001";
                lstParameters.Add(parameter);

                parameter = lSqlQuery.DataBase.CreateParameter();
                
                if (oDataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)parameter).SqlDbType = System.Data.SqlDbType.Int;

                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;
                lstParameters.Add(parameter);
                
                parameter = lSqlQuery.DataBase.CreateParameter();

                if (oDataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parameter).Size = 200;
                } 
                else
                {
                    ((System.Data.SqlClient.SqlParameter)parameter).SqlDbType = System.Data.SqlDbType.VarChar;
                    ((System.Data.SqlClient.SqlParameter)parameter).Size = 200;
                }

                // The Oracle and SQL Server sizes must stay the same so output and input values
                // are cut the same way on either database.
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = string.Empty;
                lstParameters.Add(parameter);

                parameter = lSqlQuery.DataBase.CreateParameter();
                
                if (oDataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                    ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                else
                    ((System.Data.SqlClient.SqlParameter)parameter).SqlDbType = System.Data.SqlDbType.Int;

                parameter.ParameterName = "P_RSR_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRSR_ID;
                lstParameters.Add(parameter);

                parameter = lSqlQuery.DataBase.CreateParameter();

                // P_RSRE_DESC allows 250 characters, the same limit Insert applies to RSRE_DESC in
                // the batch path.
                if (oDataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parameter).Size = 250;
                }
                else
                {
                    ((System.Data.SqlClient.SqlParameter)parameter).SqlDbType = System.Data.SqlDbType.VarChar;
                    ((System.Data.SqlClient.SqlParameter)parameter).Size = 250;
                }
             
                parameter.ParameterName = "P_RSRE_DESC";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pMessage;
                lstParameters.Add(parameter);

                parameter = lSqlQuery.DataBase.CreateParameter();

                // P_REGUSER allows 20 characters; a longer user name may be cut off or rejected by
                // the provider.
                if (oDataBase.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                {
                    ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((System.Data.OracleClient.OracleParameter)parameter).Size = 20;
                }
                else
                {
                    ((System.Data.SqlClient.SqlParameter)parameter).SqlDbType = System.Data.SqlDbType.VarChar;
                    ((System.Data.SqlClient.SqlParameter)parameter).Size = 20;
                }

                parameter.ParameterName = "P_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRegUser;
                lstParameters.Add(parameter);

                // Parameters are added in this order, so P_RESULT stays at index 1. The read below
                // depends on that position.
                lSqlQuery.Parameters.AddRange(lstParameters);
                lSqlQuery.ExecuteNonQueryProc();

                oResult = Convert.ToDecimal(lSqlQuery.Parameters[1].Value);
            }
            catch (Exception)
            {
                // Any failure, including a connection or cast error, is reduced to 1 and dropped,
                // so a failed log write does not stop the service.
                oResult = 1;
            }
            finally
            {
                // lSqlQuery stays null if creating the database or the query throws, so it is only
                // disposed when it was built.
                if (lSqlQuery != null)
                    lSqlQuery.Dispose();
            }
        }
        
        /// <summary>
        /// Método responsável por salvar em banco o objeto atual.
        /// </summary>
        public void Insert(decimal pRSR_ID)
        {
            // Entries already written one by one by AddLogMessage are skipped below, so the batch
            // does not duplicate them.
            
            // RSRE_SEQ counts from 1 in list order within this call and ignores the sequence text
            // stored in each entry.
            int seq = 1;

            try
            {   
                string[] split;

                foreach (string log in gLogList)
                {
                    if (this.IsImmediateLog(log))
                        continue;

                    // A message without three '#' separators makes split[3] throw, and the
                    // exception leaves the loop. Rows inserted before the failure stay, since each
                    // row runs on its own database instance.
                    split   = log.Split('#');
                        
					DateTime rsreRegDate;
					CYREVIA.Framework.DataBase.InsertCommand cmNewRunningServicesExec = new CYREVIA.Framework.DataBase.InsertCommand("RUNNINGSERVICESEXEC");
					cmNewRunningServicesExec.Fields.Add("RSR_ID",	   pRSR_ID);
					cmNewRunningServicesExec.Fields.Add("RSRE_SEQ",    seq);
					
                    // A longer description is cut to 249 characters, not 250. For example, 300
                    // characters become 249.
                    if(split[3].Length <= 250)
                        cmNewRunningServicesExec.Fields.Add("RSRE_DESC",   split[3]);
					else
						cmNewRunningServicesExec.Fields.Add("RSRE_DESC",   split[3].Substring(0, 249));
					try
					{
						rsreRegDate = System.DateTime.Parse(split[2].ToString(), new CultureInfo("pt-BR"));
					}
					catch
					{
						// An unparseable date does not block the row; it is stored as
						// DateTime.MinValue.
						rsreRegDate = System.DateTime.MinValue;
					}
					cmNewRunningServicesExec.Fields.Add("RSRE_REGDATE", rsreRegDate);
					// The registering user is fixed for batch rows, unlike InsertImmediately which
					// takes the user as a parameter.
					cmNewRunningServicesExec.Fields.Add("RSRE_REGUSER", "SRV_RITOUSER");
					cmNewRunningServicesExec.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    
                    seq++;
                }
            }
            catch(Exception Error)
            {
                throw Error;
            }
        }

        private bool IsImmediateLog(object pLog)
        {
            foreach (object item in gImmediateLogList)
                if (object.ReferenceEquals(item, pLog))
                    return true;
            return false;
        }

        /// <summary>
        /// Metodo responsavel por retornar a ultima mensagem do log formatada
        /// </summary>
        /// <returns>Retorna a úmica mensagem do log formatada</returns>
        public string GetLastLogMessage()
        {
            string message                          = string.Empty;

            // With no entries the result is an empty string, not null.
            if (gLogList.Count > 0)
                message                             = gLogList[gLogList.Count-1].ToString();

            return message;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Obtem a lista de log.
        /// </summary>
        public System.Collections.ArrayList LogList
        {
            get
            {
                // Returns the live list, so changes made by callers affect what Insert writes.
                return gLogList;
            }
        }

        /// <summary>
        /// Obtem ou define a mensagem de erro, limitada a 1000 caracteres.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // Only reading is limited to 1000 characters; the full text is stored.
                if (_ErrorMessage.Length > 1000)
                    return _ErrorMessage.Substring(0, 1000);
                else
                    return _ErrorMessage;
            }
            set
            {
                _ErrorMessage = value;
            }
        }

        /// <summary>
        /// Obtem ou define o ID da execução para inserção imediata do log.
        /// </summary>
        public decimal LogId
        {
            get
            {
                return _LogId;
            }
            set
            {
                _LogId = value;
            }
        }
        #endregion
	}

    #endregion
}
