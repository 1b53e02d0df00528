/*
 * Runs one pass of a bank-return-file service and tracks it in a RUNNINGSERVICES row. StartService
 * calls StartLog to insert that row and keep its id in LOG_ID, and every later status or progress
 * update is filtered by that id, so StartLog has to run first. ProssFile does the work. It checks
 * the monitor status, pulls return files over SFTP, then moves each file from the input folder
 * into the processing folder and registers it as a CNAB400 return file. It then archives each file
 * under Success and starts asynchronous processing, either as an external executable or on a
 * thread. StopLog closes the row on success, and ErrorLog marks it as failed.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Linq;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class.Services;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Provides service operations for ReturnFile.
    /// </summary>
    [Serializable]
    public sealed class ProcessReceiveFileBank : CYREVIA.Mercury.Library.Base.Object
    {

        /// <summary>
        /// Passed as the user to every AddLogMessage call and to ReturnFileBank.Add in ProssFile.
        /// </summary>
        private const string gUserName = "RECEIVEFILEBANK";
        /// <summary>
        /// Id of the RUNNINGSERVICES row; it keeps its default of zero until StartLog assigns it.
        /// </summary>
        private decimal LOG_ID;
        /// <summary>
        /// Committed or rolled back by VerifyStatusRunningServices, and only when it is non-null.
        /// </summary>
        private CYREVIA.Framework.DataBase.Transaction gTransaction;

        /// <summary>
        /// Backing field for lPath.
        /// </summary>
        private string ch;



        public ProcessReceiveFileBank()
        {
        }

        /// <summary>
        /// Faz verificação para realizar algum Rollback ou Commit
        /// </summary>
        private bool VerifyStatusRunningServices()
        {
            // Starts true; only a monitor status other than 4 turns it false.
            bool get = true;

            // Each comparison calls GetStatus again, so the status is re-read at every check in
            // this method.
            if (CYREVIA.Mercury.Library.Class.Services.RunningServices.GetStatus(LOG_ID) != 4m)
            {
                // Status 1 commits and status 2 rolls back; any other value besides 4 stops the
                // run without touching the transaction.
                if (CYREVIA.Mercury.Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 1m
                && gTransaction != null)
                    gTransaction.Commit();
                else if (CYREVIA.Mercury.Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 2m
                   && gTransaction != null)
                    gTransaction.Rollback();

                // Writes the stop message into RSR_PROCESS1, because LogProcess appends "1" to the
                // column name.
                LogProcess("1", "Processo parado manualmente");

                // RSR_STATUS becomes "P" for status 1 and "R" for status 2; other values leave it
                // as it was.
                if (CYREVIA.Mercury.Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 1m)
                    ErrorLog("P");
                else if (CYREVIA.Mercury.Library.Class.Services.RunningServices.GetStatus(LOG_ID) == 2m)
                    ErrorLog("R");
                
                // A false result makes ProssFile return false, so StartService skips StopLog and
                // the status written here is kept.
                get = false;
            }

            return get;
        }

        /// <summary>
        /// Insere o log do Procees
        /// </summary>
        private void StartLog()
        {

            InsertCommand vInsertCommand = new InsertCommand("RUNNINGSERVICES");
            // Takes the next id for column RSR_ID of RUNNINGSERVICES from SequenceControl.
            decimal vRSID = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");

            vInsertCommand.Fields.Add("RSR_ID", vRSID);
            vInsertCommand.Fields.Add("RSRT_ID", 12);
            vInsertCommand.Fields.Add("RSR_START", DateTime.Now);
            // Status starts as "O"; StopLog later sets "C", ErrorLog sets "E", and
            // VerifyStatusRunningServices sets "P" or "R".
            vInsertCommand.Fields.Add("RSR_STATUS", "O");
            vInsertCommand.Fields.Add("RSR_REGDATE", DateTime.Now);
            vInsertCommand.Fields.Add("RSR_REGUSER", "SRV_RITOUSER");

            vInsertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // LOG_ID is set only after the insert succeeds; if Execute throws, LOG_ID keeps its
            // old value and StartService's catch calls ErrorLog with it.
            LOG_ID = vRSID;
        }

        /// <summary>
        /// Atualiza o log do Process finalizando o mesmo
        /// Chama o método para confirmar o término do processo
        /// </summary>
        public void StopLog()
        {
            // Marks the run row finished ("C") with an end time; StartService calls it only when
            // ProssFile returns true.
            UpdateCommand vUpdateCommand = new UpdateCommand("RUNNINGSERVICES");
            vUpdateCommand.Fields.Add("RSR_STATUS", "C");
            vUpdateCommand.Fields.Add("RSR_END", DateTime.Now);
            // The condition names the RSR_ID placeholder, and the next line supplies LOG_ID for
            // it; the same pattern is used in every update method here.
            vUpdateCommand.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdateCommand.Conditions.Add("RSR_ID", this.LOG_ID);
            vUpdateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Atualiza o log do Process como Erro
        /// </summary>
        public void ErrorLog()
        {
            // Sets status "E" without an end time, so a failed run keeps RSR_END empty unless
            // something else writes it.
            UpdateCommand vUpdateCommand = new UpdateCommand("RUNNINGSERVICES");
            vUpdateCommand.Fields.Add("RSR_STATUS", "E");
            vUpdateCommand.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdateCommand.Conditions.Add("RSR_ID", this.LOG_ID);
            vUpdateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Atualiza o log do Process
        /// </summary>
        public void LogProcess(string pField, string pDescription)
        {
            // A 250-character description is cut to its first 199 characters; one of exactly 200
            // characters is kept whole.
            if (pDescription.Length > 200)
                pDescription = pDescription.Substring(0, 199);

            UpdateCommand vUpdateCommand = new UpdateCommand("RUNNINGSERVICES");
            // pField is appended to the column name; every call in this class passes "1", so each
            // message overwrites RSR_PROCESS1 and the column holds only the latest step.
            vUpdateCommand.Fields.Add("RSR_PROCESS" + pField, pDescription);
            vUpdateCommand.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdateCommand.Conditions.Add("RSR_ID", this.LOG_ID);
            vUpdateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Atualiza o log do Process como Erro
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {
            // Writes any status code as given; VerifyStatusRunningServices passes "P" or "R".
            UpdateCommand vUpdateCommand = new UpdateCommand("RUNNINGSERVICES");
            vUpdateCommand.Fields.Add("RSR_STATUS", pSTATUS);
            vUpdateCommand.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdateCommand.Conditions.Add("RSR_ID", this.LOG_ID);
            vUpdateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Retorna String formatada contendo a Sequencia + linha + data + descrição
        /// para log inicial do processo.
        /// </summary>
        private static string FormatLogMessage(
            string sequence, string pLine, string pData, string pMessage)
        {
            // Joins the four parts with '#'; for example ("3", " ", "d", "msg") gives "3# #d#msg".
            // That is the layout InsertLogDB splits: index 0 is the sequence, 2 the date and 3 the
            // text.
            var resp = sequence;
            resp += "#" + pLine;
            resp += "#" + pData;
            resp += "#" + pMessage;

            return resp;
        }

        /// <summary>
        /// Gera o Log de Procesamento em forma de arquivo texto
        /// </summary>
        /// <param name="pFileName">Nome do arquivo. Utilizado para nomear o arquivo de Log</param>
        /// <param name="pRunningServExec">ArrayList contento o log do processamento</param>
        private static void WriteLogFile(string pFileName, ArrayList pRunningServExec)
        {
            try
            {
                // Drops the last four characters, such as ".ret", so "a.ret" becomes "a" and then
                // "a_log.txt"; a name shorter than four characters throws and is caught below.
                var vFilesLog = pFileName.Substring(0, pFileName.Length - 4); 

                //Monta o nome do arquivo de Log
                var vFileLog = vFilesLog + "_log.txt";
                // PathLog is prefixed by plain concatenation, so it needs its own trailing
                // separator.
                var vPath = ConfigurationManager.AppSettings["PathLog"];

                // An existing log file with the same name is overwritten.
                var vLogFile = new StreamWriter(vPath + vFileLog);

                foreach (string msg in pRunningServExec)
                {
                    // Each '#' separator becomes a space in the text file.
                    vLogFile.WriteLine(msg.Replace("#", " "));
                }
                vLogFile.Close();
            }
            catch (Exception){}
        }

        /// <summary>
        /// Grava o detalhe do processamento do arquivo no Banco de dados
        /// </summary>
        /// <param name="PUP_ID">Codigo do Processo</param>
        /// <param name="pArrLog">Detalhe do log</param>
        /// <param name="pFileName">Nome do arquivo</param>
        private static void InsertLogDB(decimal PUP_ID, ArrayList pArrLog, string pFileName)
        {
            // Each entry is inserted on its own; the first one that fails to split into four
            // fields or to parse its date ends the loop, and rows already inserted remain.
            try
            {
                foreach (string strLog in pArrLog)
                {

                    var vField = strLog.Split('#');
                    var vInsertCommand = new InsertCommand("RUNNINGSERVICESEXEC");
                    // PUP_ID becomes RSR_ID, which links the detail rows to a RUNNINGSERVICES row.
                    var vRLID = PUP_ID;
                    vInsertCommand.Fields.Add("RSR_ID", vRLID);
                    vInsertCommand.Fields.Add("RSRE_SEQ", vField[0]);
                    vInsertCommand.Fields.Add("RSRE_DESC", vField[3]);
                    // The date text is parsed with the current culture.
                    vInsertCommand.Fields.Add("RSRE_REGDATE", DateTime.Parse(vField[2]));
                    vInsertCommand.Fields.Add("RSRE_REGUSER", "SRV_RITOUSER");
                    vInsertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                }
            }
            catch (Exception ex)
            {
                var vStrErro = ex.Message;
            }
        }

        /// <summary>
        /// Executa o FileTransfer
        /// </summary>
        /// <param name="pCmd">Comando a ser executado</param>
        /// <param name="pArgs">Argumentos</param>
        /// <param name="pShow">Indica se a janela será exibida</param>
        /// <param name="pWaitForExit">Indica se deve ficar esperando até o término do sub-processo</param>
        private static System.Diagnostics.Process StartProcess(string pCmd, string pArgs,
              bool pShow, bool pWaitForExit)
        {

            System.Diagnostics.ProcessStartInfo si = null;
            System.Diagnostics.Process vProcess = null;
            try
            {
                si = new System.Diagnostics.ProcessStartInfo(pCmd, pArgs);
                vProcess = new System.Diagnostics.Process();
                // A hidden window needs UseShellExecute false for CreateNoWindow to take effect.
                if (!pShow)
                {
                    si.CreateNoWindow = true;
                    si.UseShellExecute = false;
                }
                vProcess.StartInfo = si;
                vProcess.Start();
                // With pWaitForExit true, the caller is blocked until the child process ends.
                if (pWaitForExit)
                    vProcess.WaitForExit();
            }
            catch (Exception)
            {
            }
            // Exceptions are swallowed above, so callers get only the Process object, or null if
            // it could not be constructed.
            return vProcess;
        }

        /// <summary>
        /// Verifica se o arquivo está disponível para processamento
        /// </summary>
        /// <param name="file">Path completo do arquivo</param>
        private bool LockedFile(string file)
        {
            // Opening for write fails while another process holds the file or access is denied,
            // and that is reported as locked (true).
            try
            {
                FileStream f = File.OpenWrite(file);
                f.Close();
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Inicia o serviço de retorno bancario.
        /// </summary>
        public void StartService()
        {
            try
            {
                // StartLog must come first because it sets LOG_ID, which every later update uses.
                StartLog();
                // A false result means a stop was requested or an error was recorded, so the row
                // keeps "P", "R", "E" or "O" instead of "C".
                if (ProssFile())
                    StopLog();
            }
            catch (Exception ex)
            {
                // The row is marked "E" before the exception is passed on to the caller.
                ErrorLog();
                throw ex;
            }
        }

        /// <summary>
        /// Realiza a Busca do arquivo de retorno no SFTP do Luso
        /// </summary>
        public bool GetFilesFromSFTP()
        {
            bool vRet = false;
            string vMessage;
            string vSource = "ReceiveFileBank";

            // Host, credentials, local folder, remote folder and expected host key all come from
            // appSettings.
            var vHostlocal = ConfigurationManager.AppSettings["LusoSFTP"];
            var vUsername = ConfigurationManager.AppSettings["UsernameSFTP"];
            var vPassword = ConfigurationManager.AppSettings["PasswordSFTP"];
            var vPathProcess = ConfigurationManager.AppSettings["PathProcess"];
            var vRemoteFilePath = ConfigurationManager.AppSettings["RemoteFilePath"];
            var vHostKey = ConfigurationManager.AppSettings["HostKeySFTP"];
           
            //Salvar os arquivos na pasta do RetornoBancario
            

            using (var client = new SftpClient(vHostlocal, vUsername, vPassword))
            {
                try
                {
                    // Only the server whose host key is HostKeySFTP is trusted; any other makes Connect throw.
                    client.HostKeyReceived += (sender, e) => e.CanTrust = Convert.ToBase64String(e.HostKey) == vHostKey;
                    // Connect throws here if the host key check above rejects the server, and the
                    // catch below handles it.
                    client.Connect();
                    var files = client.ListDirectory(vRemoteFilePath);
                    var numberOfFiles = files.Count(f => f.IsRegularFile);
                    vMessage = "8 - Foram encontrados {numberOfFiles} arquivos de retorno do Banco Luso. Arquivos disponíveis em: {localFilePath}";
                    EventLog.WriteEntry(vSource, vMessage);
                    foreach (SftpFile file in files)
                    {
                        // The match is case-sensitive: "a.ret" is taken, "A.RET" is skipped,
                        // "a_ERRO.ret" is skipped (the check is for uppercase "ERRO"), and
                        // "a_erro.ret" is taken.
                        var containsRET = file.Name.Contains(".ret");
                        var isntErr = !file.Name.Contains("erro".ToUpper());
                        if(file.IsRegularFile && containsRET == true && isntErr)
                        {
                            var filePath = Path.Combine(vRemoteFilePath, file.Name);
                            // The downloaded file goes to PathProcess, not PathFiles, so the
                            // folder scan in ProssFile does not pick it up again.
                            var localPath = Path.Combine(vPathProcess, file.Name);
                            using (Stream fileStream = File.OpenWrite(localPath))
                            {
                                // The progress callback prints the bytes transferred so far to the
                                // console.
                                client.DownloadFile(filePath, fileStream, (x) =>
                                {
                                    Console.WriteLine(x);
                                });
                                vMessage = "Arquivo {file.Name} foi copiado para: {localFilePath}";
                                EventLog.WriteEntry(vSource, vMessage);
                            }
                            // Each file is registered right after download, using the overload
                            // without a user or XML path.
                            var returnFile = new ReturnFileBank(localPath, ReturnFileBank.FileLayout.CNAB400);
                            returnFile.Add();
                            vMessage = "8 - returnFile.Add()";
                            EventLog.WriteEntry(vSource, vMessage);
                            // The remote file is deleted only after the download and Add succeed;
                            // any exception before that leaves it on the server, ends the loop,
                            // and makes the method return false.
                            client.DeleteFile(filePath);
                            vMessage = "9 - client.DeleteFile({filePath});";
                            EventLog.WriteEntry(vSource, vMessage);
                        }
                    }
                    client.Disconnect();

                    // True only when every matching file was handled without an exception.
                    vRet = true;
                }
                catch (Exception)
                {
                    vMessage = "12 - Não foi possível baixar os arquivos do SFTP do Banco Luso. {ex}";
                    // The failure is only written to the event log, and the using block still
                    // disposes the client.
                    EventLog.WriteEntry(vSource, vMessage);
                }
            }

            
            return vRet;
        }

        /// <summary>
        /// Realiza o processamento dos arquivos localizados na pasta
        /// </summary>
        public bool ProssFile()
        {
            //usado para depuração de erro no serviço do windows
            string vSource = "ReceiveFileBank";
            // These event-log entries trace progress through the Windows service.
            string vMessage = "3 - Passou pelo ProssFile.Start()";
            EventLog.WriteEntry(vSource, vMessage);

            // Collects numbered step messages for this run; message is incremented after each one,
            // so the steps are numbered 1, 2, 3 and so on.
            var logList = new RunningServicesExec();

            logList.LogId = this.LOG_ID;
            var strProcess = string.Empty;
            var message = 1;
            var sendFilename = string.Empty;
            var reDirect = true;
            var redirectTo = string.Empty;
            try
            {
                var useCulture = CultureInfo.CreateSpecificCulture("pt-BR");
                
                var vPathFiles =ConfigurationManager.AppSettings["PathFiles"];

                var vPathProcess = ConfigurationManager.AppSettings["PathProcess"];

                var vPathXmlBank = ConfigurationManager.AppSettings["PathXMLBank"];

                // With no PathProcess set, files are processed in place in PathFiles.
                if (string.IsNullOrEmpty(vPathProcess))
                {
                    vPathProcess = vPathFiles;
                }

                // PathFiles is required: a missing or empty value makes Substring throw, and the
                // catch below marks the run "E". For example, "C:\in" becomes "C:\in\".
                if (vPathFiles.Substring(vPathFiles.Length - 1) != Path.DirectorySeparatorChar.ToString())
                {
                    vPathFiles = vPathFiles + Path.DirectorySeparatorChar.ToString();
                }
                if (!string.IsNullOrEmpty(vPathProcess) && vPathProcess.Substring(vPathProcess.Length - 1) != Path.DirectorySeparatorChar.ToString())
                {
                    vPathProcess = vPathProcess + Path.DirectorySeparatorChar.ToString();
                }
                if (!string.IsNullOrEmpty(vPathXmlBank) && vPathXmlBank.Substring(vPathXmlBank.Length - 1) != Path.DirectorySeparatorChar.ToString())
                {
                    vPathXmlBank = vPathXmlBank + Path.DirectorySeparatorChar.ToString();
                }

                //Solicita que o status do processo seja verificado para caso de alguma ação requisitada
                //pela aplicação de monitoramento (Rollback, Commit ou Stop)
                if (!VerifyStatusRunningServices())
                    return false;

                strProcess = "Iniciando Processamento de Retorno Bancario";
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);
                LogProcess("1", strProcess);
                message++;

                strProcess = "Valida Diretórios configurados";
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);
                LogProcess("1", strProcess);
                message++;

                // Missing folders are created so that GetFiles below does not fail on a fresh
                // install.
                if (!Directory.Exists(vPathFiles))
                {
                    Directory.CreateDirectory(vPathFiles);
                }

                if (!string.IsNullOrEmpty(vPathProcess) && !Directory.Exists(vPathProcess)) 
                {
                    Directory.CreateDirectory(vPathProcess);
                }

                strProcess = "Procura arquivos a serem processados"; 
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);
                LogProcess("1", strProcess);
                message++;

                // SFTP files are downloaded and registered first; when that succeeds,
                // ProcessReturnBankFile.StartService runs synchronously before the local folder is
                // scanned.
                var hasSftpReturnFile = GetFilesFromSFTP();
                if (hasSftpReturnFile)
                {
                    var returnFileBanRet = new ProcessReturnBankFile();
                    returnFileBanRet.StartService();
                }

                // vMessage still holds the "3 - ..." text set at the start, so that entry is
                // written again here.
                EventLog.WriteEntry(vSource, vMessage);
                // Only files directly in PathFiles are listed, not files in subfolders.
                var vFiles = Directory.GetFiles(vPathFiles);

                // The count includes files that the loop later skips as locked.
                strProcess = "Encontrado " + vFiles.Length + " arquivos a serem processados";
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                LogProcess("1", strProcess);
                message++;

                strProcess = "Inicia  processamento dos arquivos.";
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                LogProcess("1", strProcess);
                message++;

                foreach (string vFile in vFiles)
                {
                    // A locked file is skipped without a log entry and stays in place for a later
                    // run.
                    if (!LockedFile(vFile))
                    {
                        sendFilename = vFile;
                        // Moves the file by copying with overwrite and then deleting; for example,
                        // "C:\in\a.ret" with PathProcess "C:\proc\" becomes "C:\proc\a.ret".
                        if (!string.IsNullOrEmpty(vPathProcess) && vPathProcess != vPathFiles)
                        {
                            File.Copy(vFile, vPathProcess + vFile.Replace(vPathFiles, ""), true);
                            File.Delete(vFile);
                            sendFilename = vPathProcess + vFile.Replace(vPathFiles, "");
                        }

                        // The file is read as CNAB400 and registered under gUserName together with
                        // the XML bank path.
                        var returnFileBank = new ReturnFileBank(sendFilename, ReturnFileBank.FileLayout.CNAB400);
                        returnFileBank.Add(gUserName, vPathXmlBank);

                        try
                        {
                            // PathProcess already ends with the separator, so this path holds a doubled
                            // separator, which the file system accepts.
                            if (!Directory.Exists(vPathProcess + Path.DirectorySeparatorChar + "Success" + Path.DirectorySeparatorChar))
                                Directory.CreateDirectory(vPathProcess + Path.DirectorySeparatorChar + "Success" + Path.DirectorySeparatorChar);
                        }
                        catch (Exception ex)
                        {
                            strProcess = "Erro na criação do diretório. Erro: " + ex.Message;
                            logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                            LogProcess("1", strProcess);
                            message++;
                        }

                        // The archive name is the part after PathProcess, lowercased, with every
                        // "ret" replaced by "old"; for example, "A.RET" becomes "a.old" and
                        // "return.ret" becomes "oldurn.old".
                        File.Copy(sendFilename, vPathProcess + Path.DirectorySeparatorChar + "Success" + Path.DirectorySeparatorChar + sendFilename.Replace(vPathProcess, "").ToLower().Replace("ret", "old"), true);
                        File.Delete(sendFilename);

                        // chamar async
                        if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["PathReturnFileAsync"]))
                        {
                            // reDirect is set to true only once, before the loop, and is never set
                            // back, so once one file turns it false, every later file in this run
                            // takes the thread path.
                            reDirect = false;
                        }
                        else
                        {
                            redirectTo = ConfigurationManager.AppSettings["PathReturnFileAsync"].ToString();
                            // The configured executable must exist on disk, or the thread path is
                            // used instead.
                            if (!File.Exists(redirectTo))
                                reDirect = false;
                        }

                        if (reDirect)
                        {

                            //redirect to application
                            if (!ProcessReturnBankFile.HasProcessRunning())
                            {
                                try
                                {
                                    // Starts the executable hidden and does not wait for it, so
                                    // the loop goes on at once.
                                    StartProcess(redirectTo, "-1 true true", false, false);
                                }
                                catch (Exception ex)
                                {
                                    strProcess = "Erro na execução do serviço de ReturnFileAsyn. Erro: " + ex.Message;
                                    logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                                    LogProcess("1", strProcess);
                                    message++;
                                }
                            }
                            else
                            {
                                // When a process is already running, this file is left for it and
                                // only a message is logged.
                                strProcess = "Serviço ReturnFileAsyn em execução.";
                                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                                LogProcess("1", strProcess);
                                message++;
                            }
                        }
                        else
                        {
                            // chamar o service return file async
                            var returnFileBankAsync = new ProcessReturnBankFile(false, vPathXmlBank);
                            // A new thread is started for each file and is never joined, so this
                            // method can return before the processing ends; as a foreground
                            // thread, it keeps the process alive until it finishes.
                            var trTreadService = new Thread(returnFileBankAsync.StartService);
                            trTreadService.Start();
                        }
                    }
                }

                vSource = "ReceiveFileBank";
                vMessage = "ReceiveFileBank - Processo Finalizado com sucesso.";
                EventLog.WriteEntry(vSource, vMessage);
                strProcess = "Processo Finalizado com sucesso";
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                LogProcess("1", strProcess);
                message++;

                // Returning true lets StartService call StopLog and close the row with status "C".
                return true;
            }
            catch (Exception pEx)
            {
                // The message is logged both in the step list and in RSR_PROCESS1.
                strProcess = string.Format("Erro - no processamento do arquivo. {0}", pEx.Message);
                logList.AddLogMessage(message.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), strProcess, gUserName);                LogProcess("1", strProcess);
                message++;

                // The run row is marked "E" here, and the method returns false instead of
                // throwing, so StartService skips StopLog and the "E" status is kept.
                ErrorLog();
                return false;
            }
        }

        /// <summary>
        /// Reads and writes ch; nothing else in this class reads it.
        /// </summary>
        public string lPath
        {
            get { return ch; }
            set { ch = value; }
        }
    }
}
