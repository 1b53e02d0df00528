/*
 * Runs one pass of a service job that checks recent QR-code media usage against the NetSales
 * database and records the answer on each usage row. StartService does nothing while another
 * type-21 run is open in RUNNINGSERVICES. Otherwise StartLog opens a row and stores its id in
 * LOG_ID, which every later status and progress update keys on, so StartLog must run first.
 * ProcessQRCodesReg pages through unconfirmed USAGEDATAQRCODEMEDIA rows, asks
 * ProcessQRCodeNetSales whether each has a matching QRCODEMEDIAUSAGE record, and writes 1 or 0 to
 * the row's confirmation flag. Between steps, VerifyStatusRunningServices polls the run's status
 * so an operator can halt it, and gStopRequested carries that decision back to StartService.
 */
using System;
using System.Collections;
using System.Linq;
using System.Configuration;
using System.Web;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Globalization;


using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;


using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class.Services;
using CYREVIA.Mercury.Library.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
    public class ProcessQRCodes : BaseService
    {
        /// <summary>
        /// Written as the user on every progress line added to RunningServicesExec.
        /// </summary>
        private const string gRegUser = "QRCODE_PROCESS";

        /// <summary>
        /// Fetches one page of usage rows dated on or after LASTDAYS whose confirmation flag is
        /// null or 0, joined up to the usage file to get the vehicle and LD_ID. The inner query
        /// numbers the rows and caps them at MAXCOUNT, and the outer query drops the first SKIP.
        /// For example, SKIP=1000 and MAXCOUNT=2000 return rows numbered 1001 to 2000.
        /// </summary>
        const string QUERYUSAGEDATAQRCODEMEDIA = @"SELECT UDQRM_ID,
                                                                  QRM_ID,
                                                                  UDQRM_DATETIME,
                                                                  LD_ID,
                                                                  VEH_ID,
                                                                  R__
                                                                  FROM(SELECT  UDQRM_ID,
                                                                               UDQRM.QRM_ID,
                                                                               UDQRM.UDQRM_DATETIME,
                                                                               UDTM.LD_ID,
                                                                               UDF.VEH_ID,
                                                                               ROWNUM R__
                                                                               FROM USAGEDATAQRCODEMEDIA UDQRM 
                                                                         INNER JOIN USAGEDATATRIPMT UDTM
                                                                            ON UDQRM.UDTM_ID = UDTM.UDTM_ID 
                                                                         INNER JOIN USAGEDATASERVICE UDS
                                                                            ON UDTM.UDS_ID = UDS.UDS_ID
                                                                         INNER JOIN USAGEDATAFILE UDF
                                                                            ON UDS.UDF_ID = UDF.UDF_ID
                                                                         WHERE (UDQRM.UDQRM_NETSALESCONFIRMATION IS NULL OR UDQRM.UDQRM_NETSALESCONFIRMATION  = 0)
                                                                           AND UDQRM_DATETIME >= >>LASTDAYS 
                                                                           AND ROWNUM <= >>MAXCOUNT ORDER BY QRM_ID)
                                                                  WHERE R__ > >>SKIP";

        /// <summary>
        /// Exact match on media id, vehicle, LD_ID and use time; any returned row counts as
        /// confirmation.
        /// </summary>
        private const string QUERYNETSALESTABLEQRCODEMEDIAUSAGE = @"SELECT * 
                                                                           FROM QRCODEMEDIAUSAGE
                                                                     WHERE QRM_ID = >>QRM_ID
                                                                       AND QRMU_VEHID   = >>QRMU_VEHID
                                                                       AND QRMU_LDID    = >>QRMU_LDID
                                                                       AND QRMU_DATEUSE = >>QRMU_DATEUSE";


        #region Enterprise Library Queries

        //Query para monitoramento de processo
        private const string QUERYRUNNINGSERVICES = @"SELECT * FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 2";
        private const string QUERYHASRETURNFILEPENDING = @"SELECT COUNT(1) FROM RETURNFILESMT WHERE RFM_STATUSFILE = 'W'";
        /// <summary>
        /// Counts open runs (status 'O', no end time) of type 21, the type StartLog writes, so it
        /// detects a run of this same job.
        /// </summary>
        private const string QUERYHASPROCESSRUNNING = @"SELECT COUNT(1) FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 21";
        #endregion
        
        /// <summary>
        /// Committed or rolled back only by VerifyStatusRunningServices on a manual stop, and
        /// null-checked there.
        /// </summary>
        Transaction gTransaction;
        /// <summary>
        /// Key of this run's RUNNINGSERVICES row. It is zero until StartLog sets it, and every
        /// update method targets it.
        /// </summary>
        decimal LOG_ID;
        /// <summary>
        /// Set when the run must halt; read by the row loop and by StartService to decide whether
        /// to skip StopLog.
        /// </summary>
        bool gStopRequested = false;
        bool gLog = true;
        string gPathLayout = string.Empty;

        /***************************************************
        * Functions Relacionadas ao Serviço do Windows
        ***************************************************/

        private bool VerifyStatusRunningServices()
        {
            bool result = true;

            // Any status other than PARADO halts the run. PARARCOMMIT commits and marks the row
            // "P", PARARROLLBACK rolls back and marks it "R", and any other value only logs before
            // returning false. A return of true means keep going.
            if (RunningServices.GetStatus(LOG_ID) != (Decimal)CYREVIA.Mercury.Library.Class.Services.RunningServicesTranslation.RunningServicesStatus.PARADO)
            {
                if (RunningServices.GetStatus(LOG_ID) == (Decimal)CYREVIA.Mercury.Library.Class.Services.RunningServicesTranslation.RunningServicesStatus.PARARCOMMIT)
                {
                    if (gTransaction != null)
                        gTransaction.Commit();
                }
                else if (RunningServices.GetStatus(LOG_ID) == (Decimal)CYREVIA.Mercury.Library.Class.Services.RunningServicesTranslation.RunningServicesStatus.PARARROLLBACK)
                {
                    if (gTransaction != null)
                        gTransaction.Rollback();
                }

                LogProcess("1", "Processo parado manualmente");

                if (RunningServices.GetStatus(LOG_ID) == (Decimal)CYREVIA.Mercury.Library.Class.Services.RunningServicesTranslation.RunningServicesStatus.PARARCOMMIT)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == (Decimal)CYREVIA.Mercury.Library.Class.Services.RunningServicesTranslation.RunningServicesStatus.PARARROLLBACK)
                    ErrorLog("R");

                result = false;
            }

            // Stored in the field as well as returned, because the row loop only gets a bool from
            // ProcessQRCodeNetSales, and that bool also means "not found".
            gStopRequested = !result;
            return result;
        }

        /// <summary>
        /// Returns true when a run was started and finished here, and false when another run was
        /// already open. An exception that escapes marks the run "E" and is rethrown.
        /// </summary>
        public bool StartService()
        {
            bool processFinished = false;

            try
            {

                // Checked before StartLog inserts this run's own type-21 row, which the count
                // would otherwise include.
                if(!HasProcessRunning())
                {
                    StartLog();
                    ProcessQRCodesReg();
                    // A manual stop has already marked the run "P" or "R"; StopLog would overwrite it.
                    if (!gStopRequested)
                        StopLog();

                    processFinished = true;
                }
            }
            catch (Exception er) 
            {
                ErrorLog();
                throw er;
            }

            return processFinished;
        }

        public static bool HasProcessRunning()
        {
            SelectCommand cmd = new SelectCommand(QUERYHASPROCESSRUNNING);

            // ReturnScalar yields the COUNT(1); any non-zero count means busy.
            Int32 total = Convert.ToInt32(cmd.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (total == 0)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Returns true only when NetSales holds a matching QRCODEMEDIAUSAGE row and no stop was
        /// requested; on a stop request it returns false even if the row was found. Exceptions go
        /// to the Windows event log, the run log and RSR_PROCESS1 and are not rethrown, so whatever
        /// result held at that point is returned.
        /// </summary>
        private bool ProcessQRCodeNetSales(DataRow pRow, RunningServicesExec pRunningServExec, int pSequence, int pFilesCount, string pPathLayout)
        {
            bool result = false; 

            try
            {

                SelectCommand selectQRCodeMediaUsage = new SelectCommand(QUERYNETSALESTABLEQRCODEMEDIAUSAGE);
                selectQRCodeMediaUsage.Fields.Add("QRM_ID", pRow["QRM_ID"].ToString());
                selectQRCodeMediaUsage.Fields.Add("QRMU_VEHID", pRow["VEH_ID"].ToString());
                selectQRCodeMediaUsage.Fields.Add("QRMU_LDID", pRow["LD_ID"].ToString());
                // Passed as the raw column value, unlike the three ids, which are sent as strings.
                selectQRCodeMediaUsage.Fields.Add("QRMU_DATEUSE", pRow["UDQRM_DATETIME"]);

                string logMessage = "Procurando registros na tabela QRCODEMEDIAUSAGE na base de dados do NetSales pelo QRM_ID " + pRow["QRM_ID"].ToString();
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
                LogProcess("3", logMessage);


                // Runs through the connection named "DataAccessNetSales", not the default database
                // used everywhere else here.
                DataRow rowNetSaleTable = selectQRCodeMediaUsage.ReturnDataRow(DataBase.Instance.CreateDatabase("DataAccessNetSales"));

                if (rowNetSaleTable != null && rowNetSaleTable["QRM_ID"] != null)
                {
                    result = true;

                    logMessage = "Registro encontrado para o QRM_ID " + rowNetSaleTable["QRM_ID"].ToString();
                    pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
                    LogProcess("3", logMessage);
                }
                else
                {
                    logMessage = "Registro não encontrado para o QRM_ID " + pRow["QRM_ID"].ToString();
                    pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
                    LogProcess("3", logMessage);
                }


                // Polled after every row, so a manual stop takes effect between rows.
                if (!VerifyStatusRunningServices()) return false;
            }
            catch (Exception er)
            {

                EventLog.WriteEntry("VTWeb", "ProcessQRCodeNetSales() - main catch 1: " + er.Message, EventLogEntryType.Error);
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), er.Message, gRegUser);
                LogProcess("1", er.Message);

            }

            return result;
        }
 
        public void ProcessQRCodesReg()
        {
            // Collects this run's numbered progress lines under LOG_ID.
            RunningServicesExec runningServExec = new RunningServicesExec();
            runningServExec.LogId = LOG_ID;
            int logLine = 1;

            //Validando o status do serviço no windows
            if (!VerifyStatusRunningServices()) return;

            string logMessage = "Iniciando Processamento dos registros da tabela USAGEDATAQRCODEMEDIA";
            runningServExec.AddLogMessage(logLine.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
            LogProcess("1", logMessage);

            CultureInfo ci = CultureInfo.CreateSpecificCulture("pt-BR");

           
            try
            {
                 long limit          = 1000;
                 int skip           = 0;
                 DateTime currentDate = System.DateTime.Now;
                 double lastdays      = 1;
                 bool hasMoreResult = true;
               
                 bool isRow4ADemo;

                // Page size and look-back window come from system parameters when set, otherwise
                // 1000 rows and 1 day. A non-numeric value throws and lands in the catch below.
                if (!string.IsNullOrEmpty(SystemParameters.COUNTUSAGEQRCMEDIA))
                    limit = long.Parse(SystemParameters.COUNTUSAGEQRCMEDIA);

                if (!string.IsNullOrEmpty(SystemParameters.LSTDAYPERIODQRCMEDIA))
                    lastdays = double.Parse(SystemParameters.LSTDAYPERIODQRCMEDIA);
                
                while (hasMoreResult)
                {

                    SelectCommand selectQRCodeMediaUsage = new SelectCommand(QUERYUSAGEDATAQRCODEMEDIA); ;
                    selectQRCodeMediaUsage.Fields.Add("SKIP", skip);
                    selectQRCodeMediaUsage.Fields.Add("MAXCOUNT", limit);
                    // currentDate is fixed before the loop, so every page uses the same cut-off.
                    selectQRCodeMediaUsage.Fields.Add("LASTDAYS", currentDate.AddDays(-lastdays));

                    DataTable dtQRCodeUsageMedia = selectQRCodeMediaUsage.ReturnData(DataBase.Instance.CreateDatabase());

                    if (dtQRCodeUsageMedia.Rows != null && dtQRCodeUsageMedia.Rows.Count > 0)
                    {

                        logMessage = dtQRCodeUsageMedia.Rows.Count + "  Registros encontrados da TABELA USAGEDATAQRCOMEDIA";
                        logLine++;
                        runningServExec.AddLogMessage(logLine.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
                        LogProcess("2", logMessage);

                        for (int i = 0; i <= (dtQRCodeUsageMedia.Rows.Count - 1); i++)
                        {
                            isRow4ADemo = ProcessQRCodeNetSales(dtQRCodeUsageMedia.Rows[i], runningServExec, logLine, dtQRCodeUsageMedia.Rows.Count, gPathLayout);
                            
                            // A confirmed row gets flag 1 and no longer matches the query's
                            // filter, so the numbering of still-unconfirmed rows shifts down by
                            // one; lowering skip and limit together keeps the next page aligned.
                            // For example, with limit 1000 and skip 0, a page of 1000 rows with
                            // 300 confirmed gives skip -300 and limit 700 here. After the page
                            // they become 700 and 1700, so the next query takes rows 701 to 1700,
                            // past the 700 left unconfirmed.
                            if (isRow4ADemo)
                            {
                                    skip--;
                                    limit--;                                
                            }
                            
                            // Every fetched row is written back, so a null flag becomes 0 and
                            // still matches the filter on later pages and runs.
                            UpdateUsageDataQRCodeFlag(isRow4ADemo, long.Parse(dtQRCodeUsageMedia.Rows[i]["UDQRM_ID"].ToString()));

                            // Leaves at once after a manual stop. The status row already holds "P"
                            // or "R", and the final status check and completion log are skipped.
                            if (gStopRequested) return;

                        }

                        // Unconfirmed rows still match the filter, so skipping past them is what
                        // moves the paging forward.
                        skip = skip + dtQRCodeUsageMedia.Rows.Count;
                        limit = limit + dtQRCodeUsageMedia.Rows.Count;

                    }
                    else
                    {
                        hasMoreResult = false;
                    }
                }


                //Validando o status do serviço no windows
                if (!VerifyStatusRunningServices()) return;
                
                logMessage = "Processo QRCODE Concluído " + System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                logLine++;
                runningServExec.AddLogMessage(logLine.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
               
                LogProcess("1", logMessage);

                // Clears detail columns 2 and 3, leaving only the completion message in
                // RSR_PROCESS1.
                LogProcess("2", string.Empty);
                LogProcess("3", string.Empty);

            }
            catch (Exception er)
            {
                // Errors are logged and swallowed, so StartService still calls StopLog and the run
                // is closed as "C".
                logMessage = "ProcessQRCodesReg():" + er.Message;
                logLine++;
                runningServExec.AddLogMessage(logLine.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), logMessage, gRegUser);
                LogProcess("1", logMessage);

              
                EventLog.WriteEntry("VTWeb", "ProcessQRCodesReg():" + er.Message, EventLogEntryType.Error);
            }

           
        }


        /// <summary>
        /// Maps DBNull to an empty string and any other value to its ToString().
        /// </summary>
        private string StringDbNull(object pDbvalue)
        {
            if (pDbvalue == DBNull.Value)
                return string.Empty;
            else
                return pDbvalue.ToString();
        }

        /// <summary>
        /// DBNull becomes DateTime.MinValue, so callers test for that value instead of null.
        /// </summary>
        private DateTime DateDbNull(object pDbvalue)
        {
            if (pDbvalue == DBNull.Value)
                return DateTime.MinValue;
            else
                return Convert.ToDateTime(pDbvalue);
        }

        /// <summary>
        /// Inserts the open ("O") type-21 row that HasProcessRunning looks for and keeps its id in
        /// LOG_ID. The id comes from SequenceControl for column RSR_ID of RUNNINGSERVICES.
        /// </summary>
        private void StartLog()
        {

            InsertCommand insertlog = new InsertCommand("RUNNINGSERVICES");

            decimal logId = Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID",
                                                                                        "RUNNINGSERVICES",
                                                                                        "RSR_ID");

            insertlog.Fields.Add("RSR_ID", logId);
            insertlog.Fields.Add("RSRT_ID", 21);
            insertlog.Fields.Add("RSR_START", System.DateTime.Now);
            insertlog.Fields.Add("RSR_STATUS", "O");
            insertlog.Fields.Add("RSR_REGDATE", DateTime.Now);
            insertlog.Fields.Add("RSR_REGUSER", "SRV_RITOUSER");

            insertlog.Execute(DataBase.Instance.CreateDatabase());

            LOG_ID = logId;
        }

        public void StopLog()
        {

            UpdateCommand updatelog = new UpdateCommand("RUNNINGSERVICES");

            // Status "C" plus an end time closes the run, so HasProcessRunning stops counting it.
            updatelog.Fields.Add("RSR_STATUS", "C");
            updatelog.Fields.Add("RSR_END", DateTime.Now);

            updatelog.Condition = " WHERE RSR_ID = <<RSR_ID";
            updatelog.Conditions.Add("RSR_ID", LOG_ID);

            updatelog.Execute(DataBase.Instance.CreateDatabase());

        }

        public void UpdateUsageDataQRCodeFlag(bool pConfirmation, long pUDQRM_ID)
        {

            UpdateCommand updatelog = new UpdateCommand("USAGEDATAQRCODEMEDIA");

            if (pConfirmation)
                updatelog.Fields.Add("UDQRM_NETSALESCONFIRMATION", 1);
            else
                updatelog.Fields.Add("UDQRM_NETSALESCONFIRMATION", 0);

            updatelog.Condition = " WHERE UDQRM_ID = <<UDQRM_ID";
            updatelog.Conditions.Add("UDQRM_ID", pUDQRM_ID);

            updatelog.Execute(DataBase.Instance.CreateDatabase());

        }

        public void ErrorLog()
        {

            UpdateCommand updatelog = new UpdateCommand("RUNNINGSERVICES");

            // Only the status changes and RSR_END stays null, but since the status is no longer
            // 'O' the run stops blocking HasProcessRunning.
            updatelog.Fields.Add("RSR_STATUS", "E");

            updatelog.Condition = " WHERE RSR_ID = <<RSR_ID";
            updatelog.Conditions.Add("RSR_ID", LOG_ID);

            updatelog.Execute(DataBase.Instance.CreateDatabase());

        }

        public void LogProcess(string pField, string pDescription)
        {

            // Descriptions over 200 characters are cut to their first 199. The field suffix picks
            // the column, so "2" writes RSR_PROCESS2.
            if (pDescription.Length > 200)
                pDescription = pDescription.Substring(0, 199);

            UpdateCommand updatelog = new UpdateCommand("RUNNINGSERVICES");

            updatelog.Fields.Add("RSR_PROCESS" + pField, pDescription);

            updatelog.Condition = " WHERE RSR_ID = <<RSR_ID";
            updatelog.Conditions.Add("RSR_ID", LOG_ID);

            updatelog.Execute(DataBase.Instance.CreateDatabase());

        }

        /// <summary>
        /// Writes any status code; used with "P" and "R" for manual stops.
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {

            UpdateCommand updatelog = new UpdateCommand("RUNNINGSERVICES");

            updatelog.Fields.Add("RSR_STATUS", pSTATUS);

            updatelog.Condition = " WHERE RSR_ID = <<RSR_ID";
            updatelog.Conditions.Add("RSR_ID", LOG_ID);

            updatelog.Execute(DataBase.Instance.CreateDatabase());

        }

        #region LOGS

        /// <summary>
        /// Joins the four parts with '#'. For example, sequence "4", line " ", data d and message m
        /// give "4# #d#m", the layout InsertLogDB splits apart.
        /// </summary>
        static string FormatLogMessage(String sequence, String pLine, string pData, string pMessage)
        {
            string result = sequence;
            result = result + "#" + pLine;
            result = result + "#" + pData;
            result = result + "#" + pMessage;
            return result;
        }

        static void WriteLogFile(string pFileName, ArrayList pRunningServExec)
        {
            try
            {
                // Drops the last four characters of the name, so "RET001.ret" becomes
                // "RET001_log.txt". The file goes to the folder in the UploadPathRetornoBanco app
                // setting, which is joined to the name directly and so must end with a separator.
                // Any error, including a name shorter than four characters, is swallowed.
                string newStr   = pFileName.Substring(0, pFileName.Length -4);
                string fileName = newStr + "_log.txt";
                string path     = System.Configuration.ConfigurationManager.AppSettings["UploadPathRetornoBanco"];

                StreamWriter sw = new StreamWriter(path + fileName);

                foreach (string linha in pRunningServExec)
                {
                    sw.WriteLine(linha.Replace("#", " "));
                }
               
               sw.Close();
            
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Writes each '#'-joined line as a RUNNINGSERVICESEXEC row. Part 0 is the sequence, part 2
        /// the date read by DateTime.Parse, and part 3 the text; part 1 is ignored. The first
        /// failing line ends the loop, and its error is discarded.
        /// </summary>
        static void InsertLogDB(decimal PUP_ID, ArrayList pArrLog, string pFileName)
        {

            string erro;

            try
            {

                foreach (string linha in pArrLog)
                {
                    string[] colLog = linha.Split('#');

                    InsertCommand insertlog = new InsertCommand("RUNNINGSERVICESEXEC");

                    decimal runningServId = PUP_ID;

                    insertlog.Fields.Add("RSR_ID", runningServId);
                    insertlog.Fields.Add("RSRE_SEQ", colLog[0]);
                    insertlog.Fields.Add("RSRE_DESC", colLog[3]);
                    insertlog.Fields.Add("RSRE_REGDATE", DateTime.Parse(colLog[2].ToString()));
                    insertlog.Fields.Add("RSRE_REGUSER", "SRV_RITOUSER");

                    insertlog.Execute(DataBase.Instance.CreateDatabase());

                }

            }
            catch (Exception Err)
            {
                erro = Err.Message;
            }
        }

        #endregion

        /// <summary>
        /// Returns the row ReturnDataRow gives for an open type-2 run, or null if the query throws.
        /// </summary>
        public static DataRow ReturnProcessingData()
        {
            try
            {
                SelectCommand selectRunningService = new SelectCommand(QUERYRUNNINGSERVICES);
                return selectRunningService.ReturnDataRow(DataBase.Instance.CreateDatabase());
            }
            catch
            {
                return null;
            }
        }
    }
}
