using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class.Services;
using CYREVIA.Mercury.Library.DataBase;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Holds the state of one run: LOG_ID, the stop flag, the optional layout folder and, for
    /// ProcessReturnFile, a shared transaction. StartLog replaces LOG_ID on each call, so the
    /// fields always describe the most recent run started on this instance.
    /// </summary>
    public class ProcessReturnBankFile : Base.BaseService
    {
        /// <summary>
        /// Registration user written into log entries, account movements, order updates and
        /// procedure calls. ProcessPaymentBillet cuts P_REGUSER to 20 characters, and this value is
        /// shorter than that.
        /// </summary>
        private const string gRegUser = "FILE_BANK_WEB";

        #region CONST
        /// <summary>
        /// Pending files are those with status 'W'. RFM_FILENAME is read by position (row[0]) in
        /// both flows, so it must stay the first selected column. The amount and quantity columns
        /// feed the accumulating totals update in ProcessReturnFileMt.
        /// </summary>
        private const string QUERYRETURNFILESMT = "SELECT RFM_FILENAME, RFM_SEQNBR, RFM_STATUSFILE, BK_ID, RFM_SUCCESSAMNT, RFM_ERRORAMNT, RFM_INCONSISTAMNT, RFM_SUCCESSQTY, RFM_ERRORQTY, RFM_INCONSISTQTY FROM RETURNFILESMT WHERE RFM_STATUSFILE = 'W'";
        /// <summary>
        /// The &gt;&gt;NAME placeholders are filled by name from the command's Fields. Only lines
        /// still at 'W' are returned, so lines already given a final status by an earlier run are
        /// not processed again when a file is rerun.
        /// </summary>
        private const string QUERYRETURNFILESDT = "SELECT RFD_ID, RFD_NN, RFD_LINE, RFD_STATUS, RFD_LINEHASH FROM RETURNFILESDT WHERE RFM_FILENAME = >>RFM_FILENAME AND RFM_SEQNBR = >>RFM_SEQNBR AND RFD_STATUS = 'W'";
        /// <summary>
        /// Finds the slip by its "nosso número" and bank. SP_TYPE is used by ProcessReturnFile,
        /// while SP_ROMTRANID and OD_ID decide the payment path in ProcessReturnFileDt.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTS = "SELECT PRV_ID, SP_ROMTRANID, OD_ID, SP_VALORBOLETO,SP_TYPE,COM_ID, SP_ACTION, SP_NN, SP_ID, SP_SERVICEFEE FROM SCHEDULEDPAYMENTS WHERE SP_NN =>>SP_NN AND BK_ID = >>BK_ID";
        /// <summary>
        /// Only active ('A') slips of the order are read. When the scalar comes back as DBNull,
        /// callers leave their slip value at 0.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTSSP_VALORBOLETO = "SELECT SP_VALORBOLETO FROM SCHEDULEDPAYMENTS WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_STATUS = 'A'";
        /// <summary>
        /// Same filter as QUERYHASPROCESSRUNNING, but it returns the run row itself instead of a
        /// count. StartLog writes rows with exactly this RSRT_ID and status.
        /// </summary>
        private const string QUERYRUNNINGSERVICES = "SELECT * FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 2";
        /// <summary>
        /// Counts waiting files without loading them. Used by HasReturnFilePending.
        /// </summary>
        private const string QUERYHASRETURNFILEPENDING = "SELECT COUNT(1) FROM RETURNFILESMT WHERE RFM_STATUSFILE = 'W'";
        /// <summary>
        /// Counts open runs of this service type. A run leaves this count once StopLog or either
        /// ErrorLog overload changes its status from 'O'.
        /// </summary>
        private const string QUERYHASPROCESSRUNNING = "SELECT COUNT(1) FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 2";
        #endregion CONST
        /// <summary>
        /// Shared transaction read by ProcessReturnFile and by VerifyStatusRunningServices. The
        /// null checks in VerifyStatusRunningServices skip commit and rollback when it is unset,
        /// which is the case throughout the v2 flow.
        /// </summary>
        private Transaction gTransaction;
        /// <summary>
        /// RSR_ID of the current RUNNINGSERVICES row. It is 0 until StartLog sets it, and every
        /// status poll, LogProcess call and status update uses it as the row key.
        /// </summary>
        private decimal LOG_ID;
        /// <summary>
        /// When false, ProcessReturnFile_v2 skips the log file and the final dbValue.Insert.
        /// Progress still reaches the RSR_PROCESS columns through LogProcess.
        /// </summary>
        private bool gLog = true;
        /// <summary>
        /// Set by VerifyStatusRunningServices when a stop is detected and never cleared afterwards.
        /// StartService then skips StopLog, and the file loop in ProcessReturnFile_v2 returns after
        /// the current file.
        /// </summary>
        private bool gStopRequested = false;
        /// <summary>
        /// Optional folder for the layout XML files. When empty, CNAB400File is built with its
        /// two-argument constructor.
        /// </summary>
        private string gPathLayout = string.Empty;

        /// <summary>
        /// Logging stays enabled and the layout folder stays empty, so the default CNAB400File
        /// constructors are used.
        /// </summary>
        public ProcessReturnBankFile()
        {
            this.gLog = true;
            this.gPathLayout = string.Empty;
        }

        /// <summary>
        /// pPathLayout reaches both ProcessReturnFileMt (as a parameter) and ProcessReturnFileDt
        /// (through the field).
        /// </summary>
        public ProcessReturnBankFile(bool pLog, string pPathLayout)
        {
            this.gLog = pLog;
            this.gPathLayout = pPathLayout;
        }

        /// <summary>
        /// Função responsável por verificar o status do processo para saber se ainda continua rodando e caso não esteja faz commit ou rollback
        /// </summary>
        /// <returns>Retorna valor booleano indicando se o processo continua rodando ou não</returns>
        private bool VerifyStatusRunningServices()
        {
            bool returnValue = true;
            // Any status other than 4 counts as a stop. Status 1 commits gTransaction and records
            // 'P', and status 2 rolls it back and records 'R'. Any other non-4 value still stops,
            // but with no commit, rollback or status change. GetStatus is queried again for every
            // comparison.
            if (RunningServices.GetStatus(this.LOG_ID) != 4)
            {
                if (RunningServices.GetStatus(this.LOG_ID) == 1 && this.gTransaction != null)
                    this.gTransaction.Commit();
                else if (RunningServices.GetStatus(this.LOG_ID) == 2 && this.gTransaction != null)
                    this.gTransaction.Rollback();
                // The stop message is written to RSR_PROCESS1 before the run status is changed, so
                // it appears even when the status is neither 1 nor 2.
                LogProcess("1", "Processo parado manualmente");
                if (RunningServices.GetStatus(this.LOG_ID) == 1)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(this.LOG_ID) == 2)
                    ErrorLog("R");
                returnValue = false;
                // ProcessReturnFileMt returns void, so this flag is how a stop detected inside it
                // reaches ProcessReturnFile_v2 and StartService.
                gStopRequested = true;
            }
            return returnValue;
        }
        /// <summary>
        /// Opens the RUNNINGSERVICES row before processing, because LOG_ID is set only in StartLog
        /// and every later log call keys on it. On failure, the run is marked "E" and the exception
        /// is rethrown.
        /// </summary>
        public void StartService()
        {
            try
            {
                StartLog();
                ProcessReturnFile_v2();
                // A manual stop has already marked the run "P" or "R"; StopLog would overwrite it.
                if (!gStopRequested)
                    StopLog();
            }
            catch (Exception erro)
            {
                // If StartLog is what failed, LOG_ID was not set by this call. The 'E' update then
                // targets whatever id the field already held, which is 0 on a new instance.
                ErrorLog();
                // "throw erro" resets the exception's stack trace to this method.
                throw erro;
            }
        }

        /// <summary>
        /// Returns true when at least one open run of this service type exists. Unlike
        /// HasReturnFilePending, a query failure is not caught and reaches the caller.
        /// </summary>
        public static bool HasProcessRunning()
        {
            SelectCommand sCom = new SelectCommand(ProcessReturnBankFile.QUERYHASPROCESSRUNNING);
            // The count is read with ReturnScalar on a new database object, outside any
            // transaction of this class.
            int result = Convert.ToInt32(sCom.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (result == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Older single-transaction flow. Unlike ProcessReturnFile_v2, it uses gTransaction for
        /// every read and write. StartLog never assigns gTransaction, so it must be set before this
        /// runs or the commit and rollback calls fail.
        /// </summary>
        public void ProcessReturnFile()
        {

            // Same stop handling as VerifyStatusRunningServices, except that Commit and Rollback
            // are called without a null check and gStopRequested is not set.
            if (RunningServices.GetStatus(LOG_ID) != 4)
            {
                if (RunningServices.GetStatus(LOG_ID) == 1)
                    gTransaction.Commit();
                else if (RunningServices.GetStatus(LOG_ID) == 2)
                    gTransaction.Rollback();
                LogProcess("1", "Processo parado manualmente");
                if (RunningServices.GetStatus(LOG_ID) == 1)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == 2)
                    ErrorLog("R");
                return;
            }

            // arr collects "seq#line#date#message" strings from FormatLogMessage. They are written
            // to file and database only at the very end, so an early return or an exception drops
            // all of them.
            ArrayList arr = new ArrayList();
            // sequence is incremented before each entry is added, so the entries are numbered 1,
            // 2, 3 in the order they were logged.
            int sequence = 1;
            string message;
            CultureInfo culture = CultureInfo.CreateSpecificCulture("pt-BR");

            message = "Iniciando Processamento dos arquivos do Banco Pendentes";
            arr.Add(FormatLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));

            LogProcess("1", message);

            try
            {
                string fileName = null;
                DateTime processingDate = DateTime.Now;
                SelectCommand sCom = new SelectCommand(QUERYRETURNFILESMT);
                // Every read and write in this method goes through gTransaction, so later queries
                // see updates made earlier in the same run.
                DataTable dtFiles = sCom.ReturnData(gTransaction);
                // An SP_DTPAYMENT setting of 1 makes the VT branch set MemoDate to the current
                // time before the order is marked paid. Any other value leaves MemoDate alone.
                decimal _SPDTPAYMENT = Convert.ToDecimal(Settings.ReturnSPValue("SP_DTPAYMENT", "VTWEB"));

                message = "Listando arquivos a serem processados";
                sequence++;
                arr.Add(FormatLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                LogProcess("1", message);

                fileName = null;
                // Files are handled in query order. After the loop, fileName holds the last file's
                // name, and that name is used for the log file.
                for (int fileCount = 0; fileCount <= (dtFiles.Rows.Count - 1); fileCount++)
                {
                    DataRow drFile = dtFiles.Rows[fileCount];
                    fileName = drFile[0].ToString();
                    // RFM_SEQNBR is converted through Int32, so fractional values are truncated
                    // and values above Int32 range throw.
                    decimal seqnbr = Convert.ToInt32(drFile["RFM_SEQNBR"]);

                    // Lines of the current file are read again inside gTransaction, filtered to
                    // status 'W'.
                    sCom = new SelectCommand(QUERYRETURNFILESDT);
                    sCom.Fields.Add("RFM_FILENAME", fileName);
                    sCom.Fields.Add("RFM_SEQNBR", seqnbr);
                    DataTable dtFilesDetails = sCom.ReturnData(gTransaction);

                    // This progress message goes to RSR_PROCESS2. Line-level messages use columns
                    // 3 and 4.
                    message = "Processando Arquivo de Retorno Bancário:" + fileName + " do Banco: " + dtFiles.Rows[fileCount]["BK_ID"].ToString() + ". Itens a ser processados: " + dtFilesDetails.Rows.Count;
                    sequence++;
                    arr.Add(FormatLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                    LogProcess("2", message);

                    // Holds the RFD_ID that keys every status update for the current line,
                    // including the 'E' and 'N' marks written from the catch blocks.
                    decimal itensProvider = 0;
                    message = "Listando registros do arquivo:" + fileName;
                    sequence++;
                    arr.Add(FormatLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                    for (int itensCount = 0; itensCount <= (dtFilesDetails.Rows.Count - 1); itensCount++)
                    {
                        try
                        {
                            message = "Processando Registro (" + (itensCount + 1) + "/" + dtFilesDetails.Rows.Count + ")";
                            sequence++;
                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                            LogProcess("3", message);

                            DataRow dr = dtFilesDetails.Rows[itensCount];
                            // The query already filters on status 'W', so this 'A' check only
                            // matters if the status changes between the read and this loop.
                            if (dr["RFD_STATUS"].ToString() == "A")
                            {
                                message = "Registro já Processado (" + (itensCount + 1) + "/" + dtFilesDetails.Rows.Count + ")";
                                sequence++;
                                arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                LogProcess("3", message);
                                continue;
                            }

                            itensProvider = Convert.ToInt32(dr["RFD_ID"]);
                            decimal nn = Convert.ToDecimal(dr["RFD_NN"]);
                            string line = dr["RFD_LINE"].ToString();
                            decimal? bankId;
                            CNAB400File virtualFile;

                            // A file without BK_ID uses the default template layout, and takes the
                            // bank id for slip lookups from the BANCOBOLETOS setting.
                            if (drFile["BK_ID"] != null && drFile["BK_ID"] != DBNull.Value)
                            {
                                bankId = Convert.ToDecimal(drFile["BK_ID"]);

                                // The layout file name is the bank id with three-digit zero
                                // padding, for example bank 1 gives "001.xml".
                                virtualFile = new CNAB400File(null, String.Format("{000:000}", bankId) + ".xml");
                            }
                            else
                            {
                                virtualFile = new CNAB400File(null, CNAB400File.GetTemplateName());
                                bankId = Convert.ToDecimal(Settings.ReturnSPValue("BANCOBOLETOS", "VTWEB"));
                            }

                            // Parses the raw line with the chosen layout into the fields read
                            // below, such as the occurrence code, nosso número, paid value,
                            // payment and credit dates, and payment type.
                            CNAB400File.CNAB400Line strLine = new CNAB400File.CNAB400Line(line, virtualFile);

                            UpdateCommand dbCommand = new UpdateCommand("RETURNFILESDT");

                            message = "Verificando Código da Ocorrencia do Banco:(" + strLine.CodigoOcorrencia + ")";
                            sequence++;
                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));

                            LogProcess("4", message);
                            // A line whose occurrence code is not valid for the layout skips all
                            // payment handling, but is still marked 'A' (processed) below.
                            if (virtualFile.ValidOccurrences.Contains(strLine.CodigoOcorrencia))
                            {
                                DataRow drSp;
                                // A failed slip lookup marks the line 'E' and continues with the
                                // next line. The continue also skips the 'A' update, the forced
                                // collection and the stop check for this line.
                                try
                                {
                                    sCom = new SelectCommand(QUERYSCHEDULEDPAYMENTS);
                                    sCom.Fields.Add("SP_NN", strLine.NossoNumero);
                                    sCom.Fields.Add("BK_ID", bankId);
                                    drSp = sCom.ReturnDataRow(gTransaction);

                                    string spType = drSp["SP_TYPE"].ToString();
                                    message = "Atribuindo os dados do boleto bancário do registro " + (itensCount + 1) + "/" + dtFilesDetails.Rows.Count;
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                }
                                catch
                                {
                                    // The 'E' mark is written in gTransaction, so a stop with
                                    // status 2 that rolls back the transaction also removes it.
                                    dbCommand = new UpdateCommand("RETURNFILESDT");
                                    dbCommand.Fields.Add("RFD_STATUS", "E");
                                    dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                                    dbCommand.Conditions.Add("RFM_FILENAME", fileName);
                                    dbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                                    dbCommand.Conditions.Add("RFD_ID", itensProvider);
                                    dbCommand.Execute(gTransaction);

                                    message = "Registro " + (itensCount + 1) + "/" + dtFilesDetails.Rows.Count + " corrompido. Não foi possível atribuir os dados do boleto";
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                    continue;
                                }

                                // SP_TYPE picks the branch: "1" card order only, "3" credit only,
                                // "2" card and recharge orders together, and anything else
                                // recharge order only.
                                if (drSp["SP_TYPE"].ToString() == "1")
                                {
                                    // Existe pedido de cartões associado

                                    decimal prvID = Convert.ToDecimal(drSp["PRV_ID"]);
                                    // COM_ID is the card order id. It is used both to load the
                                    // card order and as the reference of the debit below.
                                    decimal cardTranID = Convert.ToDecimal(drSp["COM_ID"]);
                                    decimal spValorBoleto = Convert.ToDecimal(drSp["SP_VALORBOLETO"]);

                                    // The card order is paid with no comparison against the amount
                                    // paid. The paid amount is then credited and debited with the
                                    // same value on the provider account.
                                    CardOrdermt orderMt = new CardOrdermt(cardTranID);
                                    orderMt.Pay();
                                    RechargeProviderAccountMt rpAccountMt = new RechargeProviderAccountMt(prvID, gTransaction);
                                    // ValorPago is multiplied by 100 before crediting, so the
                                    // account methods receive cents. For example, 12.34 paid is
                                    // credited as 1234.
                                    rpAccountMt.Credit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, "RETORNO BANCÁRIO-REF PED.CARTÃO " + cardTranID);
                                    rpAccountMt.Debit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, strLine.NossoNumero.ToString(), cardTranID, false);
                                    message = "Pedido/Pagamento de cartões do boleto " + strLine.NossoNumero;
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                }
                                else if (drSp["SP_TYPE"].ToString() == "3")
                                {
                                    // Somente Crédito Financeiro, sem pedido atrelado somente crédito financeiro na conta corrente do prov

                                    decimal prvID = Convert.ToDecimal(drSp["PRV_ID"]);
                                    decimal spValorBoleto = Convert.ToDecimal(drSp["SP_VALORBOLETO"]);

                                    RechargeProviderAccountMt rpAccountMt = new RechargeProviderAccountMt(prvID, gTransaction);
                                    // Only a credit is written. No order is paid, no status is
                                    // changed and no slip dates are set.
                                    rpAccountMt.Credit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, "RETORNO BANCÁRIO-REF CRED.");
                                    message = "Créditos financeiros, sem pedido atrelado";
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                }
                                else if (drSp["SP_TYPE"].ToString() == "2")
                                {
                                    // Existe pedido de cartões e pedidos de recarga associados

                                    message = "Pedido de cartões e pedidos de recarga no mesmo boleto";
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));

                                    decimal prvID = Convert.ToDecimal(drSp["PRV_ID"]);
                                    decimal romTransID = Convert.ToDecimal(drSp["SP_ROMTRANID"]);
                                    decimal cardTranID = Convert.ToDecimal(drSp["COM_ID"]);
                                    decimal spValorBoleto = Convert.ToDecimal(drSp["SP_VALORBOLETO"]);

                                    // The card order is loaded only for its COM_VALUE in the
                                    // comparison below, and for Release when the values match.
                                    CardOrdermt orderMt = new CardOrdermt(cardTranID);

                                    List<DBItem> sAMaxParams = new List<DBItem>();
                                    sAMaxParams.Add(new DBItem("PRV_ID", prvID));
                                    sAMaxParams.Add(new DBItem("ROM_TRANID", romTransID));
                                    // NextValue returns max+1, so subtracting 1 selects the latest
                                    // existing sequence of the order.
                                    decimal romSeq = Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", gTransaction, sAMaxParams) - 1;

                                    Order sysPayment = null;
                                    // Loads the recharge order at its latest sequence.
                                    // SetOuterTransaction then gives it gTransaction.
                                    sysPayment = new Order(gTransaction, prvID, romTransID, romSeq);
                                    sysPayment.SetOuterTransaction(gTransaction);

                                    RechargeProviderAccountMt rpAccountMt = new RechargeProviderAccountMt(prvID, gTransaction);
                                    // The credit is written before the value check, so an order
                                    // flagged Inconsistent below still leaves the paid amount
                                    // credited to the provider.
                                    rpAccountMt.Credit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, "RETORNO BANCÁRIO-REF. PEDIDO " + sysPayment.ROM_RECEIPTNBR, romTransID);

                                    SelectCommand cRes = new SelectCommand(QUERYSCHEDULEDPAYMENTSSP_VALORBOLETO);
                                    cRes.Fields.Add("PRV_ID", sysPayment.ProviderID);
                                    cRes.Fields.Add("SP_ROMTRANID", sysPayment.TransactionID);

                                    decimal _valorboleto_VT = 0;
                                    object value = cRes.ReturnScalar(gTransaction);
                                    if (value != DBNull.Value) _valorboleto_VT = Convert.ToDecimal(value);

                                    // Expected recharge value is the active-order balance plus the
                                    // admin tax plus the active slip value. Unlike
                                    // ProcessReturnToRechargeOrder, no ISS amount is subtracted
                                    // here.
                                    decimal paymentValue = sysPayment.ReturnBalanceActiveOrders(gTransaction) + sysPayment.ROM_ADMINTAX + _valorboleto_VT;

                                    // Atualiza a data de pagamento e crédito
                                    dbCommand = new UpdateCommand("SCHEDULEDPAYMENTS");
                                    // Payment and credit dates are stored on the slip whatever the
                                    // outcome of the comparison below.
                                    dbCommand.Fields.Add("SP_DTPAYMENT", strLine.DataPagamento);
                                    dbCommand.Fields.Add("SP_DTCREDIT", strLine.DataCredito);
                                    dbCommand.Condition = "WHERE SP_NN = <<SP_NN AND BK_ID = <<BK_ID";
                                    dbCommand.Conditions.Add("SP_NN", strLine.NossoNumero);
                                    dbCommand.Conditions.Add("BK_ID", bankId);
                                    dbCommand.Execute(gTransaction);

                                    // An order that is not New is credited and gets slip dates,
                                    // but it is neither paid nor flagged Inconsistent.
                                    if (sysPayment.Status == OrderStatusType.New)
                                    {
                                        // The card order value plus the recharge total must equal
                                        // the paid amount exactly. Any difference flags the order
                                        // Inconsistent and moves no money out of the provider
                                        // account.
                                        if ((orderMt.COM_VALUE + paymentValue) != strLine.ValorPago)
                                        {
                                            // Atualiza status do pedido para aguardando verificação
                                            Order.Update(gTransaction, sysPayment, gRegUser, OrderStatusType.Inconsistent);
                                            message = "Atualiza o status do pedido para aguardando verificação";
                                            sequence++;
                                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                        }
                                        else
                                        {
                                            // When the values match, the card order is released,
                                            // the paid amount is debited against the recharge
                                            // order, the admin tax is posted and the system-owner
                                            // balance is paid before the status becomes Pay.
                                            orderMt.Release();

                                            rpAccountMt.Debit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, strLine.NossoNumero.ToString(), romTransID, false);
                                            Pos_TranMtAdminTax tMtAdminTax = new Pos_TranMtAdminTax();
                                            tMtAdminTax.AddToAccount(gRegUser, sysPayment.ROM_ADMINTAX, sysPayment, gTransaction);

                                            Systemowneraccount.PayBalance(gTransaction, sysPayment);

                                            Order.Update(gTransaction, sysPayment, gRegUser, OrderStatusType.Pay);
                                            message = "Paga o pedido do cartão e faz a insersão";
                                            sequence++;
                                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                        }
                                    }
                                }
                                else
                                {
                                    // Somente Pedido de VT

                                    message = "Pagamento do pedido de VT";
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));

                                    decimal prvID = Convert.ToDecimal(drSp["PRV_ID"]);
                                    decimal romTransID = Convert.ToDecimal(drSp["SP_ROMTRANID"]);
                                    decimal spValorBoleto = Convert.ToDecimal(drSp["SP_VALORBOLETO"]);

                                    List<DBItem> sAMaxParams = new List<DBItem>();
                                    sAMaxParams.Add(new DBItem("PRV_ID", prvID));
                                    sAMaxParams.Add(new DBItem("ROM_TRANID", romTransID));
                                    decimal romSeq = Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", gTransaction, sAMaxParams) - 1;

                                    Order sysPayment = null;

                                    // Same latest-sequence lookup as the mixed branch: NextValue
                                    // minus 1.
                                    sysPayment = new Order(gTransaction, prvID, romTransID, romSeq);

                                    message = "Verificando dados do Pedido :" + sysPayment.ROM_RECEIPTNBR;
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));

                                    LogProcess("4", message);

                                    sysPayment.SetOuterTransaction(gTransaction);

                                    RechargeProviderAccountMt rpAccountMt = new RechargeProviderAccountMt(prvID, gTransaction);

                                    message = "Creditando Valor na Conta Corrente do Provider :" + sysPayment.ProviderID;
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));

                                    LogProcess("4", message);
                                    // As in the mixed branch, the paid amount is credited before
                                    // any check. It stays on the account if the order turns out
                                    // Inconsistent or not New.
                                    rpAccountMt.Credit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, "RETORNO BANCÁRIO-REF. PEDIDO " + sysPayment.ROM_RECEIPTNBR, romTransID);

                                    SelectCommand cRes = new SelectCommand(QUERYSCHEDULEDPAYMENTSSP_VALORBOLETO);
                                    cRes.Fields.Add("PRV_ID", sysPayment.ProviderID);
                                    cRes.Fields.Add("SP_ROMTRANID", sysPayment.TransactionID);

                                    decimal _valorboleto_VT = 0;
                                    object value = cRes.ReturnScalar(gTransaction);
                                    if (value != DBNull.Value) _valorboleto_VT = Convert.ToDecimal(value);

                                    // Expected value is balance plus admin tax plus the active
                                    // slip value. For example, 100 + 2 + 3 = 105 must equal
                                    // ValorPago exactly.
                                    decimal paymentValue = sysPayment.ReturnBalanceActiveOrders(gTransaction) + sysPayment.ROM_ADMINTAX + _valorboleto_VT;

                                    message = "Atualizando como Boleto Pago :" + strLine.NossoNumero;
                                    sequence++;
                                    arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                    LogProcess("4", message);

                                    // Atualiza a data de pagamento e crédito
                                    dbCommand = new UpdateCommand("SCHEDULEDPAYMENTS");
                                    dbCommand.Fields.Add("SP_DTPAYMENT", strLine.DataPagamento);
                                    dbCommand.Fields.Add("SP_DTCREDIT", strLine.DataCredito);
                                    dbCommand.Condition = "WHERE SP_NN = <<SP_NN AND BK_ID = <<BK_ID";
                                    dbCommand.Conditions.Add("SP_NN", strLine.NossoNumero);
                                    dbCommand.Conditions.Add("BK_ID", bankId);
                                    dbCommand.Execute(gTransaction);

                                    if (sysPayment.Status == OrderStatusType.New)
                                    {
                                        // The comparison uses exact equality. With 105.00
                                        // expected, a payment of 105.01 marks the order
                                        // Inconsistent and debits nothing.
                                        if (paymentValue != strLine.ValorPago)
                                        {
                                            Order.Update(gTransaction, sysPayment, gRegUser, OrderStatusType.Inconsistent);
                                            message = "Atualizando pedido para Inconsistente :" + strLine.NossoNumero;
                                            sequence++;
                                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                            LogProcess("4", message);
                                        }
                                        else
                                        {
                                            message = "Debitando Valor na Conta Corrente do Provider :" + sysPayment.ProviderID;
                                            sequence++;
                                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                                            LogProcess("4", message);

                                            // The debit uses the amount paid in cents, which
                                            // equals the expected value at this point because the
                                            // comparison passed.
                                            rpAccountMt.Debit(gTransaction, strLine.ValorPago * 100, "FILE_BANK", 4, 2, strLine.NossoNumero.ToString(), romTransID, false);
                                            message = "Registrando taxa administrativa do pedido.";
                                            LogProcess("4", message);
                                            Pos_TranMtAdminTax tMtAdminTax = new Pos_TranMtAdminTax();
                                            tMtAdminTax.AddToAccount(gRegUser, sysPayment.ROM_ADMINTAX, sysPayment, gTransaction);

                                            // Uses the setting read once before the file loop. It
                                            // applies only to orders paid in this branch.
                                            if (_SPDTPAYMENT == 1)
                                            {
                                                sysPayment.MemoDate = DateTime.Now;
                                            }

                                            message = "Atualizando status do pedido para pago.";
                                            LogProcess("4", message);
                                            Order.Update(gTransaction, sysPayment, gRegUser, OrderStatusType.Pay);
                                            message = "Status do pedido atualizado.";
                                            LogProcess("4", message);

                                            Systemowneraccount.PayBalance(gTransaction, sysPayment);
                                        }
                                    }

                                    // TipoPagamento is nullable. When the layout gives no payment
                                    // type, the order's payment type is left unchanged.
                                    if (strLine.TipoPagamento != null)
                                    {
                                        message = "Atualizando tipo de pagamento.";
                                        LogProcess("4", message);
                                        // The payment type is written to the order at SequenceID +
                                        // 1, the sequence after the one loaded above.
                                        Order sysPaymentTest = new Order(gTransaction, sysPayment.ProviderID, sysPayment.TransactionID, (sysPayment.SequenceID + 1));
                                        // The nullable value is cast directly, which is safe only
                                        // inside this null check.
                                        Order.Update_Payment_Type(gTransaction, sysPaymentTest, (Decimal)strLine.TipoPagamento);
                                    }

                                    message = "Pedido pago com sucesso.";
                                    LogProcess("4", message);
                                }
                            }
                            message = "Registro processado";
                            sequence++;
                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                            // Every line that reaches this point is marked 'A'. That includes
                            // lines whose occurrence was not valid, whose order was flagged
                            // Inconsistent, or whose order was not New.
                            dbCommand = new UpdateCommand("RETURNFILESDT");
                            dbCommand.Fields.Add("RFD_STATUS", "A");
                            dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                            dbCommand.Conditions.Add("RFM_FILENAME", fileName);
                            dbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                            dbCommand.Conditions.Add("RFD_ID", itensProvider);
                            dbCommand.Execute(gTransaction);

                            // A forced collection runs after each line, for every line in the
                            // file.
                            GC.Collect();
                        }
                        catch (Exception Err)
                        {
                            // The error goes to the Windows Application event log under the
                            // application's event source, which is created on first use when it
                            // does not exist yet.
                            EventLog eventLog = new EventLog();
                            eventLog.Source = "VTWeb";
                            // An exception thrown inside this catch is not handled per line. It
                            // reaches the outer catch and ends the whole method.
                            if (!EventLog.SourceExists("VTWeb"))
                                EventLog.CreateEventSource("VTWeb", "Application");
                            eventLog.WriteEntry("[WebAdmin] Erro no processamento de retorno bancário: " + Err.Message, EventLogEntryType.Error);
                            message = "Erro no processamento";
                            sequence++;
                            arr.Add(FormatLogMessage(sequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                            // A line that threw is marked 'N' inside gTransaction, and the loop
                            // then goes on to the stop check and the next line.
                            UpdateCommand dbCommand = new UpdateCommand("RETURNFILESDT");
                            dbCommand.Fields.Add("RFD_STATUS", "N");
                            dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                            dbCommand.Conditions.Add("RFM_FILENAME", fileName);
                            dbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                            dbCommand.Conditions.Add("RFD_ID", itensProvider);
                            dbCommand.Execute(gTransaction);
                        }

                        // The stop check runs after every line. With status 1 the work so far is
                        // committed; with 2 it is rolled back. Either way the file row keeps
                        // status 'W'.
                        if (RunningServices.GetStatus(LOG_ID) != 4)
                        {
                            if (RunningServices.GetStatus(LOG_ID) == 1)
                                gTransaction.Commit();
                            else if (RunningServices.GetStatus(LOG_ID) == 2)
                                gTransaction.Rollback();
                            LogProcess("1", "Processo parado manualmente");
                            if (RunningServices.GetStatus(LOG_ID) == 1)
                                ErrorLog("P");
                            else if (RunningServices.GetStatus(LOG_ID) == 2)
                                ErrorLog("R");
                            return;
                        }
                    }

                    message = "Finaliza o processo, o arquivo e status alterado para processado";
                    sequence++;
                    arr.Add(FormatLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                    // The file is marked 'A' even when some of its lines ended as 'E' or 'N'.
                    UpdateCommand fileDbCommand = new UpdateCommand("RETURNFILESMT");
                    fileDbCommand.Fields.Add("RFM_STATUSFILE", "A");
                    fileDbCommand.Fields.Add("RFM_PROCESSDATE", DateTime.Now);
                    fileDbCommand.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR";
                    fileDbCommand.Conditions.Add("RFM_FILENAME", fileName);
                    fileDbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                    fileDbCommand.Execute(gTransaction);
                }

                // The normal path itself never commits or rolls back gTransaction. Only the stop
                // branches here and inside the loops call Commit or Rollback.
                if (RunningServices.GetStatus(LOG_ID) != 4)
                {
                    if (RunningServices.GetStatus(LOG_ID) == 1)
                        gTransaction.Commit();
                    else if (RunningServices.GetStatus(LOG_ID) == 2)
                        gTransaction.Rollback();
                    LogProcess("1", "Processo parado manualmente");
                    if (RunningServices.GetStatus(LOG_ID) == 1)
                        ErrorLog("P");
                    else if (RunningServices.GetStatus(LOG_ID) == 2)
                        ErrorLog("R");
                    return;
                }

                message = "Processo Finalizado";
                sequence++;
                arr.Add(FormatLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message));
                // WriteLogFile is given the last file's name. It swallows every failure, including
                // a null name when there were no pending files.
                WriteLogFile(fileName, arr);
                // Every collected entry becomes one RUNNINGSERVICESEXEC row keyed by LOG_ID.
                InsertLogDB(LOG_ID, arr, fileName);
                // Clearing the list has no effect beyond this call, because arr is local to the
                // method.
                arr.Clear();

            }
            catch (Exception pError)
            {
                // Only the message is kept; the original exception type and stack trace are
                // dropped.
                throw (new Exception(pError.Message));
            }
        }

        /// <summary>
        /// Pays a recharge order through the C# account methods. If the order already has a
        /// provider-account debit, only the payment method is updated and an invoice is issued.
        /// Otherwise the order is credited, and then paid only when the paid amount covers the
        /// expected value and the order is New. Short or over payments return Inconsistency.
        /// </summary>
        private ReturnFilesDt.ReturnFilesDtStatus ProcessReturnToRechargeOrder(int pSequence, int pItemIndex, RunningServicesExec pRunningServExec, DataRow pRowSp, CNAB400File.CNAB400Line pBankLine, decimal pBankId, decimal pPmCode, Transaction pTransaction)
        {

            string message;
            // An SP_DTPAYMENT setting of 1 makes a successful payment stamp MemoDate with the
            // current time.
            decimal configReffSP = Convert.ToDecimal(Settings.ReturnSPValue("SP_DTPAYMENT", "VTWEB"));

            message = "Pagamento do pedido de VT";
            // pSequence is a by-value copy, so these increments only order this method's own log
            // entries. The caller's counter does not move.
            pSequence++;
            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

            decimal prvID = Convert.ToDecimal(pRowSp["PRV_ID"]);
            decimal romTransID = Convert.ToDecimal(pRowSp["SP_ROMTRANID"]);
            // A null slip value counts as 0 here. ProcessReturnFile converts the same column
            // without that guard.
            decimal spValorBoleto = (pRowSp["SP_VALORBOLETO"] == DBNull.Value ? 0 : Convert.ToDecimal(pRowSp["SP_VALORBOLETO"]));
            // ISS service-fee amount tied to the slip id. It is subtracted from the expected value
            // further down.
            decimal spServicFeeValue = new ScheduledPaymentsXRechTaxesDt().ReturnISS(Convert.ToDecimal(pRowSp["SP_ID"]));

            List<DBItem> sAMaxParams = new List<DBItem>();
            sAMaxParams.Add(new DBItem("PRV_ID", prvID));
            sAMaxParams.Add(new DBItem("ROM_TRANID", romTransID));
            decimal romSeq = Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", pTransaction, sAMaxParams) - 1;

            // Recupera o codigo do emissor.
            decimal romMissuser = Decimal.Parse(SystemParameters.PROVIDERMISSUERS);

            // PROVIDERMISSUERS must parse as a decimal. Decimal.Parse throws otherwise, and that
            // exception reaches ProcessReturnFileDt's catch, which rolls the line back.
            Order sysPayment = new Order(pTransaction, prvID, romTransID, romSeq, romMissuser);

            message = "Verificando dados do Pedido :" + sysPayment.ROM_RECEIPTNBR;
            pSequence++;
            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

            LogProcess("4", message);

            // The order is given pTransaction, so its updates belong to the line's transaction
            // that ProcessReturnFileDt commits or rolls back.
            sysPayment.SetOuterTransaction(pTransaction);

            // One account object handles every credit, debit and payment-method update of this
            // call for the provider.
            RechargeProviderAccountMt rpAccountMt = new RechargeProviderAccountMt(prvID, pTransaction);

            // verifica se este pedido já está pago/processado
            string querySQLCheckPaymentOrder = @"SELECT
                                                        RPAD.RPAD_TRANID, RPAD.PRV_ID, RPPD.PM_CODE
                                                    FROM
                                                        RECHARGEPROVIDERACCOUNTDT RPAD INNER JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD ON RPPD.RPAD_TRANID = RPAD.RPAD_TRANID AND RPAD.PRV_ID = RPPD.PRV_ID
                                                                                    
                                                    WHERE
                                                        RPAD.PRV_ID = >>PRV_ID
                                                    AND
                                                        RPAD.RPAD_ROMTRANID = >>RPAD_ROMTRANID
                                                        AND RPAD.RPAD_DC = 'D'";

            // The already-paid check runs on a new database object rather than pTransaction, so
            // debits written earlier in the same uncommitted line transaction are not visible to
            // it.
            SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), querySQLCheckPaymentOrder);

            query.AddParameter("PRV_ID", prvID);
            query.AddParameter("RPAD_ROMTRANID", romTransID);

            DataTable ptPayOrder = query.ExecuteDataTable();

            // An existing debit for this order means it was already paid. Crediting again would
            // double the provider balance, so the method returns before any credit.
            if (ptPayOrder.Rows.Count > 0)
            {
                message = string.Format("Pedido {0} está com status '{1}'. Forma de pagamento será atualizada.", romTransID.ToString(), sysPayment.Status.ToString());
                pSequence++;
                pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

                // O recarga ja esta como pago atualza o pagamento. caso contrario vai ate o ELSE para liberar o pedido.
                rpAccountMt.UpdatePMCodeByRomTranId(romTransID, pPmCode, prvID, Convert.ToDecimal(ptPayOrder.Rows[0]["RPAD_TRANID"]), pTransaction);

                // The RPS number is drawn from the sequence before the ENABLENFE check, so one
                // number is used up on every already-paid order even when invoicing is off.
                decimal romRPSNumber = CYREVIA.Mercury.Library.DataBase.Sequence.GetNextValue("INV_RPSNUMBERSEQUENCE");
                if (!string.IsNullOrEmpty(SystemParameters.ENABLENFE) && SystemParameters.ENABLENFE == "1")
                {
                    string xmlResult = Invoice.CreateInvoiceTx2Data(sysPayment, pTransaction, romRPSNumber);
                    Invoice.InsertInvoice(pTransaction, sysPayment, romRPSNumber, xmlResult);
                }

                // An already-paid order returns Sucessful without checking its status or the
                // amount paid.
                return ReturnFilesDt.ReturnFilesDtStatus.Sucessful;
            }

            SelectCommand cRes = new SelectCommand(QUERYSCHEDULEDPAYMENTSSP_VALORBOLETO);
            cRes.Fields.Add("PRV_ID", sysPayment.ProviderID);
            cRes.Fields.Add("SP_ROMTRANID", sysPayment.TransactionID);
            decimal _valorboleto_VT = new decimal(0);
            // When the scalar is DBNull, the slip value stays 0.
            object value = cRes.ReturnScalar(pTransaction);
            if (value != DBNull.Value)
                _valorboleto_VT = Convert.ToDecimal(value);
            // Expected value is the active-order balance plus the admin fee plus the slip value,
            // minus the service-fee ISS. For example, 100 + 2 + 3 - 1 = 104.
            decimal paymentValue = sysPayment.ReturnBalanceActiveOrders(pTransaction) + sysPayment.ROM_ADMINTAX + _valorboleto_VT - spServicFeeValue;

            message = "Creditando Valor na Conta Corrente do Provider :" + sysPayment.ProviderID;
            pSequence++;
            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
            LogProcess("4", message);

            // PDCODERETURNBANK is passed to every Credit and Debit call below, next to pPmCode.
            decimal pmCodeReturnBank = Convert.ToDecimal(Settings.ReturnSPValue("PDCODERETURNBANK"));

            // The account entry date is the current time, unless USEDAYPAYTORPADDATE is "1" and
            // the line carries a payment date other than DateTime.MinValue.
            DateTime dbPGDate = DateTime.Now;

            if (Settings.ReturnSPValue("USEDAYPAYTORPADDATE") == "1")
            {
                if (pBankLine != null)
                {
                    if (pBankLine.DataPagamento != DateTime.MinValue)
                        dbPGDate = pBankLine.DataPagamento;
                }
            }

            // An overpayment is credited in two entries: the excess under its own description,
            // then the order value linked to romTransID. For example, 110 paid against 104 gives
            // credits of 6 and 104 (600 and 10400 in cents).
            if (pBankLine.ValorPago > paymentValue)
            {
                rpAccountMt.Credit(pTransaction, (pBankLine.ValorPago - paymentValue) * 100, gRegUser, pPmCode, pmCodeReturnBank, "VL. PG A MAIOR. RET. BANC-REF. PEDIDO " + sysPayment.ROM_RECEIPTNBR);
                rpAccountMt.Credit(pTransaction, paymentValue * 100, gRegUser, pPmCode, pmCodeReturnBank, "RETORNO BANCÁRIO-REF. PEDIDO " + sysPayment.ROM_RECEIPTNBR, romTransID, dbPGDate);
            }
            else
            {
                // A short or exact payment is credited as paid, in cents, and linked to the order.
                // For example, 100 paid becomes a credit of 10000.
                rpAccountMt.Credit(pTransaction, pBankLine.ValorPago * 100, gRegUser, pPmCode, pmCodeReturnBank, "RETORNO BANCÁRIO-REF. PEDIDO " + sysPayment.ROM_RECEIPTNBR, romTransID, dbPGDate);
            }

            // Payment and credit dates are stored on the slip only when the order is fully
            // covered. A short payment leaves them unset.
            if (pBankLine.ValorPago >= paymentValue)
            {
                message = "Atualizando como Boleto Pago :" + pBankLine.NossoNumero;
                pSequence++;
                pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                LogProcess("4", message);

                // Atualiza a data de pagamento e crédito
                UpdateCommand dbCommand = new UpdateCommand("SCHEDULEDPAYMENTS");
                dbCommand.Fields.Add("SP_DTPAYMENT", pBankLine.DataPagamento);
                dbCommand.Fields.Add("SP_DTCREDIT", pBankLine.DataCredito);
                dbCommand.Condition = "WHERE SP_NN = <<SP_NN AND BK_ID = <<BK_ID";
                dbCommand.Conditions.Add("SP_NN", pBankLine.NossoNumero);
                dbCommand.Conditions.Add("BK_ID", pBankId);
                dbCommand.Execute(pTransaction);
            }

            // Starts as Sucessful. Only a short payment, an overpayment or a non-New order change
            // it to Inconsistency.
            ReturnFilesDt.ReturnFilesDtStatus result = ReturnFilesDt.ReturnFilesDtStatus.Sucessful;

            // The order status is checked only after the credit has been written, so every branch
            // below leaves the paid amount credited.
            if (sysPayment.Status == OrderStatusType.New)
            {
                if (pBankLine.ValorPago < paymentValue)
                {
                    // Example: with 104 expected and 100 paid, the order becomes Inconsistent and
                    // nothing is debited. The 100 credited above stays on the provider account,
                    // and the slip keeps no payment dates.
                    Order.Update(pTransaction, sysPayment, gRegUser, OrderStatusType.Inconsistent);
                    message = string.Format("Valor pago no boleto (nosso número = {0}) menor que o valor do pedido (ROMTRANID = {1}).", pBankLine.NossoNumero, romTransID);
                    pSequence++;
                    pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

                    result = ReturnFilesDt.ReturnFilesDtStatus.Inconsistency;

                    LogProcess("4", message);
                }
                else
                {
                    message = "Debitando Valor na Conta Corrente do Provider :" + sysPayment.ProviderID;
                    pSequence++;
                    pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                    LogProcess("4", message);
                    // The debit equals the expected value, not the amount paid, so any excess
                    // stays as a credit in the provider account.
                    rpAccountMt.Debit(pTransaction, paymentValue * 100, gRegUser, pPmCode, pmCodeReturnBank, pBankLine.NossoNumero.ToString(), romTransID, null, false, dbPGDate);

                    message = "Registrando taxa administrativa do pedido.";
                    LogProcess("4", message);
                    Pos_TranMtAdminTax tMtAdminTax = new Pos_TranMtAdminTax();
                    // The admin tax is posted from the order's ROM_ADMINTAX, inside the same
                    // transaction as the debit.
                    tMtAdminTax.AddToAccount(gRegUser, sysPayment.ROM_ADMINTAX, sysPayment, pTransaction);

                    if (configReffSP == 1)
                    {
                        sysPayment.MemoDate = DateTime.Now;
                    }

                    message = "Atualizando status do pedido para pago.";
                    LogProcess("4", message);
                    // MemoDate, when set above, must be assigned before this update for it to be
                    // saved with the Pay status.
                    Order.Update(pTransaction, sysPayment, gRegUser, OrderStatusType.Pay);
                    message = "Status do pedido atualizado.";
                    LogProcess("4", message);

                    // Runs after the order status change, still inside pTransaction.
                    Systemowneraccount.PayBalance(pTransaction, sysPayment);

                    // Overpaid orders are still paid and released, but the line is reported as
                    // Inconsistency so the excess gets reviewed.
                    if (pBankLine.ValorPago > paymentValue)
                    {
                        message = string.Format("Valor pago no boleto (nosso número = {0}) maior que o valor do pedido (ROMTRANID = {1}).", pBankLine.NossoNumero, romTransID);
                        pSequence++;
                        pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                        result = ReturnFilesDt.ReturnFilesDtStatus.Inconsistency;
                        LogProcess("4", message);
                    }
                }
            }
            else
            {
                // A non-New order is still credited above, so the paid amount stays on the
                // provider account with no debit and the line reports Inconsistency.
                message = "Status do pedido inválido = " + sysPayment.Status + ". Para realizar o pagamento, é preciso que o pedido contenha o status N (novo).";
                pSequence++;
                pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                LogProcess("3", message);
                result = ReturnFilesDt.ReturnFilesDtStatus.Inconsistency;
            }

            // Runs whatever the outcome above, including for Inconsistent and non-New orders.
            if (pBankLine.TipoPagamento != null)
            {
                message = "Atualizando tipo de pagamento = " + pBankLine.TipoPagamento;
                pSequence++;
                pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                // Unlike the older flow, the payment type is written to the current sequence of
                // the order.
                Order sysPaymentTest = new Order(pTransaction, sysPayment.ProviderID, sysPayment.TransactionID, sysPayment.SequenceID);
                Order.Update_Payment_Type(pTransaction, sysPaymentTest, (Decimal)pBankLine.TipoPagamento);
            }

            message = "Pedido pago com sucesso.";
            LogProcess("4", message);

            // Returns Sucessful or Inconsistency. Errors reach the caller only as exceptions.
            return result;
        }

        /// <summary>
        /// Runs the WADM_PROCESSPAYMENTBILLET procedure. Parameters are added by position, and the
        /// code reads P_RESULT at index 1 and P_RESULT_MSG at index 2, so their order must not
        /// change. The procedure's result maps as 0 to Sucessful, 1 to Error, and any other value
        /// to Inconsistency. A transaction is committed or rolled back here only when one was not
        /// passed in.
        /// </summary>
        private ReturnFilesDt.ReturnFilesDtStatus ProcessPaymentBillet(decimal pP_BK_ID, string pP_SP_NN, decimal pP_PAYMENTVALUE,
            DateTime pP_PAYMENTDATE, decimal? pP_PAYMENTTYPE, DateTime pP_CREDITDATE, decimal pP_PM_CODE, string pP_REGUSER,
            bool pP_RELEASEORDER, decimal pP_RSR_ID, Transaction pTransaction, out string pMsgError, bool pProcessFileBank,
            decimal pPaymentInterestValue, decimal pPaymentPenaltyValue, DataRow pRowSp = null)
        {
            IDataParameter param;
            List<IDataParameter> inParams = new List<IDataParameter>();
            SqlQuery sqlComplemento = null;

            Transaction trans;
            // Holds the procedure's numeric result. The catch below also uses 1 for any exception.
            decimal result = 0;
            decimal ordcodeId = 0;
            decimal romTransId = 0;
            string resultMsg = string.Empty;

            Order sysPayment = null;

            // Without a caller transaction a new one is opened here, and it is committed or rolled
            // back before the method returns.
            if (pTransaction == null)
                trans = new Transaction(DataBase.Instance.CreateDatabase());
            else
                trans = pTransaction;

            try
            {
                // SqlQuery is given the procedure name and later run with ExecuteNonQueryProc.
                sqlComplemento = new SqlQuery(trans, "WADM_PROCESSPAYMENTBILLET");

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = "11001";
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Int32;
                param.ParameterName = "P_RESULT";
                param.Direction = System.Data.ParameterDirection.Output;
                param.Value = 0;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)param).Size = 3000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = System.Data.ParameterDirection.Output;
                param.Value = string.Empty;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_BK_ID";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pP_BK_ID;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                ((System.Data.OracleClient.OracleParameter)param).Size = 10;
                param.ParameterName = "P_SP_NN";
                param.Direction = System.Data.ParameterDirection.Input;
                // pP_SP_NN must be numeric text. Convert.ToDecimal throws otherwise, and the catch
                // turns that into Error.
                param.Value = Convert.ToDecimal(pP_SP_NN);
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                ((System.Data.OracleClient.OracleParameter)param).Size = 10;
                param.ParameterName = "P_PAYMENTVALUE";
                param.Direction = System.Data.ParameterDirection.Input;
                // The paid value goes to the procedure in currency units, not in cents as in the
                // C# account calls.
                param.Value = pP_PAYMENTVALUE;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.DateTime;
                param.ParameterName = "P_PAYMENTDATE";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pP_PAYMENTDATE;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_PAYMENTTYPE";
                param.Direction = System.Data.ParameterDirection.Input;
                // A missing payment type is sent as DBNull instead of 0.
                if (pP_PAYMENTTYPE != null)
                    param.Value = pP_PAYMENTTYPE;
                else
                    param.Value = System.DBNull.Value;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.DateTime;
                param.ParameterName = "P_CREDITDATE";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pP_CREDITDATE;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_PM_CODE";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pP_PM_CODE;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)param).Size = 20;
                param.ParameterName = "P_REGUSER";
                param.Direction = System.Data.ParameterDirection.Input;
                // P_REGUSER is cut to 20 characters to fit the declared parameter size.
                param.Value = (pP_REGUSER.Length > 20 ? pP_REGUSER.Substring(0, 20) : pP_REGUSER);
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_RELEASEORDER";
                param.Direction = System.Data.ParameterDirection.Input;
                // Booleans are sent as Number 1 or 0. The same applies to P_PROCESSFILEBANK.
                param.Value = (pP_RELEASEORDER ? 1 : 0);
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_RSR_ID";
                param.Direction = System.Data.ParameterDirection.Input;
                // Ties the procedure's work to this run's RUNNINGSERVICES id.
                param.Value = pP_RSR_ID;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_PROCESSFILEBANK";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = (pProcessFileBank ? 1 : 0);
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_PAYMENTINTERESTVALUE";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pPaymentInterestValue;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_PAYMENTPENALTYVALUE";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pPaymentPenaltyValue;
                inParams.Add(param);

                sqlComplemento.Parameters.AddRange(inParams);

                sqlComplemento.ExecuteNonQueryProc();
                // A missing or non-numeric result throws in Convert.ToDecimal, and the catch maps
                // that to Error.
                result = Convert.ToDecimal(sqlComplemento.Parameters[1].Value);
                pMsgError = sqlComplemento.Parameters[2].Value.ToString();
                // An invoice is created only after the procedure has run and ENABLENFE is "1".
                // When OD_ID is present the master order is used; otherwise the recharge order
                // from SP_ROMTRANID is used. An invoice exception turns the result into Error.
                if (!string.IsNullOrEmpty(SystemParameters.ENABLENFE) && SystemParameters.ENABLENFE == "1")
                {
                    // An invoice is attempted whatever the procedure returned, including error
                    // codes, as long as no exception has been thrown so far.
                    if (pRowSp != null && (pRowSp["OD_ID"] != DBNull.Value || pRowSp["SP_ROMTRANID"] != DBNull.Value))
                    {
                        // OD_ID takes precedence. When it is present, romTransId stays 0, which
                        // selects the master-order constructor below.
                        if (pRowSp["OD_ID"] != DBNull.Value && pRowSp["OD_ID"] != null)
                            ordcodeId = Convert.ToDecimal(pRowSp["OD_ID"]);
                        else
                            romTransId = Convert.ToDecimal(pRowSp["SP_ROMTRANID"]);

                        //Recupera o codigo do emissor.
                        int romMissuser = Int32.Parse(SystemParameters.PROVIDERMISSUERS);
                        decimal romRPSNumber = CYREVIA.Mercury.Library.DataBase.Sequence.GetNextValue("INV_RPSNUMBERSEQUENCE");
                        // A non-zero ordcodeId with a zero romTransId selects the master order.
                        // Otherwise the recharge order is built from romTransId and the row's
                        // PRV_ID.
                        if (ordcodeId != 0 && romTransId == 0)
                        {
                            sysPayment = new Order(ordcodeId, pTransaction, romMissuser);
                        }
                        else
                        {
                            sysPayment = new Order(romTransId, Convert.ToDecimal(pRowSp["PRV_ID"]), pTransaction, romMissuser);
                        }
                        // The invoice XML is created and inserted inside pTransaction.
                        string xmlResult = Invoice.CreateInvoiceTx2Data(sysPayment, pTransaction, romRPSNumber);
                        Invoice.InsertInvoice(pTransaction, sysPayment, romRPSNumber, xmlResult);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from the procedure or the invoice step, is reported as
                // result 1 (Error), and its message replaces the procedure's.
                result = 1;
                pMsgError = e.Message;
            }

            // Only result 0 is success. For example, a procedure result of 2 rolls back an owned
            // transaction and returns Inconsistency.
            if (result == 0)
            {
                // A caller's transaction is left open for the caller to commit or roll back,
                // whatever the outcome.
                if (pTransaction == null)
                    trans.Commit();
                return ReturnFilesDt.ReturnFilesDtStatus.Sucessful;
            }
            else
            {
                if (pTransaction == null)
                    trans.Rollback();
                if (result == 1)
                    return ReturnFilesDt.ReturnFilesDtStatus.Error;
                else //result == 2
                    return ReturnFilesDt.ReturnFilesDtStatus.Inconsistency;
            }
        }

        /// <summary>
        /// Runs the WADM_RETURNDELIVERYFILEBANK procedure to record a slip delivery status. On
        /// success, input status 2 maps to Received, 4 to Rejected, 5 to Canceled, and any other
        /// value to Sucessful. Any failure returns Error.
        /// </summary>
        private ReturnFilesDt.ReturnFilesDtStatus ProcessReturnDeliveryFileBank(decimal pP_BK_ID, string pP_SP_NN, int pP_STATUS, string pP_CODREJECT, Transaction pTransaction, out string pMsgError)
        {
            IDataParameter param;
            List<IDataParameter> inParams = new List<IDataParameter>();
            SqlQuery sqlComplemento = null;

            Transaction trans;
            // Replaced after a successful call by the status mapped from pP_STATUS.
            ReturnFilesDt.ReturnFilesDtStatus result = ReturnFilesDt.ReturnFilesDtStatus.Sucessful;
            decimal resultNumber = 0;
            string resultMsg = string.Empty;

            // The transaction is handled as in ProcessPaymentBillet: a new one is opened and
            // finished here only when the caller passes none.
            if (pTransaction == null)
                trans = new Transaction(DataBase.Instance.CreateDatabase());
            else
                trans = pTransaction;

            try
            {
                sqlComplemento = new SqlQuery(trans, "WADM_RETURNDELIVERYFILEBANK");

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = "11001";
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Int32;
                param.ParameterName = "P_RESULT";
                param.Direction = System.Data.ParameterDirection.Output;
                param.Value = 0;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)param).Size = 3000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = System.Data.ParameterDirection.Output;
                param.Value = string.Empty;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_BK_ID";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = pP_BK_ID;
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_SP_NN";
                param.Direction = System.Data.ParameterDirection.Input;
                // pP_SP_NN must be numeric text, or the catch turns the conversion failure into
                // Error.
                param.Value = Convert.ToDecimal(pP_SP_NN);
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.Number;
                param.ParameterName = "P_STATUS";
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = Convert.ToDecimal(pP_STATUS);
                inParams.Add(param);

                param = sqlComplemento.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)param).OracleType = System.Data.OracleClient.OracleType.VarChar;
                param.ParameterName = "P_CODREJECT";
                param.Direction = System.Data.ParameterDirection.Input;
                // Carries the rejection reason parsed from the bank line, passed as text.
                param.Value = pP_CODREJECT;
                inParams.Add(param);

                sqlComplemento.Parameters.AddRange(inParams);

                // No invoice or other follow-up runs here. Only the procedure's own work is done.
                sqlComplemento.ExecuteNonQueryProc();
                resultNumber = Convert.ToDecimal(sqlComplemento.Parameters[1].Value);
                pMsgError = sqlComplemento.Parameters[2].Value.ToString();
            }
            catch (Exception e)
            {
                resultNumber = 1;
                pMsgError = e.Message;
            }

            // A non-zero result discards pP_STATUS and returns Error, so a failed delivery update
            // never reports Received, Rejected or Canceled.
            if (resultNumber == 0)
            {
                if (pTransaction == null)
                    trans.Commit();
                switch (pP_STATUS)
                {
                    case 2:
                        result = ReturnFilesDt.ReturnFilesDtStatus.Received;
                        break;
                    case 4:
                        result = ReturnFilesDt.ReturnFilesDtStatus.Rejected;
                        break;
                    case 5:
                        result = ReturnFilesDt.ReturnFilesDtStatus.Canceled;
                        break;
                    default:
                        result = ReturnFilesDt.ReturnFilesDtStatus.Sucessful;
                        break;
                }
                return result;
            }
            else
            {
                if (pTransaction == null)
                    trans.Rollback();
                return ReturnFilesDt.ReturnFilesDtStatus.Error;
            }
        }

        /// <summary>
        /// Pays a master order (OD_ID) through OrderMt.Pay, with the amount in cents. Pay returning
        /// false becomes Inconsistency for value or status mismatches and Error otherwise. An
        /// invoice is issued only after a successful payment.
        /// </summary>
        private ReturnFilesDt.ReturnFilesDtStatus ProcessReturnToOrder(int pSequence, int pItemIndex, RunningServicesExec pRunningServExec, DataRow pRowSp, CNAB400File.CNAB400Line pBankLine, decimal pBankId, decimal pPmCode, Transaction pTransaction)
        {
            // Stays Sucessful unless OrderMt.Pay returns false.
            ReturnFilesDt.ReturnFilesDtStatus result = ReturnFilesDt.ReturnFilesDtStatus.Sucessful;

            try
            {
                OrderMt order = new OrderMt();
                ScheduledPayments sp = new ScheduledPayments();
                // Passed by ref so that Pay can report why it refused. It starts at None.
                ScheduledPayments.InconsistencyType inconsistencyType = ScheduledPayments.InconsistencyType.None;

                // The paid amount goes in cents, PDCODERETURNBANK is passed as the setting's text,
                // and pPmCode is converted to text.
                if (!order.Pay(
                            pTransaction,
                            Convert.ToDecimal(pRowSp["OD_ID"]),
                            (pBankLine.ValorPago * 100),
                            Settings.ReturnSPValue("PDCODERETURNBANK"),
                            pPmCode.ToString(),
                            pBankLine.NossoNumero,
                            ref inconsistencyType,
                            sp,
                            pRowSp,
                            pRunningServExec,
                            pSequence,
                            pItemIndex,
                            gRegUser,
                            pBankLine,
                            pBankId,
                            true))
                {
                    // When Pay returns false and leaves inconsistencyType at None or another kind,
                    // the line becomes Error.
                    if (inconsistencyType == ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder
                       || inconsistencyType == ScheduledPayments.InconsistencyType.PaidValueMoreThanValueOrder
                       || inconsistencyType == ScheduledPayments.InconsistencyType.InvalidOrderStatus)
                        result = ReturnFilesDt.ReturnFilesDtStatus.Inconsistency;
                    else
                        result = ReturnFilesDt.ReturnFilesDtStatus.Error;
                }
                else
                {
                    // The caller routes here only with a positive OD_ID, so this check passes on
                    // that path.
                    if (pRowSp != null && pRowSp["OD_ID"] != DBNull.Value)
                    {
                        //Recupera o codigo do emissor.
                        int romMissuser = Int32.Parse(SystemParameters.PROVIDERMISSUERS);
                        // The RPS number and the Order are obtained before the ENABLENFE check, so
                        // both happen even when invoicing is off.
                        decimal romRPSNumber = CYREVIA.Mercury.Library.DataBase.Sequence.GetNextValue("INV_RPSNUMBERSEQUENCE");
                        Order sysPayment = new Order(Convert.ToDecimal(pRowSp["OD_ID"]), pTransaction, romMissuser);
                        if (!string.IsNullOrEmpty(SystemParameters.ENABLENFE) && SystemParameters.ENABLENFE == "1")
                        {
                            string xmlResult = Invoice.CreateInvoiceTx2Data(sysPayment, pTransaction, romRPSNumber);
                            Invoice.InsertInvoice(pTransaction, sysPayment, romRPSNumber, xmlResult);
                        }
                    }
                }
            }
            catch (Exception pError)
            {
                // Rethrowing with "throw pError" resets the stack trace. ProcessReturnFileDt's
                // catch then rolls the line back and marks it Error.
                throw pError;
            }
            return result;
        }

        /// <summary>
        /// Processes one detail line in its own transaction, committed only at the end of the
        /// method. Any exception rolls the line back and writes the Error status and comment
        /// through a separate connection, so that status survives the rollback. The returned status
        /// drives the counters and totals of the caller.
        /// </summary>
        private ReturnFilesDt.ReturnFilesDtStatus ProcessReturnFileDt(DataRow pDrItem, DataRow pRowMt, int pSequence, int pItensCount, int pItemIndex, RunningServicesExec pRunningServExec, string pFILENAME, int pSEQNBR)
        {
            string message;
            int itemId = 0;
            decimal nn;
            string line;
            decimal bankId = 0;
            // Stays null if creating the transaction throws, because the assignment never happens.
            Transaction transAction = null;
            CNAB400File virtualFile = null;
            CNAB400File.CNAB400Line strLine = null;
            UpdateCommand dbCommand;
            SelectCommand sCom;
            DataRow drSp = null;
            // Used only for the duplicate-hash check below.
            ReturnFilesDt fileDt = new ReturnFilesDt();

            string hashReturnFileDt;
            // Each stage below runs only while result is neither Inconsistency nor Error.
            ReturnFilesDt.ReturnFilesDtStatus result = ReturnFilesDt.ReturnFilesDtStatus.Sucessful;

            bool returnlog = false;

            // A 150-character line is treated as a collection ("arrecadação") record. It loads the
            // "_Arrecadacao.xml" layout and skips the occurrence-code check further down.
            if (pDrItem["RFD_LINE"].ToString().Length == 150) returnlog = true;

            try
            {
                // A new transaction per line, so one line's failure never undoes another line's
                // work.
                transAction = new Transaction(DataBase.Instance.CreateDatabase());

                // Set first so the catch can key its update on it. If this conversion itself
                // fails, itemId stays 0.
                itemId = Convert.ToInt32(pDrItem["RFD_ID"]);
                nn = Convert.ToDecimal(pDrItem["RFD_NN"]);
                line = pDrItem["RFD_LINE"].ToString();

                if (pRowMt["BK_ID"] != null && pRowMt["BK_ID"] != DBNull.Value)
                {
                    bankId = Convert.ToDecimal(pRowMt["BK_ID"]);
                    // With a layout folder configured, the three-argument constructor is used. For
                    // example, bank 33 with a 150-character line loads "033_Arrecadacao.xml" from
                    // that folder.
                    if (String.IsNullOrEmpty(this.gPathLayout))
                    {
                        virtualFile = new CNAB400File(null, String.Format("{000:000}", bankId) + (returnlog ? "_Arrecadacao.xml" : ".xml"));
                    }
                    else
                    {
                        virtualFile = new CNAB400File(null, String.Format("{000:000}", bankId) + (returnlog ? "_Arrecadacao.xml" : ".xml"), this.gPathLayout);
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(this.gPathLayout))
                    {
                        virtualFile = new CNAB400File(null, CNAB400File.GetTemplateName());
                    }
                    else
                    {
                        virtualFile = new CNAB400File(null, CNAB400File.GetTemplateName(), this.gPathLayout);
                    }
                    // A file without BK_ID takes the bank id for the slip lookup from the
                    // BANCOBOLETOS setting.
                    bankId = Convert.ToDecimal(Settings.ReturnSPValue("BANCOBOLETOS", "VTWEB"));
                }

                // The line is parsed again here with this method's own layout, independent of the
                // parse in ProcessReturnFileMt.
                strLine = new CNAB400File.CNAB400Line(line, virtualFile);

                dbCommand = new UpdateCommand("RETURNFILESDT");

                // Duplicate protection: the hash of the raw line is checked against lines already
                // processed. A repeated line is marked Inconsistency, and hashReturnFileDt
                // receives the file it was already seen in. The later steps are then skipped
                // because result is no longer Sucessful.
                if (!fileDt.IsValidToProcessByHash(ReturnFileBank.GenerateHash(pDrItem["RFD_LINE"].ToString()), out hashReturnFileDt))
                {
                    message = string.Format("Registro já processado no arquivo {0}", hashReturnFileDt);
                    pSequence++;
                    pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                    LogProcess("3", message);

                    result = ReturnFilesDt.ReturnFilesDtStatus.Inconsistency;
                }

                // Occurrences listed as ignored skip payment processing entirely. The line is
                // recorded as Received with a confirmation comment in the else branch below.
                if (!virtualFile.IgnoredOccurrences.Contains(strLine.CodigoOcorrencia))
                {
                    // Verificar se código da ocorrência é válido
                    if (result != ReturnFilesDt.ReturnFilesDtStatus.Inconsistency && result != ReturnFilesDt.ReturnFilesDtStatus.Error && returnlog == false)
                    {
                        message = "Verificando Código da Ocorrencia do Banco:(" + strLine.CodigoOcorrencia + ")";
                        pSequence++;
                        pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                        LogProcess("4", message);

                        // Verifica se a ocorrência é válida para processamento, caso contrário adiciona como erro
                        if (!virtualFile.ValidOccurrences.Contains(strLine.CodigoOcorrencia))
                        {
                            // An occurrence outside ValidOccurrences is an Error here, while
                            // ProcessReturnFile still marks such lines processed.
                            result = ReturnFilesDt.ReturnFilesDtStatus.Error;
                            message = string.Format("Código de ocorrência do arquivo de retorno inválido = {0}", strLine.CodigoOcorrencia.ToString());
                            pSequence++;
                            pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                        }
                    }

                    // Each stage runs only while result is still neither Inconsistency nor Error,
                    // so the first failure short-circuits the rest and flows to the final status
                    // update.
                    if (result != ReturnFilesDt.ReturnFilesDtStatus.Inconsistency && result != ReturnFilesDt.ReturnFilesDtStatus.Error)
                    {
                        try
                        {
                            // The lookup runs inside transAction.
                            sCom = new SelectCommand(QUERYSCHEDULEDPAYMENTS);
                            sCom.Fields.Add("SP_NN", strLine.NossoNumero);
                            sCom.Fields.Add("BK_ID", bankId);
                            // ReturnDataRow is expected to throw when no slip matches this "nosso
                            // número" and bank. The catch turns that into an Error status on the
                            // line.
                            drSp = sCom.ReturnDataRow(transAction);

                            string spType = drSp["SP_TYPE"].ToString();
                            message = "Atribuindo os dados do boleto bancário do registro " + (pItemIndex + 1) + "/" + pItensCount;
                            pSequence++;
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                        }
                        catch
                        {
                            message = string.Format("Não foi possível encontrar o boleto referente ao nosso número = {0} ", strLine.NossoNumero);
                            pSequence++;
                            pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                            result = ReturnFilesDt.ReturnFilesDtStatus.Error;
                            dbCommand = new UpdateCommand("RETURNFILESDT");
                            // The status column stores the enum converted to a char, so the enum's
                            // values must stay valid single-character codes.
                            dbCommand.Fields.Add("RFD_STATUS", Convert.ToChar(result));
                            // The comment comes from the error text gathered in pRunningServExec,
                            // which at this point includes the lookup message added just above.
                            dbCommand.Fields.Add("RFD_COMMENT", pRunningServExec.ErrorMessage);
                            dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                            dbCommand.Conditions.Add("RFM_FILENAME", pFILENAME);
                            dbCommand.Conditions.Add("RFM_SEQNBR", pSEQNBR);
                            dbCommand.Conditions.Add("RFD_ID", itemId);
                            // This Error update is repeated with the same values by the final
                            // status update below, because the line goes on to that update after
                            // the catch.
                            dbCommand.Execute(transAction);

                            message = "Registro " + (pItemIndex + 1) + "/" + pItensCount + " corrompido. Não foi possível atribuir os dados do boleto";
                            pSequence++;
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                        }
                    }

                    // Reached only with a slip row in drSp, because every failure above sets
                    // Inconsistency or Error.
                    if (result != ReturnFilesDt.ReturnFilesDtStatus.Inconsistency && result != ReturnFilesDt.ReturnFilesDtStatus.Error)
                    {
                        // The default payment method comes from PMCODERETURNBANK. It is replaced
                        // only when the layout defines ValidPaymentModes and the line carries
                        // either a payment type or a liquidation code. Payment type takes
                        // precedence over the liquidation code.
                        decimal pmCode = 0; // Código do PAYMENTMETHOD
                        pmCode = Convert.ToDecimal(Settings.ReturnSPValue("PMCODERETURNBANK"));

                        // Without ValidPaymentModes, the PMCODERETURNBANK default stays in place
                        // whatever the line carries.
                        if (virtualFile.ValidPaymentModes.Trim() != string.Empty)
                        {
                            if (strLine.TipoPagamento != null)
                            {
                                // Example: ValidPaymentModes "1=10;2=20" with TipoPagamento 2
                                // gives pmCode 20. A type with no entry gives 0, which replaces
                                // the default.
                                pmCode = GetPaymentModeUsed(virtualFile.ValidPaymentModes, strLine.TipoPagamento.ToString());
                            }
                            else if (strLine.CodigoLiquidacao != null)
                            {
                                // Used only when the line has no payment type. Like the overload
                                // above, a missing match returns 0.
                                pmCode = GetPaymentModeUsed(virtualFile.ValidPaymentModes, strLine.CodigoLiquidacao, strLine.CodigoOcorrencia);
                            }
                        }

                        // Decides between the procedure path and the C# paths for both order
                        // kinds. It depends on the payment method resolved above.
                        bool _svLibOrderOnPayment = LibOrderOnPayment(virtualFile, pmCode);
                        string msgError = string.Empty;
                        // ROMBANKFILEBYPROC = "1" forces the stored-procedure path
                        // (ProcessPaymentBillet), whatever the release-order payment modes say.
                        if (Settings.ReturnSPValue("ROMBANKFILEBYPROC", "VTWEB") == "1") _svLibOrderOnPayment = true;

                        // Slips tied to a recharge order (SP_ROMTRANID > 0) are checked before
                        // master orders (OD_ID > 0). A slip with neither leaves result as
                        // Sucessful without any payment.
                        if (!string.IsNullOrEmpty(drSp["SP_ROMTRANID"].ToString()) && Convert.ToDecimal(drSp["SP_ROMTRANID"]) > 0)
                        {
                            message = string.Format("Iniciando procesamento de pagamento do pedido de recarga {0} (estrutura RECHARGEORDERMT).", drSp["SP_ROMTRANID"].ToString());
                            pSequence++;
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                            // Read from ALLOWLIBORDERONPAYM, the same setting LibOrderOnPayment
                            // checks, and sent to the procedure as P_RELEASEORDER.
                            bool _LibOrderOnPayament = (Settings.ReturnSPValue("ALLOWLIBORDERONPAYM", "VTWEB") == "1" ? true : false);

                            // Verifica se é ocorrência de entrega de boleto
                            if (virtualFile.RegisteredOccurrences.Contains(strLine.CodigoOcorrencia) || virtualFile.RejectedOccurrences.Contains(strLine.CodigoOcorrencia) || virtualFile.LowOccurrences.Contains(strLine.CodigoOcorrencia))
                            {
                                // Registered is checked first, then rejected, then low. A code
                                // listed in more than one set takes the first match, with status
                                // 2, 4 or 5.
                                if (virtualFile.RegisteredOccurrences.Contains(strLine.CodigoOcorrencia))
                                {
                                    result = ProcessReturnDeliveryFileBank(bankId, strLine.NossoNumero, 2, strLine.MotivoRejeicao, transAction, out msgError);
                                }
                                else if (virtualFile.RejectedOccurrences.Contains(strLine.CodigoOcorrencia))
                                {
                                    result = ProcessReturnDeliveryFileBank(bankId, strLine.NossoNumero, 4, strLine.MotivoRejeicao, transAction, out msgError);
                                }
                                else if (virtualFile.LowOccurrences.Contains(strLine.CodigoOcorrencia))
                                {
                                    result = ProcessReturnDeliveryFileBank(bankId, strLine.NossoNumero,5, strLine.MotivoRejeicao, transAction, out msgError);
                                }
                            }
                            else
                            {

                                // For recharge orders, the release flag passed to the procedure
                                // follows ALLOWLIBORDERONPAYM. The master-order path below always
                                // passes true.
                                if (_svLibOrderOnPayment)
                                    result = ProcessPaymentBillet(
                                        pP_BK_ID: bankId,
                                        pP_SP_NN: strLine.NossoNumero,
                                        pP_PAYMENTVALUE: strLine.ValorPago,
                                        pP_PAYMENTDATE: strLine.DataPagamento,
                                        pP_PAYMENTTYPE: strLine.TipoPagamento,
                                        pP_CREDITDATE: strLine.DataCredito,
                                        pP_PM_CODE: pmCode,
                                        pP_REGUSER: gRegUser,
                                        pP_RELEASEORDER: _LibOrderOnPayament,
                                        pP_RSR_ID: pRunningServExec.LogId,
                                        pTransaction: transAction,
                                        pMsgError: out msgError,
                                        pProcessFileBank: true,
                                        pPaymentInterestValue: strLine.Juros,
                                        pPaymentPenaltyValue: strLine.Multa,
                                        pRowSp: drSp);
                                else
                                    result = ProcessReturnToRechargeOrder(pSequence, pItemIndex, pRunningServExec, drSp, strLine, bankId, pmCode, transAction);
                            }
                        }
                        else if (!string.IsNullOrEmpty(drSp["OD_ID"].ToString()) && Convert.ToDecimal(drSp["OD_ID"]) > 0)
                        {
                            message = string.Format("Iniciando procesamento de pagamento do pedido master {0} (estrutura ORDERMT).", drSp["OD_ID"].ToString());
                            pSequence++;
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

                            // Verifica se é ocorrência de entrega de boleto
                            if (virtualFile.RegisteredOccurrences.Contains(strLine.CodigoOcorrencia) || virtualFile.RejectedOccurrences.Contains(strLine.CodigoOcorrencia) || virtualFile.LowOccurrences.Contains(strLine.CodigoOcorrencia))
                            {
                                if (virtualFile.RegisteredOccurrences.Contains(strLine.CodigoOcorrencia))
                                {
                                    result = ProcessReturnDeliveryFileBank(bankId, strLine.NossoNumero, 2, strLine.MotivoRejeicao, transAction, out msgError);
                                }
                                else if (virtualFile.RejectedOccurrences.Contains(strLine.CodigoOcorrencia))
                                {
                                    result = ProcessReturnDeliveryFileBank(bankId, strLine.NossoNumero, 4, strLine.MotivoRejeicao, transAction, out msgError);
                                }
                                else if (virtualFile.LowOccurrences.Contains(strLine.CodigoOcorrencia))
                                {
                                    result = ProcessReturnDeliveryFileBank(bankId, strLine.NossoNumero,5, strLine.MotivoRejeicao, transAction, out msgError);
                                }
                            }
                            else
                            {
                                // When the procedure path is not selected, the master order is
                                // paid through ProcessReturnToOrder and OrderMt.Pay.
                                if (_svLibOrderOnPayment)
                                    result = ProcessPaymentBillet(
                                            pP_BK_ID: bankId,
                                            pP_SP_NN: strLine.NossoNumero,
                                            pP_PAYMENTVALUE: strLine.ValorPago,
                                            pP_PAYMENTDATE: strLine.DataPagamento,
                                            pP_PAYMENTTYPE: strLine.TipoPagamento,
                                            pP_CREDITDATE: strLine.DataCredito,
                                            pP_PM_CODE: pmCode,
                                            pP_REGUSER: gRegUser,
                                            pP_RELEASEORDER: true,
                                            pP_RSR_ID: pRunningServExec.LogId,
                                            pTransaction: transAction,
                                            pMsgError: out msgError,
                                            pProcessFileBank: true,
                                            pPaymentInterestValue: strLine.Juros,
                                            pPaymentPenaltyValue: strLine.Multa,
                                            pRowSp: drSp
                                        );
                                else
                                    result = ProcessReturnToOrder(pSequence, pItemIndex, pRunningServExec, drSp, strLine, bankId, pmCode, transAction);
                            }
                        }

                        // Only the procedure path fills msgError. The C# paths write their own
                        // errors into pRunningServExec, so the message is copied only in that
                        // case.
                        if (result == ReturnFilesDt.ReturnFilesDtStatus.Error || result == ReturnFilesDt.ReturnFilesDtStatus.Inconsistency)
                        {
                            if (_svLibOrderOnPayment)
                                pRunningServExec.ErrorMessage = msgError;
                        }
                    }

                    message = "Registro processado";
                    pSequence++;
                    pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                    dbCommand = new UpdateCommand("RETURNFILESDT");
                    dbCommand.Fields.Add("RFD_STATUS", Convert.ToChar(result));
                    // Only failed lines get a comment here, and it is not cut to 1000 characters
                    // as it is in the catch below.
                    if (result == ReturnFilesDt.ReturnFilesDtStatus.Inconsistency || result == ReturnFilesDt.ReturnFilesDtStatus.Error)
                        dbCommand.Fields.Add("RFD_COMMENT", pRunningServExec.ErrorMessage);
                    dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                    dbCommand.Conditions.Add("RFM_FILENAME", pFILENAME);
                    dbCommand.Conditions.Add("RFM_SEQNBR", pSEQNBR);
                    dbCommand.Conditions.Add("RFD_ID", Convert.ToInt32(pDrItem["RFD_ID"]));
                    dbCommand.Execute(transAction);
                    // A forced garbage collection runs after every line that reaches this point.
                    GC.Collect();
                }
                else
                {
                    // Retorno confirmação de recebimento do banco (esse registro informa que o boleto foi processado corretamente no sistema do banco)
                    message = "Confirmação de recebimento do banco";
                    pSequence++;
                    pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                    dbCommand = new UpdateCommand("RETURNFILESDT");
                    // An ignored occurrence is marked Received even when the hash check above
                    // found a duplicate, because this branch overwrites that result.
                    result = ReturnFilesDt.ReturnFilesDtStatus.Received;
                    dbCommand.Fields.Add("RFD_STATUS", Convert.ToChar(result));
                    dbCommand.Fields.Add("RFD_COMMENT", message);
                    dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                    dbCommand.Conditions.Add("RFM_FILENAME", pFILENAME);
                    dbCommand.Conditions.Add("RFM_SEQNBR", pSEQNBR);
                    dbCommand.Conditions.Add("RFD_ID", Convert.ToInt32(pDrItem["RFD_ID"]));
                    dbCommand.Execute(transAction);
                    GC.Collect();
                }
            }
            catch (Exception e)
            {
                // Rolls back everything the line wrote in transAction, including payments made by
                // the C# paths or the procedures.
                transAction.Rollback();
                result = ReturnFilesDt.ReturnFilesDtStatus.Error;
                message = "Exceção ao processar registro: " + e.Message;
                pSequence++;
                pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                dbCommand = new UpdateCommand("RETURNFILESDT");
                dbCommand.Fields.Add("RFD_STATUS", Convert.ToChar(result));

                // The comment column is written with at most 1000 characters. Longer accumulated
                // error text is cut off.
                if (pRunningServExec.ErrorMessage.Length > 1000)
                    dbCommand.Fields.Add("RFD_COMMENT", pRunningServExec.ErrorMessage.Substring(0, 1000));
                else
                    dbCommand.Fields.Add("RFD_COMMENT", pRunningServExec.ErrorMessage);

                dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                dbCommand.Conditions.Add("RFM_FILENAME", pFILENAME);
                dbCommand.Conditions.Add("RFM_SEQNBR", pSEQNBR);
                dbCommand.Conditions.Add("RFD_ID", itemId);
                // This update uses a fresh connection instead of transAction, because transAction
                // has just been rolled back.
                dbCommand.Execute(DataBase.Instance.CreateDatabase());
                return result;
            }
            // Reached by every path that did not throw, including Error and Inconsistency lines.
            // Their status updates and any work already done before the failure are committed
            // together.
            transAction.Commit();
            return result;
        }

        /// <summary>
        /// Returns true only when ALLOWLIBORDERONPAYM is "1" and the payment method appears in the
        /// layout's comma-separated ReleaseOrderPaymentModes. Both sides are trimmed before
        /// comparing.
        /// </summary>
        private bool LibOrderOnPayment(CNAB400File pVirtualFile, decimal pPaymentModes)
        {
            bool retorno = false;
            // When this setting is not "1", the C# paths are used unless ROMBANKFILEBYPROC forces
            // the procedure.
            if (Settings.ReturnSPValue("ALLOWLIBORDERONPAYM", "VTWEB") == "1")
            {
                // An empty list never matches, so the result stays false.
                if (!string.IsNullOrEmpty(pVirtualFile.ReleaseOrderPaymentModes))
                {
                    string[] arrayPmCodes = pVirtualFile.ReleaseOrderPaymentModes.Split(',');

                    bool flag = false;

                    // Verificar se existe na coleção o pmcode.
                    foreach (string pmCodeConfig in arrayPmCodes)
                    {
                        // The match is made on text. For example, ReleaseOrderPaymentModes "10,
                        // 20" and pmCode 20 give true, because each side is trimmed and 20 prints
                        // as "20".
                        if (pPaymentModes.ToString().Trim() == pmCodeConfig.Trim())
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (flag)
                        retorno = true;
                }
            }

            // Returns true only when both conditions hold. Otherwise it returns false.
            return retorno;
        }

        /// <summary>
        /// ValidPaymentModes is a list of "code=pmcode" entries separated by ";". For example,
        /// "1=10;2=20" with code "2" gives 20. When no entry matches it returns 0. An entry without
        /// "=" throws an index error once reached.
        /// </summary>
        private decimal GetPaymentModeUsed(string pValidPaymentModes, string pPmCode)
        {
            string[] existingPmCodeArray = pValidPaymentModes.Split(';');
            foreach (string arrayItem in existingPmCodeArray)
            {
                string[] existingPmCode = arrayItem.Split('=');
                // The comparison is exact and case-sensitive, with no trimming. "1=10; 2=20"
                // therefore does not match "2", because the second entry's key is " 2".
                if (existingPmCode[0].ToString() == pPmCode)
                {
                    // The first matching entry wins. Its value must be numeric, or
                    // Convert.ToDecimal throws.
                    return Convert.ToDecimal(existingPmCode[1]);
                }
            }
            return 0;
        }

        /// <summary>
        /// Entries with two parts ("occurrence=pmcode") match on the occurrence code. Entries with
        /// three or more parts ("liquidation=occurrence=pmcode") match both, with the liquidation
        /// code compared case-insensitively. For example, "LQ=6=30" with liquidation "lq" and
        /// occurrence 6 gives 30.
        /// </summary>
        private decimal GetPaymentModeUsed(string pValidPaymentModes, string pCodeLiquidacao, decimal pCodOcorrencia)
        {
            string[] existingPmCodeArray = pValidPaymentModes.Split(';');
            foreach (string arrayItem in existingPmCodeArray)
            {
                string[] existingPmCode = arrayItem.Split('=');
                // An entry with no '=' fits neither branch and is skipped, unlike the first
                // overload, where it throws.
                if (existingPmCode.Length == 2)
                {
                    if (existingPmCode[0].ToString() == pCodOcorrencia.ToString())
                    {
                        return Convert.ToDecimal(existingPmCode[1]);
                    }
                }
                else if (existingPmCode.Length > 2)
                {
                    // Only the liquidation part ignores case. The occurrence is compared as a
                    // number on the next check.
                    if (pCodeLiquidacao.ToUpper() == existingPmCode[0].ToString().ToUpper())
                    {
                        // The middle part must be numeric, or Convert.ToDecimal throws for any
                        // entry whose liquidation code matches.
                        if (pCodOcorrencia == Convert.ToDecimal(existingPmCode[1]))
                        {
                            return Convert.ToDecimal(existingPmCode[2]);
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Passes no layout folder, so this method's CNAB400File uses the default constructors.
        /// ProcessReturnFileDt still reads gPathLayout.
        /// </summary>
        private void ProcessReturnFileMt(DataRow pRow, RunningServicesExec pRunningServExec, int pSequence, int pFilesCount)
        {
            ProcessReturnFileMt(pRow, pRunningServExec, pSequence, pFilesCount, null);
        }

        /// <summary>
        /// Processes every pending line of one return file, one transaction per line. It then
        /// writes the file status and totals. Success and inconsistency amounts and quantities are
        /// added to the values already stored on the file row. Error amount and quantity overwrite
        /// the stored values with this run's figures.
        /// </summary>
        private void ProcessReturnFileMt(DataRow pRow, RunningServicesExec pRunningServExec, int pSequence, int pFilesCount, string pPathLayout)
        {
            string fileName = null;
            decimal seqnbr = 0;
            SelectCommand sCom;
            string message;
            // count counts Error lines, count2 Inconsistency lines, and count3 successful plus
            // delivery-status lines. They become RFM_ERRORQTY, RFM_INCONSISTQTY and
            // RFM_SUCCESSQTY.
            int count = 0, count2 = 0, count3 = 0;
            decimal ammountError = 0;
            decimal ammountInconsist = 0;
            decimal ammountSuccess = 0;
            bool returnlog = false;
            decimal bankId = 0;
            CNAB400File virtualFile = null;
            CNAB400File.CNAB400Line strLine = null;
            DataTable dtFilesDetails = null;
            ReturnFilesDt.ReturnFilesDtStatus returnFileDtStatus = ReturnFilesDt.ReturnFilesDtStatus.Sucessful;
            // Starts as Sucessful and is lowered as lines fail. The final value is written to
            // RFM_STATUSFILE as a single character.
            ReturnFilesMt.ReturnFilesMtStatus returnFilesMtStatus = ReturnFilesMt.ReturnFilesMtStatus.Sucessful;

            try
            {
                fileName = pRow[0].ToString();
                seqnbr = Convert.ToInt32(pRow["RFM_SEQNBR"]);

                sCom = new SelectCommand(QUERYRETURNFILESDT);
                sCom.Fields.Add("RFM_FILENAME", fileName);
                sCom.Fields.Add("RFM_SEQNBR", seqnbr);
                // The lines are read on a new database object, outside any per-line transaction.
                dtFilesDetails = sCom.ReturnData(DataBase.Instance.CreateDatabase());

                message = "Processando Arquivo de Retorno Bancário:" + fileName + " do Banco: " + pRow["BK_ID"].ToString() + ". Itens a ser processados: " + pFilesCount;
                pSequence++;
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                LogProcess("2", message);

                message = "Listando registros do arquivo:" + fileName;
                pSequence++;
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                // The layout is chosen once per file from the first line's length. It is assumed
                // that every line in the file has the same length.
                if (dtFilesDetails.Rows.Count > 0 && dtFilesDetails.Rows[0]["RFD_LINE"].ToString().Length == 150) returnlog = true;

                // This layout only serves to read ValorPago for the totals. ProcessReturnFileDt
                // builds its own layout per line and checks each line's length for collection
                // mode.
                if (pRow["BK_ID"] != null && pRow["BK_ID"] != DBNull.Value)
                {
                    bankId = Convert.ToDecimal(pRow["BK_ID"]);
                    if (String.IsNullOrEmpty(pPathLayout))
                    {
                        virtualFile = new CNAB400File(null, String.Format("{000:000}", bankId) + (returnlog ? "_Arrecadacao.xml" : ".xml"));
                    }
                    else
                    {
                        virtualFile = new CNAB400File(null, String.Format("{000:000}", bankId) + (returnlog ? "_Arrecadacao.xml" : ".xml"), pPathLayout);
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(pPathLayout))
                    {
                        virtualFile = new CNAB400File(null, CNAB400File.GetTemplateName());
                    }
                    else
                    {
                        virtualFile = new CNAB400File(null, CNAB400File.GetTemplateName(), pPathLayout);
                    }
                    bankId = Convert.ToDecimal(Settings.ReturnSPValue("BANCOBOLETOS", "VTWEB"));
                }

                for (int itensCount = 0; itensCount <= (dtFilesDetails.Rows.Count - 1); itensCount++)
                {
                    try
                    {
                        // If parsing throws, strLine keeps the previous line's value. The catch
                        // then adds that value to ammountError.
                        strLine = new CNAB400File.CNAB400Line(dtFilesDetails.Rows[itensCount]["RFD_LINE"].ToString(), virtualFile);

                        message = "Processando Registro (" + (itensCount + 1) + "/" + dtFilesDetails.Rows.Count + ")";
                        pSequence++;
                        pRunningServExec.AddLogMessage(pSequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                        LogProcess("3", message);

                        // pSequence is passed by value, so log sequence numbers assigned inside
                        // the line processing do not advance this method's counter.
                        returnFileDtStatus = ProcessReturnFileDt(dtFilesDetails.Rows[itensCount], pRow, pSequence, dtFilesDetails.Rows.Count, itensCount, pRunningServExec, pRow["RFM_FILENAME"].ToString(), Convert.ToInt32(pRow["RFM_SEQNBR"]));

                        // The returned status drives the counters and amounts. Exceptions thrown
                        // inside ProcessReturnFileDt do not reach here, because its own catch
                        // handles them.
                        if (returnFileDtStatus != ReturnFilesDt.ReturnFilesDtStatus.Sucessful)
                        {
                            // Delivery statuses (Received, Canceled, Rejected) count toward the
                            // success quantity (count3), but add nothing to the success amount.
                            if (returnFileDtStatus == ReturnFilesDt.ReturnFilesDtStatus.Received || returnFileDtStatus == ReturnFilesDt.ReturnFilesDtStatus.Canceled || returnFileDtStatus == ReturnFilesDt.ReturnFilesDtStatus.Rejected)
                            {
                                count3++;
                            }
                            else if (returnFileDtStatus == ReturnFilesDt.ReturnFilesDtStatus.Error)
                            {
                                count++;
                                // Example: two Error lines paying 50 and 30 make count 2 and
                                // ammountError 80.
                                ammountError = ammountError + strLine.ValorPago;
                            }
                            else if (returnFileDtStatus == ReturnFilesDt.ReturnFilesDtStatus.Inconsistency)
                            {
                                count2++;
                                // Inconsistent lines add their paid value to ammountInconsist,
                                // including overpaid orders that were still paid.
                                ammountInconsist = ammountInconsist + strLine.ValorPago;
                            }

                            // Error outranks inconsistency. Once any line errors, the file stays
                            // Error even if later lines only raise inconsistencies.
                            if (count > 0)
                                returnFilesMtStatus = ReturnFilesMt.ReturnFilesMtStatus.Error;
                            else if (count2 > 0)
                                returnFilesMtStatus = ReturnFilesMt.ReturnFilesMtStatus.ProcessedWithInconsistency;
                        }
                        else
                        {
                            // Example: Sucessful lines paying 100 and 50 make count3 2 and
                            // ammountSuccess 150.
                            count3++;
                            ammountSuccess = ammountSuccess + strLine.ValorPago;
                        }
                    }
                    catch (Exception pError)
                    {
                        // The failure is logged to the event log first, then an attempt is made to
                        // mark the line Error on its own connection.
                        EventLog.WriteEntry("VTWeb", "ProcessReturnFileMt(): " + pError.Message, EventLogEntryType.Error);
                        try
                        {
                            returnFileDtStatus = ReturnFilesDt.ReturnFilesDtStatus.Error;
                            count++;
                            if (strLine != null)
                                ammountError = ammountError + strLine.ValorPago;
                            // When an exception escapes the line processing, the file is marked
                            // Error only if every line so far failed. Otherwise it is marked
                            // ProcessedWithInconsistency, which overrides the ranking used for
                            // returned statuses.
                            if (count == dtFilesDetails.Rows.Count)
                                returnFilesMtStatus = ReturnFilesMt.ReturnFilesMtStatus.Error;
                            else
                                returnFilesMtStatus = ReturnFilesMt.ReturnFilesMtStatus.ProcessedWithInconsistency;
                            message = "Exceção ao processar linha: " + pError.Message;
                            pSequence++;
                            pRunningServExec.AddErrorMessage(pSequence.ToString(), (itensCount + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                            UpdateCommand dbCommand = new UpdateCommand("RETURNFILESDT");
                            dbCommand.Fields.Add("RFD_STATUS", Convert.ToChar(returnFileDtStatus));
                            dbCommand.Fields.Add("RFD_COMMENT", pRunningServExec.ErrorMessage);
                            dbCommand.Condition = "WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR AND RFD_ID = <<RFD_ID";
                            dbCommand.Conditions.Add("RFM_FILENAME", fileName);
                            dbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                            // RFD_ID is converted to Int16 here, whereas the other updates use
                            // Int32.
                            dbCommand.Conditions.Add("RFD_ID", Convert.ToInt16(dtFilesDetails.Rows[itensCount]["RFD_ID"]));
                            // Written on a new database object, because the line's transaction
                            // belongs to ProcessReturnFileDt and cannot be reached here.
                            dbCommand.Execute(DataBase.Instance.CreateDatabase());
                        }
                        catch (Exception pErrorInside)
                        {
                            // When this fallback update also fails, the failure is only logged.
                            // The loop goes on to the stop check and the next line.
                            EventLog.WriteEntry("VTWeb", "ProcessReturnFileMt() - internal catch: " + pErrorInside.Message, EventLogEntryType.Error);
                        }
                    }

                    // The stop check runs after each line. A stop leaves the file row untouched,
                    // so its status stays 'W' and it is picked up again on the next run.
                    if (!VerifyStatusRunningServices())
                        return;
                }

                // Used only for the HasInconsistency check below.
                ReturnFilesMt tobechanged = new ReturnFilesMt();
                // A file with no failures in this run is still flagged as inconsistent when
                // HasInconsistency finds inconsistent lines recorded for it, for example from an
                // earlier run.
                if (returnFilesMtStatus == ReturnFilesMt.ReturnFilesMtStatus.Sucessful && tobechanged.HasInconsistency(fileName, seqnbr))
                {
                    returnFilesMtStatus = ReturnFilesMt.ReturnFilesMtStatus.ProcessedWithInconsistency;
                }

                message = "Finaliza o processo, o arquivo e status alterado para processado";
                pSequence++;
                pRunningServExec.AddLogMessage(pSequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                UpdateCommand fileDbCommand = new UpdateCommand("RETURNFILESMT");
                // The file leaves the 'W' filter with any of these statuses, so the next run will
                // not pick it up again.
                fileDbCommand.Fields.Add("RFM_STATUSFILE", Convert.ToChar(returnFilesMtStatus));
                fileDbCommand.Fields.Add("RFM_PROCESSDATE", DateTime.Now);
                // Example: a stored RFM_SUCCESSAMNT of 200 and this run's 150 write 350. A stored
                // error amount of 80 is replaced by this run's figure, for example 30.
                fileDbCommand.Fields.Add("RFM_SUCCESSAMNT", (pRow["RFM_SUCCESSAMNT"] == DBNull.Value ? 0 : decimal.Parse(pRow["RFM_SUCCESSAMNT"].ToString())) + ammountSuccess);
                fileDbCommand.Fields.Add("RFM_INCONSISTAMNT", (pRow["RFM_INCONSISTAMNT"] == DBNull.Value ? 0 : decimal.Parse(pRow["RFM_INCONSISTAMNT"].ToString())) + ammountInconsist);
                fileDbCommand.Fields.Add("RFM_ERRORAMNT", ammountError);
                fileDbCommand.Fields.Add("RFM_SUCCESSQTY", (pRow["RFM_SUCCESSQTY"] == DBNull.Value ? 0 : Convert.ToInt32(pRow["RFM_SUCCESSQTY"])) + count3);
                fileDbCommand.Fields.Add("RFM_INCONSISTQTY", (pRow["RFM_INCONSISTQTY"] == DBNull.Value ? 0 : Convert.ToInt32(pRow["RFM_INCONSISTQTY"])) + count2);
                fileDbCommand.Fields.Add("RFM_ERRORQTY", count);
                fileDbCommand.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR";
                fileDbCommand.Conditions.Add("RFM_FILENAME", fileName);
                fileDbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                // The totals update runs on a new database object and stands apart from the line
                // transactions, which are already committed.
                fileDbCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception pError)
            {
                // Reached when reading lines, choosing the layout or writing the totals throws.
                // The file is forced to Error, so it no longer matches the 'W' query.
                EventLog.WriteEntry("VTWeb", "ProcessReturnFileMt() - main catch 1: " + pError.Message, EventLogEntryType.Error);
                try
                {
                    UpdateCommand fileDbCommand = new UpdateCommand("RETURNFILESMT");
                    fileDbCommand.Fields.Add("RFM_STATUSFILE", Convert.ToChar(ReturnFilesMt.ReturnFilesMtStatus.Error));
                    fileDbCommand.Fields.Add("RFM_PROCESSDATE", DateTime.Now);
                    fileDbCommand.Condition = " WHERE RFM_FILENAME = <<RFM_FILENAME AND RFM_SEQNBR = <<RFM_SEQNBR";
                    fileDbCommand.Conditions.Add("RFM_FILENAME", fileName);
                    fileDbCommand.Conditions.Add("RFM_SEQNBR", seqnbr);
                    fileDbCommand.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception pErrorInside)
                {
                    EventLog.WriteEntry("VTWeb", "ProcessReturnFileMt() - main catch 2: " + pErrorInside.Message, EventLogEntryType.Error);
                    // If the Error update also fails, the original exception is rethrown rather
                    // than the update failure.
                    throw pError;
                }
                // The rethrow reaches ProcessReturnFile_v2, which logs it and rethrows it to
                // StartService.
                throw pError;
            }
        }
        /// <summary>
        /// Current entry point called by StartService. Each file and each line commits on its own
        /// connection or transaction, so a manual stop only halts further work; it rolls nothing
        /// back. The log file and database log are written only when gLog is set.
        /// </summary>
        public void ProcessReturnFile_v2()
        {
            // Collects the run's messages, read back through LogList and ErrorMessage. Insert is
            // called only at the end, so a stop or an exception returns before that call.
            RunningServicesExec dbValue = new RunningServicesExec();

            // LogId is copied so the procedure calls can pass it as P_RSR_ID.
            dbValue.LogId = LOG_ID;

            // Every file is handed this same starting value, and only the run-level messages below
            // advance it.
            int sequence = 1;
            string message;
            CultureInfo culture = CultureInfo.CreateSpecificCulture("pt-BR");

            // A stop requested before the file list is read ends the run immediately. No file is
            // touched.
            if (!VerifyStatusRunningServices())
                return;

            message = "Iniciando Processamento dos arquivos do Banco Pendentes";
            dbValue.AddLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

            LogProcess("1", message);
            DateTime processingDate;

            try
            {
                string fileName = null;
                SelectCommand sCom = new SelectCommand(QUERYRETURNFILESMT);
                // The pending files are read once, on a new database object. Files set to 'W'
                // after this read wait for the next run.
                DataTable dtFiles = sCom.ReturnData(DataBase.Instance.CreateDatabase());
                processingDate = DateTime.Now;
                decimal _SPDTPAYMENT = Convert.ToDecimal(Settings.ReturnSPValue("SP_DTPAYMENT", "VTWEB"));

                message = "Listando arquivos a serem processados";
                sequence++;
                dbValue.AddLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                LogProcess("1", message);

                fileName = null;

                for (int fileCount = 0; fileCount <= (dtFiles.Rows.Count - 1); fileCount++)
                {
                    DataRow drFile = dtFiles.Rows[fileCount];
                    // fileName is only used for the log-file name after the loop.
                    fileName = drFile[0].ToString();

                    // Each file receives the same starting sequence number, because
                    // ProcessReturnFileMt gets sequence by value.
                    ProcessReturnFileMt(dtFiles.Rows[fileCount], dbValue, sequence, dtFiles.Rows.Count, this.gPathLayout);
                    // After a stop inside ProcessReturnFileMt, the remaining files keep status 'W'
                    // and nothing more is logged for this run.
                    if (gStopRequested)
                        return;
                }
                // Polled again after the last file, so a stop requested at that point still skips
                // the final log and StopLog.
                if (!VerifyStatusRunningServices())
                    return;

                message = "Processo Finalizado";
                sequence++;
                dbValue.AddLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);

                // With gLog false, the collected messages are never written, but the run is still
                // closed by StopLog in StartService.
                if (gLog == true)
                {
                    message = "Criar arquivo de log de processamento do retorno - " + fileName;
                    sequence++;
                    dbValue.AddLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message, gRegUser);
                    // fileName holds the last file processed, so the log file is named after it.
                    // With no pending files it is null, and WriteLogFile swallows the resulting
                    // exception.
                    WriteLogFile(fileName, dbValue.LogList);

                    message = "Gravar no banco de dados o log de processamento do retorno";
                    sequence++;
                    dbValue.AddLogMessage(sequence.ToString(), " ", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), message);
                    // Writes the collected messages under this run's RSR_ID.
                    dbValue.Insert(LOG_ID);
                }
            }
            catch (Exception pError)
            {
                // Exceptions here come from the file query or from ProcessReturnFileMt's rethrow.
                // StartService then marks the run 'E'.
                EventLog.WriteEntry("VTWeb", "ProcessReturnFile_v2():" + pError.Message, EventLogEntryType.Error);
                throw (pError);
            }
        }
        #region Fonctions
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
        /// The run is registered with RSRT_ID 2 and status "O". HasProcessRunning and
        /// ReturnProcessingData look for exactly that pair with a null end date.
        /// </summary>
        private void StartLog()
        {
            InsertCommand insert = new InsertCommand("RUNNINGSERVICES");
            // SequenceControl supplies the next RSR_ID. LOG_ID is assigned only after the insert
            // succeeds.
            decimal nextValue = SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");
            insert.Fields.Add("RSR_ID", nextValue);
            // RSRT_ID 2 and status 'O' are exactly what the open-run queries of this class filter
            // on.
            insert.Fields.Add("RSRT_ID", 2);
            insert.Fields.Add("RSR_START", System.DateTime.Now);
            insert.Fields.Add("RSR_STATUS", "O");
            insert.Fields.Add("RSR_REGDATE", System.DateTime.Now);
            insert.Fields.Add("RSR_REGUSER", "SRV_RITOUSER");
            insert.Execute(DataBase.Instance.CreateDatabase());
            this.LOG_ID = nextValue;
        }

        /// <summary>
        /// Sets status 'C' and the end time, so the run no longer matches the open-run queries.
        /// </summary>
        public void StopLog()
        {
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            update.Fields.Add("RSR_STATUS", "C");
            update.Fields.Add("RSR_END", System.DateTime.Now);
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", this.LOG_ID);
            update.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Sets 'E' and leaves RSR_END null. The run leaves the open-run queries only because its
        /// status is no longer 'O'.
        /// </summary>
        public void ErrorLog()
        {
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            update.Fields.Add("RSR_STATUS", "E");
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", this.LOG_ID);
            update.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// The description is written to column RSR_PROCESS followed by pField, so pField must name
        /// an existing column suffix, such as "1" to "4". Text over 200 characters is cut to 199.
        /// </summary>
        public void LogProcess(string pField, string pDescription)
        {
            if (pDescription.Length > 200)
                pDescription = pDescription.Substring(0, 199);

            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            // The column name is built by concatenation, not bound, so pField must come from code
            // and not from input.
            update.Fields.Add("RSR_PROCESS" + pField, pDescription);
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", this.LOG_ID);
            update.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Called with "P" and "R" for manual stops. It writes any status given and leaves RSR_END
        /// null.
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {
            UpdateCommand update = new UpdateCommand("RUNNINGSERVICES");
            update.Fields.Add("RSR_STATUS", pSTATUS);
            update.Condition = " WHERE RSR_ID = <<RSR_ID";
            update.Conditions.Add("RSR_ID", this.LOG_ID);
            update.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Joins the sequence, line index (a space for file-level entries), timestamp and message
        /// with '#'. InsertLogDB splits on '#' and reads the message as field 3, so a '#' inside a
        /// message cuts the stored text at that point.
        /// </summary>
        private static string FormatLogMessage(string sequence, string pLine, string pData, string pMessage)
        {
            string t;
            t = sequence;
            t = t + "#" + pLine;
            t = t + "#" + pData;
            t = t + "#" + pMessage;
            return t;
        }

        private static void WriteLogFile(string pFileName, ArrayList pRunningServExec)
        {
            try
            {
                // The last four characters of the file name are dropped (meant for an extension
                // like ".txt"). A name shorter than four characters throws, and the catch below
                // swallows it along with every other failure.
                string fileName = pFileName.Substring(0, pFileName.Length - 4);
                // For example, "RET0001.ret" becomes "RET0001_log.txt".
                string logFile = fileName + "_log.txt";
                // The path and name are joined by plain concatenation, so the
                // UploadPathRetornoBanco setting must end with a directory separator.
                string logPath = System.Configuration.ConfigurationManager.AppSettings["UploadPathRetornoBanco"];
                // A StreamWriter built from a path alone overwrites an existing file of the same
                // name.
                StreamWriter outFile = new StreamWriter(logPath + logFile);
                foreach (string strV in pRunningServExec)
                {
                    // Each '#' field separator is turned into a space, so the file lines read "seq
                    // line date message".
                    outFile.WriteLine(strV.Replace("#", " "));
                }
                outFile.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each entry is "seq#line#date#message", so fields 0, 2 and 3 are used. DateTime.Parse
        /// uses the current culture, while the date was written as dd/MM/yyyy. Any failure stops
        /// the remaining inserts without reporting.
        /// </summary>
        private static void InsertLogDB(decimal PUP_ID, ArrayList pArrLog, string pFileName)
        {
            try
            {
                foreach (string strV in pArrLog)
                {
                    string[] arrD;
                    arrD = strV.Split('#');
                    InsertCommand comm = new InsertCommand("RUNNINGSERVICESEXEC");
                    // Every row gets the same RSR_ID, PUP_ID. Rows of one run differ only by
                    // RSRE_SEQ.
                    decimal nextValue = PUP_ID;
                    comm.Fields.Add("RSR_ID", nextValue);
                    comm.Fields.Add("RSRE_SEQ", arrD[0]);
                    // Field 3 is only the text up to the next '#', because the split cuts at every
                    // '#'.
                    comm.Fields.Add("RSRE_DESC", arrD[3]);
                    comm.Fields.Add("RSRE_REGDATE", DateTime.Parse(arrD[2].ToString()));
                    comm.Fields.Add("RSRE_REGUSER", "SRV_RITOUSER");
                    // Each row is inserted on its own new database object. When one insert fails,
                    // the rows before it stay written.
                    comm.Execute(DataBase.Instance.CreateDatabase());
                }
            }
            catch (Exception e)
            {
                string err = e.Message;
            }
        }
        #endregion FONCTIONS

        #region public methods
        /// <summary>
        /// Returns the active run row (RSRT_ID 2, status "O", no end date), or null when the query
        /// fails.
        /// </summary>
        public static DataRow ReturnProcessingData()
        {
            try
            {
                // Same filter as HasProcessRunning. The first matching row is returned when
                // several runs are open.
                SelectCommand sComm = new SelectCommand(QUERYRUNNINGSERVICES);
                return sComm.ReturnDataRow(DataBase.Instance.CreateDatabase());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Any query failure counts as no pending files.
        /// </summary>
        public static bool HasReturnFilePending()
        {
            bool returnValue = false;

            try
            {
                SelectCommand sCom = new SelectCommand(QUERYHASRETURNFILEPENDING);
                // Any count above zero returns true. A null or failing scalar ends in the empty
                // catch and returns false.
                if (Convert.ToDecimal(sCom.ReturnScalar(DataBase.Instance.CreateDatabase())) > 0)
                    returnValue = true;
            }
            catch { }

            return returnValue;
        }
        #endregion public methods
    }
}
