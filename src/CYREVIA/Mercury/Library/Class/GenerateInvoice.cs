using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Collections;
using System.Configuration;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class.Services;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Utility;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.TranGate.NFE.InvoiceEmission;
using OracleDBConfig = CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe para processamento do envio de Notas Fiscais para a Prefeitura.
    /// </summary>
    public class GenerateInvoice : BaseService
    {
        #region Constantes
        
        // Identificador para o Gerador de Fatura
        public static string gUser = "SRV_RITOUSER";

        /// <summary>
        /// Query para busca nas faturas cujo status atual é "Aguardando Emissão" para todas séries.
        /// </summary>
        private const string QUERYRETURNINVOICENOTISSUED = "SELECT INV_ID,\r\n                                                                    OD_ID,\r\n                                                                    INV_ROMRECEIPTNBR,\r\n                                                                    INV_INVOICESTATUS,\r\n                                                                    INV_STATUS,\r\n                                                                    INV_EXTERNALHANDLEID,\r\n                                                                    INV_EXTERNALRECEIPTNBR,\r\n                                                                    INV_EXTERNALBATCHNBR,\r\n                                                                    INV_EMISSIONDATE,\r\n                                                                    INV_TXDATA\r\n                                                               FROM INVOICE\r\n                                                              WHERE INV_INVOICESTATUS = 0";

        /// <summary>
        /// Query para busca nas faturas cujo status atual é "Aguardando Emissão" por série, mudar WHERE INV_SERIES = >>INV_SERIES.
        /// </summary>
        private const string QUERYRETURNINVOICESNOTISSUED = "SELECT INV_ID,\r\n                                                                    OD_ID,\r\n                                                                    INV_ROMRECEIPTNBR,\r\n                                                                    INV_INVOICESTATUS,\r\n                                                                    INV_STATUS,\r\n                                                                    INV_EXTERNALHANDLEID,\r\n                                                                    INV_EXTERNALRECEIPTNBR,\r\n                                                                    INV_EXTERNALBATCHNBR,\r\n                                                                    INV_EMISSIONDATE,\r\n                                                                    INV_TXDATA\r\n                                                               FROM INVOICE\r\n                                                              WHERE INV_INVOICESTATUS = >>INV_INVOICESTATUS";

        #endregion

        #region Atributos

        private Transaction gTransaction;
        private decimal LOG_ID = 0;
        private bool gLog = true;
        private string gPathLayout = string.Empty;

        #endregion

        #region Construtores

        /// <summary>
        /// Inicializa os atributos do objeto.
        /// </summary>
        public GenerateInvoice()
        {
            gLog = true;
            gPathLayout = string.Empty;
        }

        public GenerateInvoice(bool pLog, string pPathLayout)
        {
            gLog = pLog;
            gPathLayout = pPathLayout;
        }

        #endregion

        #region Processamento

        #region VerifyStatusRunningServices

        /// <summary>
        /// Verifica se o processo foi finalizado manualmente.
        /// </summary>
        /// <returns>Confirma ou não para começar a execução do serviço.</returns>
        private bool VerifyStatusRunningServices()
        {
            bool lReturn;

            lReturn = true;
            // Status 4 means keep running. Any other value stops the run; 1 commits and writes
            // "P", 2 rolls back and writes "R", and other values only record the stop message.
            if (RunningServices.GetStatus(LOG_ID) != 4)
            {
                // Parando processo de maneira segura, fazendo o COMMIT ou ROLLBACK da transação.
                if (RunningServices.GetStatus(LOG_ID) == 1)
                {
                    if (gTransaction != null)
                        gTransaction.Commit();
                }
                else if (RunningServices.GetStatus(LOG_ID) == 2)
                {
                    if (gTransaction != null)
                        gTransaction.Rollback();
                }

                // This is written to RSR_PROCESS1 before the status is changed, so the message is
                // present even when the status is neither 1 nor 2.
                LogProcess("1", "Processo parado manualmente");

                if (RunningServices.GetStatus(LOG_ID) == 1)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == 2)
                    ErrorLog("R");

                lReturn = false;
            }

            return lReturn;
        }

        #endregion

        #region StartService

        /// <summary>
        /// Inicio do processamento.
        /// </summary>
        public void StartService()
        {
            try
            {
                // StartLog must run first, because it sets LOG_ID, which every later log update
                // uses as its key.
                StartLog();
                ProcessGenerateInvoice();
                StopLog();
            }
            catch (Exception pException)
            {
                ErrorLog();
                // Rethrowing with "throw pException" resets the stack trace to this line.
                throw pException;
            }
        }

        #endregion

        #region ProcessGenerateInvoice

        /// <summary>
        /// Metodo que efetua o envio de NF para a prefeitura.
        /// </summary>
        public void ProcessGenerateInvoice()
        {
            SelectCommand lSelectCommand;           // Objeto que irá conter o banco de dados selecionado.
            DataTable lDataTable = null;            // Resultado da consulta pelas faturas.
            InvoiceEmission lInvoiceEmission;
            Invoice lInvoice;
            Transaction lTransaction;               // Transação para o processamento.
            XmlDocument xmlDocument = new XmlDocument();         // Arquivo .XML para ser lido.
            string lTxData = string.Empty;          // Conteúdo da fatura para envio.
            string lRejectCode = InvoiceTd.RejectCode.PreException.ToString();         // Código de rejeição para erro de aplicação.
            string lProtocolNbr = string.Empty;     // Número do Protocolo (retorno da prefeitura)
            string lExternalBatchNbr = string.Empty;// Lote da nota retornado pela prefeitura.
            string lExternalReceiptNbr = string.Empty;// Número do RPS da nota retornado pela prefeitura.
            string lXMLResponse = string.Empty;     // XML de resposta.
            string lDataEmissao = string.Empty;     // Data retornado pela prefeitura.
            string lHandle = string.Empty;
            DateTime lDtEmissao = new DateTime();   // Data emissão da nota.
            bool lStatus = false;                   // Variável do Status retornado pela Prefeitura.

            try
            {
                // This transaction is only used for the select; it is never committed or rolled
                // back here and is separate from gTransaction.
                lTransaction = new Transaction(OracleDBConfig.Instance.CreateDatabase());
                // The per-status query is used, with the Waiting status bound to
                // >>INV_INVOICESTATUS, so the fixed "= 0" query is not used here.
                lSelectCommand = new SelectCommand(QUERYRETURNINVOICESNOTISSUED);
                lSelectCommand.Fields.Add("INV_INVOICESTATUS", InvoiceTd.InvoiceStatusCode.Waiting);
                lDataTable = lSelectCommand.ReturnData(lTransaction);

                if (lDataTable.Rows.Count > 0)
                {
                        lInvoiceEmission = new InvoiceEmission();
                        lInvoice = new Invoice(); //Objeto Invoice

                        for (int i = 0; i < lDataTable.Rows.Count; i++)
                        {
                            lTxData = lDataTable.Rows[i]["INV_TXDATA"].ToString();
                            // ToString on a DataRow value never returns null, so a DBNull
                            // INV_TXDATA arrives here as an empty string and is still sent.
                            if (lTxData != null)
                            {
                                // SendInvoice sets every out value for each row ("0" and empty
                                // values when it has nothing else to report).
                                lStatus = lInvoiceEmission.SendInvoice(lTxData, Convert.ToDecimal(lDataTable.Rows[i]["INV_ID"]), out lRejectCode, out lProtocolNbr, out lExternalBatchNbr, out lExternalReceiptNbr, out lHandle);

                                // The XML is requested even when SendInvoice returned false, using
                                // whatever protocol number is currently held.
                                lXMLResponse = lInvoiceEmission.GetInvoiceXML(lProtocolNbr, Convert.ToDecimal(lDataTable.Rows[i]["INV_ID"]));

                                if (!String.IsNullOrEmpty(lXMLResponse))//Check for DataEmissao
                                {
                                    // The ns3 and ns4 prefixes are stripped so the unqualified
                                    // path "CompNfse/Nfse/InfNfse" below can match; the same
                                    // document object is reused for every row, and LoadXml
                                    // replaces its content each time.
                                    xmlDocument.LoadXml(lXMLResponse.Replace("ns3:", string.Empty).Replace("ns4:", string.Empty).Replace(@"\delimiter", ","));
                                    // If the response has no CompNfse/Nfse/InfNfse path, lnode is
                                    // null and the issue date falls back as below.
                                    XmlNode lnode = xmlDocument.SelectSingleNode("CompNfse/Nfse/InfNfse");
                                    // DataEmissao is parsed with DateTime.Parse under the current
                                    // culture; when the element is absent the issue date falls
                                    // back to the local time of this run, not the city's date.
                                    lDtEmissao = (lnode != null && lnode["DataEmissao"] != null) ? DateTime.Parse(lnode["DataEmissao"].InnerText) : DateTime.Now;
                                    // The stored XML is the prefix-stripped form, not the raw
                                    // response received from the city.
                                    lXMLResponse = xmlDocument.InnerXml; // save XML in our database
                                }
                                
                                // When the response is empty, lDtEmissao still holds the previous
                                // row's date, or DateTime.MinValue for the first row.
                                lInvoice.UpdateInvoice(lDataTable.Rows[i], lProtocolNbr, lExternalBatchNbr, lExternalReceiptNbr, lDtEmissao, lRejectCode, lXMLResponse, lHandle);
                            }
                        }
                }
            }
            catch (Exception pException)
            {
                // Rethrowing with only the message drops the original exception type and stack
                // trace; StartService then marks the log row as "E".
                throw new Exception(pException.Message);
            }
        }
        #endregion

        #endregion

        #region Métodos

        #region StartLog

        /// <summary>
        /// Metodo que registra o inicio do processo na tabela LOG
        /// </summary>
        /// <returns></returns>
        private void StartLog()
        {
            InsertCommand lCmd = new InsertCommand("RUNNINGSERVICES");
            decimal ldPUP_ID;

            // The new RUNNINGSERVICES key is taken from the sequence before the insert, and it is
            // kept in LOG_ID only after the insert succeeds.
            ldPUP_ID = SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");

            lCmd.Fields.Add("RSR_ID", ldPUP_ID);
            // 15 is the RSRT_ID this service writes; its meaning is defined by the RUNNINGSERVICES
            // type data.
            lCmd.Fields.Add("RSRT_ID", (decimal)RunningServicesTypes.RunningServicesType.InvoiceEmission);
            lCmd.Fields.Add("RSR_START", DateTime.Now);
            // The row starts as "O" and later becomes "C" on completion, "E" on error, or "P"/"R"
            // on a manual stop.
            lCmd.Fields.Add("RSR_STATUS", "O");
            lCmd.Fields.Add("RSR_REGDATE", DateTime.Now);
            lCmd.Fields.Add("RSR_REGUSER", gUser);
            lCmd.Execute(OracleDBConfig.Instance.CreateDatabase());
            LOG_ID = ldPUP_ID;
        }

        #endregion

        #region StopLog

        /// <summary>
        /// Metodo que registra o fim do processo na tabela LOG
        /// </summary>
        /// <returns></returns>
        public void StopLog()
        {
            UpdateCommand lCmd = new UpdateCommand("RUNNINGSERVICES");

            lCmd.Fields.Add("RSR_STATUS", "C");
            lCmd.Fields.Add("RSR_END", DateTime.Now);
            lCmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            lCmd.Conditions.Add("RSR_ID", LOG_ID);
            lCmd.Execute(OracleDBConfig.Instance.CreateDatabase());

        }

        #endregion

        #region ErrorLog

        public void ErrorLog()
        {
            UpdateCommand lCmd = new UpdateCommand("RUNNINGSERVICES");

            lCmd.Fields.Add("RSR_STATUS", "E");
            lCmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            lCmd.Conditions.Add("RSR_ID", LOG_ID);
            lCmd.Execute(OracleDBConfig.Instance.CreateDatabase());

        }

        #endregion

        #region LogProcess

        public void LogProcess(string pField, string pDescription)
        {
            // For inputs over 200 characters this keeps 199, for example a 250-character text
            // becomes 199 characters; exactly 200 is left unchanged.
            if (pDescription.Length > 200)
                pDescription = pDescription.Substring(0, 199);

            UpdateCommand lCmd = new UpdateCommand("RUNNINGSERVICES");

            // pField is appended to the column name, so "1" writes RSR_PROCESS1; the caller must
            // pass a suffix that names an existing column.
            lCmd.Fields.Add("RSR_PROCESS" + pField, pDescription);
            lCmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            lCmd.Conditions.Add("RSR_ID", LOG_ID);
            lCmd.Execute(OracleDBConfig.Instance.CreateDatabase());
        }

        #endregion

        #region ErrorLog

        public void ErrorLog(string pSTATUS)
        {
            UpdateCommand lCmd = new UpdateCommand("RUNNINGSERVICES");

            lCmd.Fields.Add("RSR_STATUS", pSTATUS);
            lCmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            lCmd.Conditions.Add("RSR_ID", LOG_ID);
            lCmd.Execute(OracleDBConfig.Instance.CreateDatabase());
        }
        #endregion

        #region FormatLogMessage

        /// <summary>
        /// Metodo que efetua a formatação das mensagens de retorno do processo.
        /// </summary>
        /// <param name="sequence">Read ou Write.</param>
        /// <param name="pLine">Linha do arquivo</param>
        /// <param name="pData">Data de Controle.</param>
        /// <param name="pMessage">Mensagem Descritiva.</param>
        /// <returns>"#" + Mensagem Descritiva</returns>
        private static string FormatLogMessage(string sequence, string pLine, string pData, string pMessage)
        {
            // For example ("R", "10", "01/02/2020", "ok") gives "R#10#01/02/2020#ok", which
            // InsertLogDB splits back into positions 0 to 3.
            string format = sequence;

            format += "#" + pLine;
            format += "#" + pData;
            format += "#" + pMessage;
            return format;
        }

        #endregion

        #region WriteLogFile

        /// <summary>
        /// Metodo que efetua a gravação do Log do serviço.
        /// </summary>
        /// <param name="pFileName">Nome do arquivo que será gerado.</param>
        private static void WriteLogFile(string pFileName, ArrayList pRunningServExec)
        {
            try
            {
                string NameFileLog;
                string NameFileLogNovo;
                string PathFileLog;

                // This assumes a four-character extension such as ".txt"; a name shorter than four
                // characters throws, and that error is swallowed below.
                NameFileLog = pFileName.Substring(0, pFileName.Length - 4);//Remove de .txt
                NameFileLogNovo = NameFileLog + "_log.txt";
                PathFileLog = System.Configuration.ConfigurationManager.AppSettings["UploadPathRetornoBanco"];

                // The path is concatenated directly, so the configured folder needs a trailing
                // separator. The writer is not disposed if WriteLine throws.
                StreamWriter WriteFileLog = new StreamWriter(PathFileLog + NameFileLogNovo);

                foreach (string log in pRunningServExec)
                {
                    WriteFileLog.WriteLine(log.Replace("#", " "));
                }
                WriteFileLog.Close();
            }
            catch (Exception)//Não faz nada caso de Erro ao gerar o Log.
            {
            }
        }

        #endregion

        #region InsertLogDB

        /// <summary>
        /// Metodo que efetua a gravação do Log na Base de dados.
        /// </summary>
        /// <param name="pFileName">Nome do Arquivo Processado.</param>
        private static void InsertLogDB(decimal PUP_ID, ArrayList pArrLog, string pFileName)
        {
            string[] lArrData;
            InsertCommand lCmdIns;
            decimal ldPUP_ID = PUP_ID;
            string lMessage;

            try
            {
                foreach (string log in pArrLog)
                {
                    // Each entry must have at least four '#' parts in the FormatLogMessage layout;
                    // otherwise the indexing throws and the remaining entries are skipped.
                    lArrData = log.Split('#');

                    lCmdIns = new InsertCommand("RUNNINGSERVICESEXEC");
                    ldPUP_ID = PUP_ID;

                    lCmdIns.Fields.Add("RSR_ID", ldPUP_ID);
                    lCmdIns.Fields.Add("RSRE_SEQ", lArrData[0]);
                    lCmdIns.Fields.Add("RSRE_DESC", lArrData[3]);
                    // O Campo Data abaixo refere-se a data da leitura, 

                    lCmdIns.Fields.Add("RSRE_REGDATE", DateTime.Parse(lArrData[2].ToString()));
                    lCmdIns.Fields.Add("RSRE_REGUSER", gUser);
                    lCmdIns.Execute(OracleDBConfig.Instance.CreateDatabase());
                }

            }
            catch (Exception ex)
            {
                // Any failure stops the loop without rethrowing, so entries already inserted stay
                // and the rest are lost.
                lMessage = ex.Message;
            }
        }

        #endregion

        #endregion
    }
}
