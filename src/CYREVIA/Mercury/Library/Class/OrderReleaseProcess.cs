/*
 * Releases paid orders in a single batch run and records the run in RUNNINGSERVICES as a type 3
 * service row. StartService is the entry point and must go first. It calls StartLog, which inserts
 * the run row and stores its id in LOG_ID, then ProcessOrderRelease, and then StopLog on full
 * success or ErrorLog("I") otherwise. Every later status or progress update is keyed on that
 * LOG_ID. ProcessOrderRelease releases each selected order through OrderMt or Order.ReleaseOrder
 * and queues a notification email for each success. It collects numbered '#'-separated log lines
 * and writes them to RUNNINGSERVICESEXEC at the end. User-facing texts come from a Messages file
 * and resolve to empty strings when no file is configured.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Web;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Class.Services;

namespace CYREVIA.Mercury.Library.Class
{
    public class OrderReleaseProcess : BaseService
    {
        /// <summary>
        /// Used as RSR_REGUSER for the run and its step log, and as the fallback for RegUser when
        /// releasing orders.
        /// </summary>
        private const string gRegUser = "RELORD_PROCESS";
        /// <summary>
        /// Counts type 3 runs that are still open, meaning status 'O' with no RSR_END. StopLog
        /// fills RSR_END, and ErrorLog changes the status, so either one takes a run out of this
        /// count.
        /// </summary>
        private const string QUERYRUNNINGSERVICES = @"SELECT COUNT(1) FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 3";

        private Transaction gTransaction = null;
        /// <summary>
        /// RSR_ID of the current run. It stays 0 until StartLog succeeds, and every update here
        /// targets WHERE RSR_ID = LOG_ID.
        /// </summary>
        private decimal LOG_ID;

        private string _regUser;
        /// <summary>
        /// Appended verbatim after the status condition of the order query, so any extra condition
        /// it carries must begin with its own AND. Null adds nothing.
        /// </summary>
        public string FilterOrderListPay { get; set; }

        /// <summary>
        /// Returns gRegUser whenever no value or an empty string has been set.
        /// </summary>
        public string RegUser
        {
            get
            {
                if (string.IsNullOrEmpty(_regUser))
                    return gRegUser;
                else
                    return _regUser;
            }
            set { _regUser = value; }
        }

        /// <summary>
        /// Stays null when no message file is configured; GetMessage then yields empty strings.
        /// </summary>
        Messages gMessages = null;

        /// <summary>
        /// Reads MESSAGEFILEPATH and MESSAGEFILENAME from the VTWEB settings, and builds Messages
        /// only when both are non-empty.
        /// </summary>
        public OrderReleaseProcess()
        {
            try {
                if (!String.IsNullOrEmpty(Settings.ReturnSPValue("MESSAGEFILEPATH", "VTWEB")) && !String.IsNullOrEmpty(Settings.ReturnSPValue("MESSAGEFILENAME", "VTWEB")))
                    gMessages = new Messages(Settings.ReturnSPValue("MESSAGEFILEPATH", "VTWEB"), Settings.ReturnSPValue("MESSAGEFILENAME", "VTWEB"));
            } catch (Exception) {
                throw;
            }
        }

        public OrderReleaseProcess(string pMessageFilePath, string pMessageFileName)
        {
            try {
                gMessages = new Messages(pMessageFilePath, pMessageFileName);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string without a Messages instance. Because string.Format with an empty
        /// format returns empty, the per-order log text is then empty too.
        /// </summary>
        private string GetMessage(string pMessageID)
        {
            string gMessage = string.Empty;

            if(gMessages != null)
                gMessage = gMessages.ReadMessages(pMessageID);
            
            return gMessage;
        }

        private bool VerifyStatusRunningServices()
        {
            bool retorno = true;

            //verifica se o processo foi interrompido manualmente
            if (RunningServices.GetStatus(LOG_ID) != 4m) {
                //faz o Commit caso o processo foi parado
                if (RunningServices.GetStatus(LOG_ID) == 1m && gTransaction != null)
                    gTransaction.Commit();
                else if (RunningServices.GetStatus(LOG_ID) == 2m && gTransaction != null)
                    //faz o Roolback caso o processo deve seja reiniciado
                    gTransaction.Rollback();

                LogProcess("1", "Processo parado manualmente");
                
                //atualiza o status do log
                if (RunningServices.GetStatus(LOG_ID) == 1m)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == 2m)
                    ErrorLog("R");

                retorno = false;
            }

            return retorno;
        }

        /// <summary>
        /// Processa e libera os pedidos
        /// </summary>
        private bool ProcessOrderRelease(string pFilterOrderPayList)
        {
            OrderPayListCollection lOrderMTList;
            string lErrorMessage;
            decimal lOrderId;
            bool vReleaseOrderMT;

            try {
                // The list below depends on RELEASEORDERNOTPAID. With "1" it selects orders whose
                // ROM_STATUS is N or P, otherwise only P, and FilterOrderListPay is appended after
                // that condition.
                lOrderMTList = null;
                lErrorMessage = string.Empty;
                OrderMt order = new OrderMt();
                EMail eMail = null;
                Provider tblProvider = null;
                string lMailBody = string.Empty;
                int lTotalOrderCount = 0;
                int lReleaseOrderSuccessCount = 0;

                // Each entry has the form sequence#line#date#message, with a 1-based sequence
                // taken from the current count. The entries are written to the database by
                // InsertLogDB only after the loop.
                ArrayList vProceessLog = new ArrayList();

                //Alterado para liberar pedido de pagamento na compra de posteriores
                if (Settings.ReturnSPValue("RELEASEORDERNOTPAID") != "1")
                    lOrderMTList = new OrderPayListCollection("AND ROM.ROM_STATUS = 'P' " + (pFilterOrderPayList ?? ""), 50000, 1);
                else
                    lOrderMTList = new OrderPayListCollection("AND ROM.ROM_STATUS IN('N','P') " + (pFilterOrderPayList ?? ""), 50000, 1);


                string log = "Iniciado Processamento de liberação de pedido";
                this.LogProcess("1", log);
                // InsertLogDB later reads this text back with DateTime.Parse, so this day-first
                // pattern must be parseable under the current culture.
                vProceessLog.Add(FormatLogMessage((vProceessLog.Count + 1).ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), log));

                foreach (Order lOrder in lOrderMTList) {
                    // The count is taken before the try block, so an order that throws still
                    // counts toward the total and makes the run report a failure.
                    lTotalOrderCount++;
                    try {
                        log = "Liberando pedido - " + lOrder.ROM_RECEIPTNBR;
                        this.LogProcess("2", log);
                        vProceessLog.Add(FormatLogMessage((vProceessLog.Count + 1).ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), log));

                        lOrderId = 0;
                        lErrorMessage = string.Empty;

                        // Looks up the order by provider and transaction. COMT_ODID wins over
                        // RECMT_ODID, and lOrderId stays 0 when the row is missing or both values
                        // are empty.
                        DataRow row = order.RowByRomTranId(lOrder.ProviderID, lOrder.TransactionID);
                        if (row != null) {
                            if (!String.IsNullOrEmpty(row["COMT_ODID"].ToString()))
                                lOrderId = Convert.ToDecimal(row["COMT_ODID"].ToString());
                            else if (!String.IsNullOrEmpty(row["RECMT_ODID"].ToString()))
                                lOrderId = Convert.ToDecimal(row["RECMT_ODID"].ToString());
                        }

                        // lErrorMessage is reset for each order, so a failure of an earlier
                        // order does not make later orders read as failed.
                        if (lOrderId > 0) {
                            // A positive id takes the OrderMt path, where a false result becomes
                            // the MESSAGE_RELEASE_ORDER_MT text. With a message file that lacks
                            // that text, the failure would leave lErrorMessage empty and be
                            // treated as success.
                            vReleaseOrderMT = order.Release(lOrderId, DateTime.Now, RegUser);
                            if (!vReleaseOrderMT) {
                                lErrorMessage = GetMessage("MESSAGE_RELEASE_ORDER_MT");
                            }
                        } else {
                            // Without an id, Order.ReleaseOrder returns an error text, and an
                            // empty string means the release succeeded.
                            lErrorMessage = Order.ReleaseOrder(lOrder, RegUser, OrderStatusType.PayRelease, 7, 1);
                        }
                        if (lErrorMessage != string.Empty) {
                            // IndexOf equal to 0 means the error text starts with
                            // INSUFFICIENT_BALANCE, and only that case gets the balance message.
                            if (lErrorMessage.IndexOf("INSUFFICIENT_BALANCE") == 0)
                                log = string.Format(GetMessage("MESSAGE_ERROR_RELEASE_INSUFFICIENT_BALANCE"), lOrder.ROM_RECEIPTNBR);
                            else
                                log = string.Format(GetMessage("MESSAGE_ERROR_RELEASE_REQUEST_CARD"), lOrder.ROM_RECEIPTNBR);
                            this.LogProcess("2", log);
                            vProceessLog.Add(FormatLogMessage((vProceessLog.Count + 1).ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), log));
                        } else {
                            // Success is counted before the email is built, so a later email
                            // failure is logged as such but still counts as a released order.
                            lReleaseOrderSuccessCount++;

                            log = string.Format(GetMessage("MESSAGE_RELEASE_REQUEST_CARD_SUCESSFULL"), lOrder.ROM_RECEIPTNBR);
                            this.LogProcess("2", log);
                            vProceessLog.Add(FormatLogMessage((vProceessLog.Count + 1).ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), log));

                            // Queues the notification for the provider's PRVEM_ACCOUNT. In the
                            // body $Usuario$ becomes the trimmed PRV_SHORTDESC, and $Pedido$
                            // becomes the receipt number in both body and subject.
                            eMail = new EMail();
                            eMail.SMA_ID = eMail.NextValue();
                            eMail.SMA_FROM = GetMessage("EMAIL_FROM");
                            tblProvider = new Provider(lOrder.ProviderID);
                            eMail.SMA_TO = tblProvider.PRVEM_ACCOUNT;
                            lMailBody = GetMessage("EMAIL_BODY_PEDIDO_LIBERADO").Replace("$Usuario$", tblProvider.PRV_SHORTDESC.Trim());
                            eMail.SMA_BODY = lMailBody.Replace("$Pedido$", lOrder.ROM_RECEIPTNBR.ToString());
                            eMail.SMA_SUBJECT = GetMessage("EMAIL_SUBJECT_PEDIDO_LIBERADO").Replace("$Pedido$", lOrder.ROM_RECEIPTNBR.ToString());
                            eMail.Add(true);
                        }
                    } catch (Exception ex) {
                        // Email failures are recognised only by this exact message text; any other
                        // exception, including a differently worded one, is logged as a general
                        // release error.
                        if (ex.Message == "Erro ao inserir um email")
                            log = string.Format(GetMessage("MESSAGE_UNEXPECTED_ERROR_RELEASE_SEND_EMAIL").ToString(), lOrder.ROM_RECEIPTNBR);
                        else
                            log = string.Format(GetMessage("MESSAGE_UNEXPECTED_ERROR_RELEASE_REQUEST").ToString(), lOrder.ROM_RECEIPTNBR);
                        this.LogProcess("2", log);
                        vProceessLog.Add(FormatLogMessage((vProceessLog.Count + 1).ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), log));
                    }
                }
                log = "Fim do Processamento";
                this.LogProcess("1", log);
                vProceessLog.Add(FormatLogMessage((vProceessLog.Count + 1).ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), log));
                // All collected lines are written in one pass after the loop. A crash inside the
                // loop above the per-order catch would skip this write.
                InsertLogDB(LOG_ID, vProceessLog);
                vProceessLog.Clear();

                // True only when every selected order succeeded. An empty list gives 0 == 0 and
                // therefore true. For example, 3 orders with 2 successes return false, and
                // StartService then marks the run "I".
                if (lReleaseOrderSuccessCount == lTotalOrderCount)
                    return true;
                else
                    return false;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Inicia o servico
        /// </summary>
        public void StartService()
        {
            // StartLog must run first because it sets LOG_ID, which the progress and status
            // updates inside ProcessOrderRelease rely on.
            try {
                StartLog();
                if (ProcessOrderRelease(FilterOrderListPay))
                    StopLog();
                else
                    ErrorLog("I");

            } catch (Exception ex) {
                // Any exception escaping the run marks it "E", without an end time, before it is
                // rethrown.
                ErrorLog();
                throw ex;
            }
        }

        private string StringDbNull(object pDbvalue)
        {
            if (pDbvalue == DBNull.Value)
                return string.Empty;
            else
                return pDbvalue.ToString();
        }

        private DateTime DateDbNull(object pDbvalue)
        {
            if (pDbvalue == DBNull.Value)
                return DateTime.MinValue;
            else
                return Convert.ToDateTime(pDbvalue);
        }

        /// <summary>
        /// Takes a new RSR_ID from SequenceControl and opens a type 3 run with status O and no
        /// RSR_END, which makes it visible to HasProcessRunning. LOG_ID is assigned only after the
        /// insert succeeds.
        /// </summary>
        private void StartLog()
        {
            CYREVIA.Framework.DataBase.InsertCommand cmd = new CYREVIA.Framework.DataBase.InsertCommand("RUNNINGSERVICES");
            decimal v_RSR_ID = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");
            cmd.Fields.Add("RSR_ID", v_RSR_ID);
            cmd.Fields.Add("RSRT_ID", 3);
            cmd.Fields.Add("RSR_START", DateTime.Now);
            cmd.Fields.Add("RSR_STATUS", "O");
            cmd.Fields.Add("RSR_REGDATE", DateTime.Now);
            cmd.Fields.Add("RSR_REGUSER", gRegUser);
            cmd.Execute(DataBase.Instance.CreateDatabase());

            LOG_ID = v_RSR_ID;
        }

        /// <summary>
        /// Atualiza o log informando que processo foi finalizado com sucesso
        /// </summary>
        public void StopLog()
        {
            CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("RUNNINGSERVICES");
            cmd.Fields.Add("RSR_STATUS", "C");
            cmd.Fields.Add("RSR_END", DateTime.Now);
            cmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmd.Conditions.Add("RSR_ID", LOG_ID);
            cmd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Atualiza o log informando que processo teve erro

        /// </summary>
        public void ErrorLog()
        {
            CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("RUNNINGSERVICES");
            cmd.Fields.Add("RSR_STATUS", "E");

            cmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmd.Conditions.Add("RSR_ID", LOG_ID);
            cmd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Grava uma descriçao no log que esta em execuçao
        /// </summary>
        /// <param name="pField"></param>
        /// <param name="pDescription"></param>
        public void LogProcess(string pField, string pDescription)
        {
            if (pDescription.Length > 200)
                pDescription = pDescription.Substring(0, 199);
            CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("RUNNINGSERVICES");
            cmd.Fields.Add("RSR_PROCESS" + pField, pDescription);
            cmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmd.Conditions.Add("RSR_ID", LOG_ID);
            cmd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Sets any status letter the caller gives, such as the "I" used by StartService for a
        /// partly failed run. RSR_END is not touched.
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {
            CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("RUNNINGSERVICES");
            cmd.Fields.Add("RSR_STATUS", pSTATUS);
            cmd.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmd.Conditions.Add("RSR_ID", LOG_ID);
            cmd.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Joins the four parts with '#'; for example ("3", " ", time, "Fim") gives "3# #" + time +
        /// "#Fim".
        /// </summary>
        private static string FormatLogMessage(string sequence, string pLine, string pData, string pMessage)
        {
            string log = sequence;
            log = log + @"#" + pLine;
            log = log + "#" + pData;
            log = log + "#" + pMessage;

            return log;
        }

        private static void WriteLogFile(string pFileName, System.Collections.ArrayList pRunningServExec)
        {
            try {
                string lNameLog = pFileName.Substring(0, pFileName.Length - 4);
                string lFileName = lNameLog + "_log.txt";
                string lUploadPath = System.Configuration.ConfigurationManager.AppSettings["UploadPathRetornoBanco"];
                System.IO.StreamWriter sw = new System.IO.StreamWriter(lUploadPath + lFileName);

                foreach (string log in pRunningServExec) {
                    sw.WriteLine(log.Replace("#", " "));
                }
                sw.Close();
            } catch (Exception) { }
        }

        /// <summary>
        /// Inserts one RUNNINGSERVICESEXEC row per entry, using part 0 as RSRE_SEQ, part 3 as
        /// RSRE_DESC and part 2 parsed as RSRE_REGDATE, with part 1 unused. A message containing
        /// '#' loses everything after that character. The empty catch drops the failure and every
        /// entry still unwritten.
        /// </summary>
        private static void InsertLogDB(decimal PUP_ID, System.Collections.ArrayList pArrLog)
        {
            try {
                foreach (string log in pArrLog) {
                    string[] arrLog = log.Split('#');
                    CYREVIA.Framework.DataBase.InsertCommand cmd = new CYREVIA.Framework.DataBase.InsertCommand("RUNNINGSERVICESEXEC");

                    decimal lRSR_ID = PUP_ID;

                    cmd.Fields.Add("RSR_ID", lRSR_ID);
                    cmd.Fields.Add("RSRE_SEQ", arrLog[0]);
                    cmd.Fields.Add("RSRE_DESC", arrLog[3]);
                    cmd.Fields.Add("RSRE_REGDATE", DateTime.Parse(arrLog[2].ToString()));
                    cmd.Fields.Add("RSRE_REGUSER", gRegUser);
                    cmd.Execute(DataBase.Instance.CreateDatabase());
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Verifica se o processo esta em execução

        /// </summary>
        public static Boolean HasProcessRunning()
        {
            CYREVIA.Framework.DataBase.SelectCommand cmd = new CYREVIA.Framework.DataBase.SelectCommand(QUERYRUNNINGSERVICES);
            int lCount = Convert.ToInt32(cmd.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (lCount == 0) {
                return false;
            }

            return true;
        }
    }
}
