/*
 * Turns recharge staff records into platform users and cards in one batch run, and tracks the run
 * through a RUNNINGSERVICES row. StartService reads PROCESSRECHARGEINFO. For "2" it runs a fixed
 * pipeline: feed card orders, link or create users for recharge records that have no USR_ID, issue
 * cards for staff marked Waiting, issue replacement cards with credit transfer, and attach
 * existing cards to order lines that still have none. Each row-processing step loads its
 * candidates on a fresh connection, then handles rows one at a time in their own transaction and
 * commits before checking the run status. The steps share LOG_ID, which StartLog sets and which
 * LogProcess, ErrorLog, StopLog and every stop check use. The static members read the same
 * RUNNINGSERVICES data or call the CXU_PROCESS procedure without needing an instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Interface;

using System.Configuration;
using System.Web.UI;
using CYREVIA.Framework.IO;
using CYREVIA.Mercury.Globalization;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe responsavel por criar usuários e cartões a partir dos usuários de recarga
    /// </summary>
    public class ProcessRechargeInfoToUser : BaseService   
    {
        /// <summary>
        /// Appended to the v1 data query only when CREATECARDORDERPAYED is "0". It starts with OR
        /// and leaves no parenthesis open, so it adds one more alternative inside the group that
        /// the base selection opens and the following text closes. SQL binds AND before OR, so the
        /// text reads as two alternatives. The first is an active provider whose recharge record
        /// has no user. The second is a user card of a design other than 4 that has no
        /// CARDIMAGESXAPPSXRECHARGEINFO rows for that user.
        /// </summary>
        private const string QUERYPRVLIBFUNC = @" OR (
                       PROVIDERS.PRV_STATUS = 'A' 
                       AND 
                       (RECHARGEINFO.USR_ID IS NULL)
                       OR (
                            CARDSXUSERS.CD_ID != 4 AND ((SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID) =0) 
                          ) 
                       )";

        /// <summary>
        /// Same text as QUERYPRVLIBFUNC. It is appended to the v1 count query under the same
        /// setting, so the count and the data query gain the same alternative.
        /// </summary>
        private const string QUERYCOUNTPRVLIBFUNC = @" OR (
                       PROVIDERS.PRV_STATUS = 'A' 
                       AND 
                       (RECHARGEINFO.USR_ID IS NULL)
                       OR (
                            CARDSXUSERS.CD_ID != 4 AND ((SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID) =0) 
                          ) 
                       )";

        /// <summary>
        /// Looks up the owner of a document: an active document of the given number and type that
        /// belongs to an active user. The &gt;&gt;RISTF_DOCNBR and &gt;&gt;DT_ID markers are paired
        /// by name with the Fields entries each caller adds before running it. Every caller reads
        /// only the scalar USR_ID.
        /// </summary>
        private const string QUERYCPF_USR = @"SELECT USERS.USR_ID FROM USERDOCUMENTS 
                        JOIN USERS ON USERS.USR_ID = USERDOCUMENTS.USR_ID
                        WHERE USRDOC_NUMBER = >>RISTF_DOCNBR AND DT_ID = >>DT_ID 
                        AND USRDOC_STATUS = 'A'
                        AND USR_STATUS = 'A'";

        /// <summary>
        /// Counts links between a user and a user type in USERSXUSERTYPES. Each caller converts the
        /// scalar to an integer and treats zero as "no link" and any other value as present.
        /// </summary>
        private const string QUERY_VT_TYPE = "select count(1) from usersxusertypes where ut_id = >>UT_ID and usr_id = >>USR_ID";
        /// <summary>
        /// Reads the sequence number of an existing user/type link. Callers run it only once the
        /// link is known to exist, and UpdateUSR_ID then stores the number with the recharge
        /// record.
        /// </summary>
        private const string QUERYUSRSEQNBR = "select usrut_seqnbr from usersxusertypes where ut_id = >>UT_ID and usr_id = >>USR_ID";

        /// <summary>
        /// Returns issuer, design and serial of a user's card of one design, limited to card-user
        /// status 'A' or 'T'. The v1 routine runs it with design 4 to reuse an existing card before
        /// creating one.
        /// </summary>
        private const string QUERY_CARD = @"select iss_id, cd_id, crd_snr from cardsxusers where usr_id = >>USR_ID and cd_id = >>CD_ID and crdusr_status in ('A', 'T')";
    
        /// <summary>
        /// Open runs of this service: RSRT_ID 1 with status 'O' and no end time, the shape StartLog
        /// writes and StopLog closes. ReturnProcessingData reads one row of this result.
        /// </summary>
        private const string QUERYRETURNPROCESSINGDATA = "select * from runningservices where rsr_status = 'O' and rsr_end is null and rsrt_id = 1";
        /// <summary>
        /// Count form of the same open-run condition, read by HasProcessRunning.
        /// </summary>
        private const string QUERYHASPROCESSRUNNING = "select count(1) from runningservices where rsr_status = 'O' and rsr_end is null and rsrt_id = 1";
        /// <summary>
        /// Latest runs for Oracle. The inner select sorts by RSR_ID descending, and ROWNUM is
        /// applied to the sorted rows outside it, so the 20 highest ids come back. ROWNUM in the
        /// same select as the ORDER BY would be assigned before sorting.
        /// </summary>
        private const string QUERYDATAPROCESS = "select * from (select * from runningservices where rsrt_id = 1 order by rsr_id desc)where rownum <= 20";
        /// <summary>
        /// Latest runs in TOP form, limited to 10. DataProcess uses it when the database is not
        /// Oracle.
        /// </summary>
        private const string QUERYDATAPROCESSSQL = "select top 10 * from runningservices where rsrt_id = 1 order by rsr_id desc";
        
        /// <summary>
        /// RSR_ID of the current run's RUNNINGSERVICES row, set by StartLog. Every LogProcess,
        /// ErrorLog and StopLog update targets it, and every stop check passes it to
        /// RunningServices.GetStatus. A second StartLog on the same instance replaces it, so an
        /// instance follows one run at a time.
        /// </summary>
        private decimal LOG_ID;

        /// <summary>
        /// Fixed tag stored as the registering user on the rows this class inserts itself: user
        /// types, new users, running-service rows and v1 cards. It is also the suffix that RegUser
        /// appends.
        /// </summary>
        private const string gRegUserProcess = "SRV_RITOUSER";

        private string gRegUser;
        /// <summary>
        /// Reads back as the stored prefix plus "_SRV_RITOUSER". For example "JOB" gives
        /// "JOB_SRV_RITOUSER", and an unset prefix gives "_SRV_RITOUSER" because concatenating null
        /// adds nothing. This combined name goes to status updates, card-order feeding, replacement
        /// cards and credit transfers.
        /// </summary>
        public string RegUser
        {
            get
            {
                return gRegUser + "_" + gRegUserProcess;
            }
            set
            {
                gRegUser = value;
            }
        }

        /// <summary>
        /// In-memory collector of this run's messages. LogProcess adds to it through AddLogMessage,
        /// and StopLog and the ErrorLog overloads write its contents against LOG_ID with Insert.
        /// ProcessCardOrder also hands it to the card-order classes.
        /// </summary>
        private RunningServicesExec gRunningServicesExec = new RunningServicesExec();

        /// <summary>
        /// Construtor que recebe o usuário de registro
        /// </summary>
        public ProcessRechargeInfoToUser(string pRegUser)
        {
            // Only the prefix is stored; RegUser adds the service suffix on every read.
            gRegUser = pRegUser;
        }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public ProcessRechargeInfoToUser()
        {
        }

        /// <summary>
        /// Função que inicia o serviço
        /// </summary>
        public void StartService()
        {
            // PROCESSRECHARGEINFO selects the routine. "1" only logs that version 1 is no longer
            // available, "2" runs the current routine, and any other value does nothing.
            if (Settings.ReturnSPValue("PROCESSRECHARGEINFO", "VTWEB") == "1")
            {
                // A full StartLog/StopLog pair is used, so the run still leaves a closed
                // RUNNINGSERVICES row that holds this single message.
                StartLog();
                LogProcess("1", "A versão 1 da rotina CardUsers não está mais disponível a partir da versão 09.03.01 do serviço CardUsers.");
                StopLog();
            }
            else if (Settings.ReturnSPValue("PROCESSRECHARGEINFO", "VTWEB") == "2")
            {
                // The v2 routine catches exceptions from its steps and records them with ErrorLog
                // instead of letting them reach StartService.
                ProcessRechargeInfoToUser_v2();
            }
        }

        /// <summary>
        /// Runs the v2 pipeline in a fixed order. Each selection reads only committed data on a new
        /// connection, so each step sees what the steps before it committed. For example, staff
        /// rows that the user passes mark Waiting become candidates for the card passes that
        /// follow.
        /// </summary>
        private void ProcessRechargeInfoToUser_v2()
        {
            DataTable lDtRechargeInfo = null;

            try
            {
                //ESTABELECE CONEXÃO COM O BANCO DE DADOS E INICIA O PROCESSAMENTO
                StartLog();
                LogProcess("1", "Início de processamento dos dados para criação de usuários e cartões.");
                // Card orders are fed before any user selection runs, so CARDORDERDT rows created
                // here are already visible to the card-order based selections later in this
                // method.
                ProcessCardOrder(DataBase.Instance.CreateDatabase());

                lDtRechargeInfo = ReturnRechargeInfoToProcessUsers();
                // Returning on null skips the final message and StopLog, so RSR_END stays empty
                // for a stopped run.
                if (lDtRechargeInfo == null) return;

                // Errors inside this pass are caught and logged there, so a failing row does not
                // stop the later steps. A stop request inside its loop also returns here, and the
                // next query method below that checks the status returns null, which ends the run.
                ProcessUserToRechargeInfo(lDtRechargeInfo);

                // A second user pass picks up recharge rows that reach processing through card
                // orders. It runs unless CARDUSERSTOCARDORDER is "0".
                if (Settings.ReturnSPValue("CARDUSERSTOCARDORDER", "VTWEB") != "0")
                {
                    // Records linked by the first pass were committed, so their USR_ID is no
                    // longer null and they drop out of this selection.
                    lDtRechargeInfo = ReturnRechargeInfoWithCardOrderToProcessUsers();
                    if (lDtRechargeInfo == null) return;

                    ProcessUserToRechargeInfo(lDtRechargeInfo);
                }
                else
                {
                    LogProcess("2", "Rotina de criação de usuários não habilitada para execução (CARDUSERSTOCARDORDER = 0).");
                }
                
                // Card creation runs only when CARDUSERSCREATECARD is exactly "1". Any other
                // value, not only "0", logs the disabled message.
                if (Settings.ReturnSPValue("CARDUSERSCREATECARD", "VTWEB") == "1")
                {
                    lDtRechargeInfo = ReturnRechargeInfoToProcessCards();
                    if (lDtRechargeInfo == null) return;

                    // The candidates are staff rows marked Waiting, which the user passes above
                    // produce, so this must follow them.
                    ProcessCardsToRechargeInfo(lDtRechargeInfo);
                }
                else
                {
                    LogProcess("2", "Rotina de criação de cartões não habilitada para execução (CARDUSERSCREATECARD = 0).");
                }

                // The second card pass needs both settings: card orders not turned off, and card
                // creation set to "1".
                if (Settings.ReturnSPValue("CARDUSERSTOCARDORDER", "VTWEB") != "0")
                {
                    if (Settings.ReturnSPValue("CARDUSERSCREATECARD", "VTWEB") == "1")
                    {
                        lDtRechargeInfo = ReturnRechargeInfoWithCardOrderToProcessCards();
                        if (lDtRechargeInfo == null) return;

                        ProcessCardsToRechargeInfo(lDtRechargeInfo);
                    }
                    else
                    {
                        LogProcess("2", "Rotina de criação de cartões não habilitada para execução (CARDUSERSCREATECARD = 0).");
                    }
                }
                else
                {
                    LogProcess("2", "Rotina de criação de cartão não habilitada para execução (CARDUSERSTOCARDORDER = 0).");
                }

                // Replacement cards are processed on every v2 run, with no setting to turn them
                // off. An exception from this step reaches the catch below and marks the run 'E'.
                ProcessCardHotlist();

                lDtRechargeInfo = ReturnRechargeOrderDTUpdateCard();
                if (lDtRechargeInfo == null) return;

                // Runs last, so cards committed by the earlier passes can already be found for
                // order lines that still have none.
                ProcessRechargeOrderDTUpdateCard(lDtRechargeInfo);

                LogProcess("1", "Fim de processamento dos dados para criação de usuários e cartões.");
                // Reached only when no step returned early. It stores the collected messages and
                // closes the run with status 'C' and an end time.
                StopLog();
            }
            catch (Exception)
            {
                // Any exception thrown up from the steps marks the run as 'E' and skips StopLog.
                // Exceptions caught inside the row loops do not reach this point.
                ErrorLog();
            }
        }

        /// <summary>
        /// Handles the recharge rows of one selection. For each row it checks the staff documents,
        /// then either links an existing user or creates a new one, and marks the staff row Waiting
        /// for a card. Rows commit one by one, so a failure or a stop request keeps the rows
        /// already done and leaves the rest for a later run.
        /// </summary>
        private void ProcessUserToRechargeInfo(DataTable pDtRechargeInfo)
        {
            Transaction lTransaction = null;
            decimal pUSR_ID = new decimal(0);
            decimal lRI_ID = new decimal(0);
            int lIndex = 1;
            // Used only in the start and end messages; it counts every candidate, including rows
            // that later fail.
            int lCount = pDtRechargeInfo.Rows.Count;

            bool lCPF_USR = false;
            bool lRG_USER = false;
            bool lRG2_USER = false;
            bool lCPF2_USER = false;
            string[] lNationalityData;

            try
            {
                LogProcess("2", "Início de criação de usuários. Total de Registros:" + lCount);

                // Each iteration opens its own transaction, decides between linking and creating,
                // commits, and then checks the run status.
                foreach (DataRow dr in pDtRechargeInfo.Rows)
                {
                    try
                    {
                        LogProcess("3", "Início de transação para criação de usuário do RI_ID = " + dr["RI_ID"].ToString());
                        // Each row gets its own transaction, so a row is committed or rolled back
                        // on its own.
                        lTransaction = null;
                        lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                        LogProcess("3", "Fim de transação para criação de usuário do RI_ID = " + dr["RI_ID"].ToString());
                    }
                    catch (Exception ex)
                    {
                        LogProcess("3", "Erro ao iniciar transação para criação de usuário do RI_ID = " + dr["RI_ID"].ToString() + ". Erro: " + ex.ToString());
                        // If opening the transaction fails, it is retried once. A second failure
                        // goes to the outer catch.
                        lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                    }

                    // From here on, any exception, whether from the document checks or from the
                    // user writes, leaves the loop body and reaches the outer catch. That catch
                    // rolls back this row's transaction and ends the pass.
                    LogProcess("3", "Início de processamento - RI_ID = " + dr["RI_ID"].ToString());

                    // RI_ID must be present. A null value throws and ends the pass with this row
                    // rolled back.
                    lRI_ID = Convert.ToDecimal(dr["RI_ID"]);

                    LogProcess("4", "Início de pesquisa de usuário por documento.");

                    lNationalityData = new String[0];
                    // IdentificationDocTypeForIndividual is a ';'-separated list of DT_IDs. A
                    // missing or empty setting leaves the array empty, and the default CPF/RG
                    // matching is used.
                    if(ConfigurationManager.AppSettings["IdentificationDocTypeForIndividual"] != null)
                    {
                        if(ConfigurationManager.AppSettings["IdentificationDocTypeForIndividual"].ToString() != "")
                        {
                            lNationalityData = ConfigurationManager.AppSettings["IdentificationDocTypeForIndividual"].ToString().Split(';');
                        }
                    }

                    // All flags start true, meaning "not found". A flag only turns false when its
                    // document is actually checked and found.
                    lRG_USER = true;
                    lCPF_USR = true;
                    lRG2_USER = true;
                    lCPF2_USER = true;

                    // Maps each configured document type that was actually checked to its
                    // ValidateDocument result. Adding the same key twice throws, so the first two
                    // configured entries must not repeat a type that the row holds.
                    Dictionary<int, bool> lIdentifyDocuments = new Dictionary<int, bool>();

                    bool lIdentified = false;
                    if (lNationalityData.Length > 0)
                    {
                        // The configured matching is used only when DT_ID or DT_ID2 of the row
                        // appears in the configured list.
                        foreach (var item in lNationalityData)
                        {
                            // The comparison is textual. A row DT_ID of 3 reads "3" and matches
                            // the entry "3" but not " 3". For example, with the setting "3;4", a
                            // row with DT_ID 4 and an empty DT_ID2 is identified.
                            if (dr["DT_ID"].ToString() == item) lIdentified = true;
                            if (dr["DT_ID2"].ToString() == item) lIdentified = true;
                        }
                    }

                    if (lIdentified)
                    {
                        // Only the first two configured types are checked. Position 0 feeds
                        // lRG2_USER and position 1 feeds lCPF2_USER, and any further entries are
                        // ignored.
                        if (lNationalityData.Length >= 1)
                        {
                            // In the "3;4" example, position 0 is "3". DT_ID is 4 and DT_ID2 is
                            // empty, so nothing is checked here, lRG2_USER stays true, and no key
                            // is added.
                            if (!string.IsNullOrEmpty(dr["DT_ID"].ToString()) && dr["DT_ID"].ToString() == lNationalityData[0])
                            {
                                lRG2_USER = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR"].ToString(), Convert.ToInt32(dr["DT_ID"]), lTransaction);
                                // Each checked type is recorded with its result, so the overload
                                // that takes the dictionary can pick the document that matched.
                                lIdentifyDocuments.Add(Convert.ToInt32(dr["DT_ID"]), lRG2_USER);
                            }
                            else if (!string.IsNullOrEmpty(dr["DT_ID2"].ToString()) && dr["DT_ID2"].ToString() == lNationalityData[0])
                            {
                                // The second pair of columns is tried only when DT_ID did not hold
                                // the configured type, so each position validates at most one
                                // number.
                                lRG2_USER = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR2"].ToString(), Convert.ToInt32(dr["DT_ID2"]), lTransaction);
                                lIdentifyDocuments.Add(Convert.ToInt32(dr["DT_ID2"]), lRG2_USER);
                            }
                        }
                        if (lNationalityData.Length >= 2)
                        {
                            // In the "3;4" example, position 1 is "4" and matches DT_ID.
                            // RISTF_DOCNBR is validated as type 4, and its result is stored under
                            // key 4.
                            if (!string.IsNullOrEmpty(dr["DT_ID"].ToString()) && dr["DT_ID"].ToString() == lNationalityData[1])
                            {
                                lCPF2_USER = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR"].ToString(), Convert.ToInt32(dr["DT_ID"]), lTransaction);
                                lIdentifyDocuments.Add(Convert.ToInt32(dr["DT_ID"]), lCPF2_USER);
                            }
                            else if (!string.IsNullOrEmpty(dr["DT_ID2"].ToString()) && dr["DT_ID2"].ToString() == lNationalityData[1])
                            {
                                lCPF2_USER = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR2"].ToString(), Convert.ToInt32(dr["DT_ID2"]), lTransaction);
                                lIdentifyDocuments.Add(Convert.ToInt32(dr["DT_ID2"]), lCPF2_USER);
                            }
                        }
                    }
                    else
                    {
                        // DT_ID is converted only after the empty check, so a null type column
                        // goes to the DT_ID2 test instead of throwing.
                        if (!string.IsNullOrEmpty(dr["DT_ID"].ToString()) && Convert.ToInt32(dr["DT_ID"]) == 6)
                            lCPF_USR = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR"].ToString(), Convert.ToInt32(dr["DT_ID"]), lTransaction);
                        else if (!string.IsNullOrEmpty(dr["DT_ID2"].ToString()) && Convert.ToInt32(dr["DT_ID2"]) == 6)
                            lCPF_USR = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR2"].ToString(), Convert.ToInt32(dr["DT_ID2"]), lTransaction);

                        // RG (type 1) is searched the same way, from whichever column holds type
                        // 1. A row with CPF in one column and RG in the other checks both.
                        if (!string.IsNullOrEmpty(dr["DT_ID"].ToString()) && Convert.ToInt32(dr["DT_ID"]) == 1)
                            lRG_USER = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR"].ToString(), Convert.ToInt32(dr["DT_ID"]), lTransaction);
                        else if (!string.IsNullOrEmpty(dr["DT_ID2"].ToString()) && Convert.ToInt32(dr["DT_ID2"]) == 1)
                            lRG_USER = RechargeInfo.ValidateDocument(dr["RISTF_DOCNBR2"].ToString(), Convert.ToInt32(dr["DT_ID2"]), lTransaction);

                        // With CLIENT_VERIFY_RG equal to "0", RG matches are ignored, and only CPF
                        // can link an existing user.
                        object lVerifyRGExistence = Settings.ReturnSPValue("CLIENT_VERIFY_RG");
                        if (lVerifyRGExistence.ToString() == "0")
                            lRG_USER = true;


                    }
                    LogProcess("4", "Fim de pesquisa de usuário por documento.");

                    // ValidateDocument returning false is treated as "document already
                    // registered", which matches the log texts. If any checked document is found,
                    // the existing user is linked instead of a new one being created.
                    if (!lCPF_USR || !lRG_USER || !lRG2_USER || !lCPF2_USER)
                    {
                        LogProcess("4", "Início de atualização e associação de usuário (usuário encontrado a partir do documento).");
                        // CPF (type 6) and RG (type 1) from the default matching take priority
                        // over the configured document types when choosing which existing user to
                        // link.
                        if (!lCPF_USR || !lRG_USER)
                        {
                            // Passing lCPF_USR lets the callee use the CPF when it was found and
                            // the RG otherwise. When both were found, the CPF decides which user
                            // is linked.
                            UpdateUserToRechargeInfo(dr, lCPF_USR , lRI_ID, lTransaction, out pUSR_ID);
                        }
                        else
                        {
                            // Reached only when neither default match applied, which in practice
                            // means the configured types matched. The dictionary tells the callee
                            // which of them was found.
                            UpdateUserToRechargeInfo(dr, lIdentifyDocuments, lRI_ID, lTransaction, out pUSR_ID);
                        }
                        LogProcess("4", "Fim de atualização e associação de usuário.");
                    }
                    else
                    {
                        LogProcess("4", "Início de criação de usuário (usuário não encontrado a partir do documento).");
                        // Nothing matched, so a new user is created from the row, with every
                        // document, address and contact the row carries.
                        CreateUserToRechargeInfo(dr, lRI_ID, lTransaction);
                        LogProcess("4", "Fim de criação de usuário (usuário não encontrado a partir do documento).");
                    }

                    LogProcess("3", "Fim de processamento - RI_ID = " + lRI_ID.ToString());
                    LogProcess("3", "Início de confirmação de transação para criação de usuário do RI_ID = " + lRI_ID.ToString());

                    lIndex++;

                    // Commit comes before the stop check, so a stop request never discards a
                    // completed row.
                    lTransaction.Commit();
                    LogProcess("3", "Fim de confirmação de transação para criação de usuário do RI_ID = " + lRI_ID.ToString());
                    GC.Collect();

                    // A status of 4 means keep running. Any other status stops the loop after the
                    // current row has been committed. Status 1 is recorded as 'P' and status 2 as
                    // 'R'. Other values stop the loop without changing RSR_STATUS.
                    if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                    {
                        LogProcess("1", "Processo parado manualmente");

                        if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                            ErrorLog("P");
                        else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                            ErrorLog("R");

                        // Returning here skips the "Fim" log and leaves StopLog to the caller.
                        // Rows already committed stay committed.
                        return;
                    }
                }
                // Reached when every row was committed and no stop was requested.
                LogProcess("2", "Fim de criação de usuários. Total de Registros:" + lCount);
            }
            catch (Exception ex)
            {
                // The whole exception text is cut to fit the level-2 column but is kept in full
                // length terms by nothing else, so long traces appear truncated in
                // RUNNINGSERVICES.
                LogProcess("2", "Erro na criação de usuários. Erro: " + ex.ToString());
                // One failing row rolls back only its own transaction but ends the whole loop. The
                // remaining rows wait for the next run, because they still match the query.
                lTransaction.Rollback();
                lTransaction = null;
            }
        }

        /// <summary>
        /// Builds and runs the first user selection: active staff rows of providers not in status
        /// 'I' whose recharge record has no user yet. Query errors are logged and rethrown, so they
        /// reach the v2 catch and mark the run 'E'.
        /// </summary>
        private DataTable ReturnRechargeInfoToProcessUsers()
        {
            string lSQL = string.Empty;
            string lConditionStatusPrv = string.Empty;
            string lWHERECONDITION = string.Empty;

            DataTable lDtRechargeInfoExec = null;

            SelectCommand lCmdRechargeInfoExec = null;

            try
            {
                LogProcess("2", "Início de consulta de usuários a serem criados.");
                string lChkRIStatus = Settings.ReturnSPValue("CHECKRISTATUS", "VTWEB");
                // CHECKRISTATUS "0" turns the RI_STATUS filter into " 1 = 1 ", so recharge records
                // of any status qualify.
                if (lChkRIStatus != "0") lConditionStatusPrv = " RI_STATUS = 'A'"; else lConditionStatusPrv = " 1 = 1 ";

                // DISTINCT collapses rows that the optional recharge-order joins repeat, since no
                // order column is selected. The PROVIDERGROUPS LEFT JOIN keeps staff without a
                // group, with PRVGRP_DESC null.
                lWHERECONDITION = @"
                    SELECT DISTINCT
                         RECHARGEINFO.RI_STATUS,
                         RECHARGEINFOSTAFFS.RI_ID, 
		                 RECHARGEINFO.RI_REGDATE, 
				         RECHARGEINFO.RI_REGUSER, 
				         RECHARGEINFOSTAFFS.RISTF_NAME, 
				         RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, 
				         RECHARGEINFOSTAFFS.RISTF_DOCNBR, 
				         RECHARGEINFOSTAFFS.RISTF_HRID, 
				         RECHARGEINFO.PRV_ID, 
				         RECHARGEINFOSTAFFS.RISTF_QTDPERDAY AS RISTF_QTDPERDAY, 
				         RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, 
				         RECHARGEINFOSTAFFS.RISTF_ID,   
				         RECHARGEINFOSTAFFS.DT_ID, 
				         RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, 
				         PROVIDERGROUPS.PRVGRP_DESC, 
                         RECHARGEINFOSTAFFS.RISTF_ST_CODE, 
                         RECHARGEINFOSTAFFS.RISTF_ADDRESS, 
                         RECHARGEINFOSTAFFS.RISTF_ADDNBR ,
                         RECHARGEINFOSTAFFS.RISTF_ADDCOMP, 
                         RECHARGEINFOSTAFFS.RISTF_DISTRICT,  
                         RECHARGEINFOSTAFFS.RISTF_CITY, 
                         RECHARGEINFOSTAFFS.RISTF_ZIP,
                         RECHARGEINFOSTAFFS.DT_ID2,
                         RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                         RECHARGEINFO.USR_ID,
                         RECHARGEINFO.UT_ID,
                         RECHARGEINFO.CD_ID,
                         RECHARGEINFO.CTE_ID,
                         RECHARGEINFOSTAFFS.RISTF_EMAIL,
                         RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE,
                         RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                         RECHARGEINFOSTAFFS.RISTF_GENDER,
                         RECHARGEINFOSTAFFS.FG_ID,
                         RECHARGEINFOSTAFFS.SC_ID
				     FROM       
                                    RECHARGEINFO
				     INNER JOIN     RECHARGEINFOSTAFFS          ON (RECHARGEINFO.RI_ID                  = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS='A') 
                     INNER JOIN     PROVIDERS                   ON (RECHARGEINFO.PRV_ID                 = PROVIDERS.PRV_ID )
				     LEFT JOIN      PROVIDERGROUPS              ON (RECHARGEINFOSTAFFS.PRVGRP_SEQNBR    = PROVIDERGROUPS.PRVGRP_SEQNBR
                                                                    AND RECHARGEINFO.PRV_ID             = PROVIDERGROUPS.PRV_ID) ";

                // With CREATECARDORDERPAYED "1", only staff with an active recharge order in
                // status 'P' or 'Q' are selected.
                if (Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "1")
                {
                    lWHERECONDITION += @"
				             INNER JOIN      RECHARGEORDERDT             ON RECHARGEINFO.RI_ID                   = RECHARGEORDERDT.RI_ID 
                             INNER JOIN      RECHARGEORDERMT             ON RECHARGEORDERMT.ROM_TRANID           = RECHARGEORDERDT.ROM_TRANID
                                                                           AND RECHARGEORDERMT.ROM_SEQNBR       = RECHARGEORDERDT.ROM_SEQNBR
                                                                           AND RECHARGEORDERMT.ROM_TRANID       = RECHARGEORDERDT.ROM_TRANID
                                                                           AND RECHARGEORDERMT.PRV_ID           = RECHARGEORDERDT.PRV_ID
                                                                           AND RECHARGEORDERMT.ROM_STATUS       IN ('P','Q')
                                                                           AND RECHARGEORDERMT.ROM_RECSTAT      = 'A'
                                    ";
                }

                // Requiring RECHARGEINFO.USR_ID IS NULL is what lets the pass resume: a committed
                // row drops out of the next selection, and a failed or unreached one stays in it.
                lWHERECONDITION += @"
				                 WHERE  
                                    RECHARGEINFOSTAFFS.RISTF_STATUS  = 'A'  
                                    AND PROVIDERS.PRV_STATUS <> 'I'
                                    AND {0}
				                    AND RECHARGEINFO.USR_ID IS NULL
                                 ORDER BY
                                   RECHARGEINFOSTAFFS.RI_ID ASC ";

                // {0} is the only format placeholder in the text, and it receives the status
                // condition.
                lWHERECONDITION = string.Format(lWHERECONDITION, lConditionStatusPrv);

                lSQL = lWHERECONDITION;

                // A stop request found before the query returns null, and the caller then ends
                // the run.
                if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                {
                    LogProcess("1", "Processo parado manualmente");

                    if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                        ErrorLog("P");
                    else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                        ErrorLog("R");

                    return lDtRechargeInfoExec;
                }

                // The query runs on a new connection outside any transaction, so it sees only
                // committed rows.
                lCmdRechargeInfoExec = new SelectCommand(lSQL);
                lDtRechargeInfoExec = lCmdRechargeInfoExec.ReturnData(DataBase.Instance.CreateDatabase());
                LogProcess("2", "Fim de consulta de usuários a serem criados.");

                return lDtRechargeInfoExec;
            }
            catch (Exception ex)
            {
                LogProcess("2", "Erro ao consultar usuários a serem criados. Erro: " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Links a recharge record to the existing user found by CPF (type 6) or RG (type 1). It
        /// fills in documents, an address and contacts the user lacks, makes sure the user has the
        /// USERTYPE type, stores the link and marks the staff row Waiting. The inserts and updates
        /// here receive pTransaction, so the caller's commit or rollback covers them, and any
        /// exception is rethrown to the caller.
        /// </summary>
        private void UpdateUserToRechargeInfo(DataRow pDtRechargeInfo, bool pCPF_USR, decimal pINTERNAL_RI_ID, Transaction pTransaction, out decimal pUSR_ID)
        {
            try
            {
                decimal lDT_ID = new decimal(0);
                string lRISTF_DOCNBR = string.Empty;

                // pCPF_USR false means the CPF was found. The CPF is then used to look up the
                // user, and otherwise the RG is used.
                if (!pCPF_USR)
                {                    
                    // The document number is taken from whichever column, DT_ID or DT_ID2, holds
                    // the chosen type.
                    if(StringDbNull(pDtRechargeInfo["DT_ID"]) != string.Empty && Convert.ToInt32(pDtRechargeInfo["DT_ID"]) == 6)
                        lRISTF_DOCNBR = pDtRechargeInfo["RISTF_DOCNBR"].ToString();
                    else
                        lRISTF_DOCNBR = pDtRechargeInfo["RISTF_DOCNBR2"].ToString();
                    
                    // For example, DT_ID 1 with DT_ID2 6 takes the CPF number from RISTF_DOCNBR2.
                    // The type given to the lookup is fixed at 6 either way.
                    lDT_ID = new decimal(6);
                    LogProcess("4", "Existe o documento do tipo CPF:" + lRISTF_DOCNBR + " na base de dados");
                }
                else
                {
                    if (StringDbNull(pDtRechargeInfo["DT_ID"]) != string.Empty && Convert.ToInt32(pDtRechargeInfo["DT_ID"]) == 1)
                        lRISTF_DOCNBR = pDtRechargeInfo["RISTF_DOCNBR"].ToString();
                    else
                        lRISTF_DOCNBR = pDtRechargeInfo["RISTF_DOCNBR2"].ToString();
                    // The same choice for RG, with the lookup type fixed at 1.
                    lDT_ID = new decimal(1);
                    LogProcess("4", "Existe o documento do tipo RG:" + lRISTF_DOCNBR + " na base de dados");
                }

                // The lookup runs on pTransaction, so it also sees rows this transaction has
                // written but not yet committed.
                SelectCommand lCmdUSR_CPF = new SelectCommand(QUERYCPF_USR);
                lCmdUSR_CPF.Fields.Add("RISTF_DOCNBR", lRISTF_DOCNBR);
                // lDT_ID is 6 or 1 here, compared with USERDOCUMENTS.DT_ID by the query.
                lCmdUSR_CPF.Fields.Add("DT_ID", lDT_ID);
                // The user is looked up among active documents of active users. If there is more
                // than one match, the scalar value (normally from the first row) decides.
                pUSR_ID = Convert.ToDecimal(lCmdUSR_CPF.ReturnScalar(pTransaction));

                LogProcess("3", "Início de atualização dos dados para o usuário já cadastrado USR_ID:" + pUSR_ID);
                // The user is loaded with its documents, addresses, e-mails and telephones. The
                // checks below read them so that only what the user lacks is added.
                User lUsr = new User(pUSR_ID);

                bool lCPF = false;
                bool lRG = false;

                // One pass over the stored documents records whether types 6 and 1 exist.
                foreach (DataRow lDr in lUsr.userDocuments.Rows)
                {
                    if (Convert.ToInt32(lDr["DT_ID"]) == 6) lCPF = true;
                    if (Convert.ToInt32(lDr["DT_ID"]) == 1) lRG = true;
                }

                // A document type is added only when the user has none of that type yet, and only
                // from the column whose type matches.
                if (!lRG)
                {
                    LogProcess("4", "Adicionando RG");
                    if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]) != string.Empty && Convert.ToInt32(pDtRechargeInfo["DT_ID"]) == 1)
                        lUsr.AddDocuments(
                            new decimal(1),
                            StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]),
                            pTransaction);

                    // The second pair of columns is checked independently of the first, so an RG
                    // held in DT_ID2 is also added.
                    if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]) != string.Empty && Convert.ToInt32(pDtRechargeInfo["DT_ID2"]) == 1)
                        lUsr.AddDocuments(
                            new decimal(1),
                            StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]),
                            pTransaction);
                }
                if (!lCPF)
                {
                    LogProcess("4", "Adicionando CPF");
                    // CPF is added the same way, from whichever column holds type 6.
                    if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]) != string.Empty && Convert.ToInt32(pDtRechargeInfo["DT_ID"]) == 6)
                        lUsr.AddDocuments(
                            new decimal(6),
                            StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]),
                            pTransaction);

                    if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]) != string.Empty && Convert.ToInt32(pDtRechargeInfo["DT_ID2"]) == 6)
                        lUsr.AddDocuments(
                            new decimal(6),
                            StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]),
                            pTransaction);

                }
                bool lHaveAddress = false;
                foreach (DataRow dr in lUsr.userAddresses.Rows)
                {
                    // Address type 1 counts as "has address". The address is added only when all
                    // required parts are filled in. The complement may be empty.
                    if (Convert.ToDecimal(dr["AT_ID"]) == 1)
                    {
                        lHaveAddress = true;
                        break;
                    }
                }
                if (!lHaveAddress)
                {
                    if (StringDbNull(pDtRechargeInfo["RISTF_ADDNBR"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ADDRESS"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_DISTRICT"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_CITY"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ST_CODE"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ZIP"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando endereço");
                        lUsr.AddAddress(new decimal(1), "", StringDbNull(pDtRechargeInfo["RISTF_ST_CODE"]),
                        StringDbNull(pDtRechargeInfo["RISTF_ADDRESS"]), StringDbNull(pDtRechargeInfo["RISTF_ADDNBR"]),
                        StringDbNull(pDtRechargeInfo["RISTF_ADDCOMP"]), StringDbNull(pDtRechargeInfo["RISTF_DISTRICT"]),
                        StringDbNull(pDtRechargeInfo["RISTF_CITY"]), StringDbNull(pDtRechargeInfo["RISTF_ZIP"]), pTransaction);
                    }
                }
                // Email and phone are added only when the user has none at all. Existing contacts
                // are never replaced.
                if (lUsr.userEmails.Rows.Count == 0 && StringDbNull(pDtRechargeInfo["RISTF_EMAIL"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando e-mail");
                    lUsr.AddEmails(new decimal(2), pDtRechargeInfo["RISTF_EMAIL"].ToString(), pTransaction);
                }
                if (lUsr.userTelephones.Rows.Count == 0 && StringDbNull(pDtRechargeInfo["RISTF_TEL_NUMBER"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando telefone");
                    // The area code is converted without a null check, so a phone number without
                    // an area code makes the row fail.
                    lUsr.AddTelephones(new decimal(2), Convert.ToDecimal(pDtRechargeInfo["RISTF_TEL_AREACODE"]),
                        pDtRechargeInfo["RISTF_TEL_NUMBER"].ToString(), string.Empty, pTransaction);
                }

                // Gender, income band (FG_ID) and schooling (SC_ID) from the row overwrite the
                // values of the existing user whenever they are present.
                if (StringDbNull(pDtRechargeInfo["RISTF_GENDER"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando sexo");
                    lUsr.USR_GENDER = pDtRechargeInfo["RISTF_GENDER"].ToString();
                }

                if (StringDbNull(pDtRechargeInfo["FG_ID"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando renda familiar");
                    // FG_ID and SC_ID are converted to decimal, so when present they must be
                    // numeric or the row fails and rolls back.
                    lUsr.FG_ID = Convert.ToDecimal(pDtRechargeInfo["FG_ID"]);
                }

                if (StringDbNull(pDtRechargeInfo["SC_ID"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando escolaridade");
                    lUsr.SC_ID = Convert.ToDecimal(pDtRechargeInfo["SC_ID"]);
                }

                LogProcess("3", "Fim de atualização dos dados para o usuário já cadastrado USR_ID:" + pUSR_ID);

                ///////////////////////////////////////////////////////////////////////////////////
                // ADICIONA O TIPO DE USUÁRIO                                                    //
                ///////////////////////////////////////////////////////////////////////////////////
                LogProcess("3", "Início de atualização de tipo de usuário (VT) para o usuário já cadastrado USR_ID:" + pUSR_ID);
                SelectCommand lCmdTypeVT = new SelectCommand(QUERY_VT_TYPE);
                // The user type comes from the USERTYPE setting, which must parse as a decimal.
                lCmdTypeVT.Fields.Add("UT_ID", decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")));
                lCmdTypeVT.Fields.Add("USR_ID", pUSR_ID);

                // This count runs on a separate connection, so it does not see uncommitted rows
                // written by pTransaction.
                int lTypeExists = Convert.ToInt32(lCmdTypeVT.ReturnScalar(DataBase.Instance.CreateDatabase()));
                // When the user does not have the type yet, sequence 1 is inserted and used below.
                decimal lUSRUT_SEQNBR = new decimal(1);
                LogProcess("4", "Verificando existencia do tipo de usuário de VT na base de dados");

                // A non-zero count means the link exists. Its sequence number is then read and
                // reused instead of inserting a second link.
                if (lTypeExists != 0)
                {
                    SelectCommand lCmdUSRUT_SEQNBR = new SelectCommand(QUERYUSRSEQNBR);
                    lCmdUSRUT_SEQNBR.Fields.Add("UT_ID", decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")));
                    lCmdUSRUT_SEQNBR.Fields.Add("USR_ID", pUSR_ID);

                    // The sequence is read on a new connection, like the count above.
                    lUSRUT_SEQNBR = Convert.ToDecimal(lCmdUSRUT_SEQNBR.ReturnScalar(DataBase.Instance.CreateDatabase()));
                }
                else
                {
                    InsertCommand lCmdInsUsrType = new InsertCommand("USERSXUSERTYPES");

                    lCmdInsUsrType.Fields.Add("USR_ID", pUSR_ID);
                    lCmdInsUsrType.Fields.Add("UT_ID", decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")));
                    lCmdInsUsrType.Fields.Add("USRUT_SEQNBR", 1);
                    lCmdInsUsrType.Fields.Add("USRUT_STATUS", "A");
                    lCmdInsUsrType.Fields.Add("USRUT_REGDATE", DateTime.Now);
                    lCmdInsUsrType.Fields.Add("USRUT_REGUSER", gRegUserProcess);

                    // The inserted link belongs to pTransaction and is undone if the row rolls
                    // back.
                    lCmdInsUsrType.Execute(pTransaction);                                
                }

                LogProcess("3", "Fim de atualização de tipo de usuário (VT) para o usuário já cadastrado USR_ID:" + pUSR_ID);

                LogProcess("3", "Início de atualização dos dados do usuário de recarga com os dados do usuário. USR_ID:" + pUSR_ID);
                // Linking USR_ID to the recharge record is what removes the row from later "USR_ID
                // IS NULL" selections.
                RechargeInfo.UpdateUSR_ID(
                    pUSR_ID,
                    pINTERNAL_RI_ID,
                    lUSRUT_SEQNBR,
                    decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")),
                    pTransaction);

                // The status is set to Waiting, which the card queries select as
                // RISTF_STATUSGENERATIONCARD = 'T'.
                RechargeInfoStaffs.UpdateStatusGenerationCard(pTransaction, pINTERNAL_RI_ID, RechargeInfoStaffs.StatusGenerationCard.Waiting, this.RegUser);
                LogProcess("3", "Fim de atualização dos dados do usuário de recarga com os dados do usuário. USR_ID:" + pUSR_ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Links a recharge record to an existing user found through one of the configured document
        /// types, then completes the user as the CPF/RG overload does. It differs in that documents
        /// are compared by the row's own DT_ID and DT_ID2 instead of the fixed types 6 and 1.
        /// </summary>
        private void UpdateUserToRechargeInfo(DataRow pDtRechargeInfo, Dictionary<int, bool> pIdentifyDocuments, decimal pINTERNAL_RI_ID, Transaction pTransaction, out decimal pUSR_ID)
        {
            try
            {
                // These stay 0 and empty unless the loop below finds a found document. The caller
                // reaches this overload only when at least one entry holds false.
                decimal lDT_ID = new decimal(0);
                string lRISTF_DOCNBR = string.Empty;

                // The first dictionary entry whose value is false (document found) and that
                // matches DT_ID or DT_ID2 gives the number used for the lookup.
                foreach (KeyValuePair<int, bool> lDataDocument in pIdentifyDocuments)
                {
                    // For example, with entries {3: true, 4: false}, DT_ID 3 and DT_ID2 4, key 3
                    // is passed over because its value is true. Key 4 then matches DT_ID2, so
                    // RISTF_DOCNBR2 is used with type 4.
                    if(Convert.ToInt32(pDtRechargeInfo["DT_ID"]) == lDataDocument.Key && !lDataDocument.Value)
                    {
                        LogProcess("4", "Existe o documento do tipo " + pDtRechargeInfo["DT_ID"].ToString() + ": " + pDtRechargeInfo["RISTF_DOCNBR"].ToString() + " na base de dados");
                        lRISTF_DOCNBR = pDtRechargeInfo["RISTF_DOCNBR"].ToString();
                        lDT_ID = lDataDocument.Key;
                        break;
                    }
                    // DT_ID2 is tested after DT_ID for the same entry. When both columns hold
                    // found types, the first entry in enumeration order that matches either column
                    // decides.
                    if (Convert.ToInt32(pDtRechargeInfo["DT_ID2"]) == lDataDocument.Key && !lDataDocument.Value)
                    {
                        LogProcess("4", "Existe o documento do tipo " + pDtRechargeInfo["DT_ID2"].ToString() + ": " + pDtRechargeInfo["RISTF_DOCNBR2"].ToString() + " na base de dados");
                        lRISTF_DOCNBR = pDtRechargeInfo["RISTF_DOCNBR2"].ToString();
                        lDT_ID = lDataDocument.Key;
                        break;
                    }
                }

                SelectCommand lCmdUSR_CPF = new SelectCommand(QUERYCPF_USR);
                lCmdUSR_CPF.Fields.Add("RISTF_DOCNBR", lRISTF_DOCNBR);
                lCmdUSR_CPF.Fields.Add("DT_ID", lDT_ID);
                pUSR_ID = Convert.ToDecimal(lCmdUSR_CPF.ReturnScalar(pTransaction));

                LogProcess("3", "Início de atualização dos dados para o usuário já cadastrado USR_ID:" + pUSR_ID);
                User lUsr = new User(pUSR_ID);

                bool lDocumentType1 = false;
                bool lDocumentType2 = false;

                foreach (DataRow lDr in lUsr.userDocuments.Rows)
                {
                    // Documents are compared by type only. A user who has a document of the same
                    // type with a different number gets nothing added.
                    if (StringDbNull(pDtRechargeInfo["DT_ID"]) != string.Empty && Convert.ToInt32(lDr["DT_ID"]) == Convert.ToInt32(pDtRechargeInfo["DT_ID"])) lDocumentType1 = true;
                    if (StringDbNull(pDtRechargeInfo["DT_ID2"]) != string.Empty && Convert.ToInt32(lDr["DT_ID"]) == Convert.ToInt32(pDtRechargeInfo["DT_ID2"])) lDocumentType2 = true;
                }

                // Document 1 is added with the row's DT_ID as its type, and only when its number
                // is present. Document 2 follows the same rule with DT_ID2.
                if (!lDocumentType1)
                {
                    LogProcess("4", "Adicionando Documento 1");
                    if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]) != string.Empty)
                        lUsr.AddDocuments( Convert.ToInt32(pDtRechargeInfo["DT_ID"]), StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]), pTransaction);
                }
                if (!lDocumentType2)
                {
                    LogProcess("4", "Adicionando Documento 2");
                    if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]) != string.Empty)
                        lUsr.AddDocuments( Convert.ToInt32(pDtRechargeInfo["DT_ID2"]), StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]), pTransaction);
                }
                // Address and contacts are added only when the user has none. Gender, income band
                // and schooling are set whenever the row has them, as in the CPF/RG overload.
                bool lHaveAddress = false;
                foreach (DataRow dr in lUsr.userAddresses.Rows)
                {
                    if (Convert.ToDecimal(dr["AT_ID"]) == 1)
                    {
                        lHaveAddress = true;
                        break;
                    }
                }
                if (!lHaveAddress)
                {
                    if (StringDbNull(pDtRechargeInfo["RISTF_ADDNBR"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ADDRESS"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_DISTRICT"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_CITY"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ST_CODE"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ZIP"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando endereço");
                        lUsr.AddAddress(new decimal(1), "", StringDbNull(pDtRechargeInfo["RISTF_ST_CODE"]),
                        StringDbNull(pDtRechargeInfo["RISTF_ADDRESS"]), StringDbNull(pDtRechargeInfo["RISTF_ADDNBR"]),
                        StringDbNull(pDtRechargeInfo["RISTF_ADDCOMP"]), StringDbNull(pDtRechargeInfo["RISTF_DISTRICT"]),
                        StringDbNull(pDtRechargeInfo["RISTF_CITY"]), StringDbNull(pDtRechargeInfo["RISTF_ZIP"]), pTransaction);
                    }
                }
                if (lUsr.userEmails.Rows.Count == 0 && StringDbNull(pDtRechargeInfo["RISTF_EMAIL"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando e-mail");
                    lUsr.AddEmails(new decimal(2), pDtRechargeInfo["RISTF_EMAIL"].ToString(), pTransaction);
                }
                if (lUsr.userTelephones.Rows.Count == 0 && StringDbNull(pDtRechargeInfo["RISTF_TEL_NUMBER"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando telefone");
                    lUsr.AddTelephones(new decimal(2), Convert.ToDecimal(pDtRechargeInfo["RISTF_TEL_AREACODE"]),
                        pDtRechargeInfo["RISTF_TEL_NUMBER"].ToString(), string.Empty, pTransaction);
                }

                if (StringDbNull(pDtRechargeInfo["RISTF_GENDER"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando sexo");
                    lUsr.USR_GENDER = pDtRechargeInfo["RISTF_GENDER"].ToString();
                }

                if (StringDbNull(pDtRechargeInfo["FG_ID"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando renda familiar");
                    lUsr.FG_ID = Convert.ToDecimal(pDtRechargeInfo["FG_ID"]);
                }

                if (StringDbNull(pDtRechargeInfo["SC_ID"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando escolaridade");
                    lUsr.SC_ID = Convert.ToDecimal(pDtRechargeInfo["SC_ID"]);
                }

                LogProcess("3", "Fim de atualização dos dados para o usuário já cadastrado USR_ID:" + pUSR_ID);

                ///////////////////////////////////////////////////////////////////////////////////
                // ADICIONA O TIPO DE USUÁRIO                                                    //
                ///////////////////////////////////////////////////////////////////////////////////
                LogProcess("3", "Início de atualização de tipo de usuário (VT) para o usuário já cadastrado USR_ID:" + pUSR_ID);
                // USERTYPE is read and parsed again for each use. It must hold a decimal, or
                // decimal.Parse throws and the row rolls back.
                SelectCommand lCmdTypeVT = new SelectCommand(QUERY_VT_TYPE);
                lCmdTypeVT.Fields.Add("UT_ID", decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")));
                lCmdTypeVT.Fields.Add("USR_ID", pUSR_ID);

                // As in the other overload, the count runs on a new connection, so only committed
                // links are counted.
                int lTypeExists = Convert.ToInt32(lCmdTypeVT.ReturnScalar(DataBase.Instance.CreateDatabase()));
                // Starts at 1 because a link inserted below always uses sequence 1.
                decimal lUSRUT_SEQNBR = new decimal(1);
                LogProcess("4", "Verificando existencia do tipo de usuário de VT na base de dados");

                if (lTypeExists != 0)
                {
                    SelectCommand lCmdUSRUT_SEQNBR = new SelectCommand(QUERYUSRSEQNBR);
                    lCmdUSRUT_SEQNBR.Fields.Add("UT_ID", decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")));
                    lCmdUSRUT_SEQNBR.Fields.Add("USR_ID", pUSR_ID);

                    lUSRUT_SEQNBR = Convert.ToDecimal(lCmdUSRUT_SEQNBR.ReturnScalar(DataBase.Instance.CreateDatabase()));
                }
                else
                {
                    InsertCommand lCmdInsUsrType = new InsertCommand("USERSXUSERTYPES");

                    lCmdInsUsrType.Fields.Add("USR_ID", pUSR_ID);
                    lCmdInsUsrType.Fields.Add("UT_ID", decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")));
                    lCmdInsUsrType.Fields.Add("USRUT_SEQNBR", 1);
                    lCmdInsUsrType.Fields.Add("USRUT_STATUS", "A");
                    lCmdInsUsrType.Fields.Add("USRUT_REGDATE", DateTime.Now);
                    lCmdInsUsrType.Fields.Add("USRUT_REGUSER", gRegUserProcess);

                    lCmdInsUsrType.Execute(pTransaction);
                }

                LogProcess("3", "Fim de atualização de tipo de usuário (VT) para o usuário já cadastrado USR_ID:" + pUSR_ID);

                LogProcess("3", "Início de atualização dos dados do usuário de recarga com os dados do usuário. USR_ID:" + pUSR_ID);
                RechargeInfo.UpdateUSR_ID(
                    pUSR_ID,
                    pINTERNAL_RI_ID,
                    lUSRUT_SEQNBR,
                    decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB")),
                    pTransaction);

                RechargeInfoStaffs.UpdateStatusGenerationCard(pTransaction, pINTERNAL_RI_ID, RechargeInfoStaffs.StatusGenerationCard.Waiting, this.RegUser);
                LogProcess("3", "Fim de atualização dos dados do usuário de recarga com os dados do usuário. USR_ID:" + pUSR_ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates a platform user from a staff row, adds its documents, address and contacts,
        /// gives it a user type, and links the recharge record to it. Every call that writes
        /// receives pTransaction.
        /// </summary>
        private void CreateUserToRechargeInfo(DataRow pDtRechargeInfo, decimal pINTERNAL_RI_ID, Transaction pTransaction)
        {
            try
            {
                LogProcess("3", "Início de criação de usuário a partir do usuário de recarga.");

                ///////////////////////////////////////////////////////////////////////////////////
                // ADICIONA USUÁRIO                                                              //
                ///////////////////////////////////////////////////////////////////////////////////
                decimal lUT_ID;
                // A new user gets every available document, address and contact straight from the
                // staff row.
                User lUsr = new User();
                // Name and mother's name become empty strings when null.
                lUsr.USR_NAME = StringDbNull(pDtRechargeInfo["RISTF_NAME"]);
                // A null birth date is stored as DateTime.MinValue.
                lUsr.USR_BIRTHDATE = DateDbNull(pDtRechargeInfo["RISTF_BIRTHDATE"]);
                lUsr.USR_NAMEMOTHER = StringDbNull(pDtRechargeInfo["RISTF_NAMEMOTHER"]);
                lUsr.USR_REGUSER = gRegUserProcess;
                
                LogProcess("4", "Adicionando usuário");
                // UpdateUSR_ID reads lUsr.USR_ID later, and all the child rows below are added
                // through this same object after the insert.
                lUsr.Add(pTransaction);

                // Each document takes the type from its own column. DT_ID is converted without a
                // null check, so it has to be set whenever RISTF_DOCNBR is.
                if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando documento do tipo " + pDtRechargeInfo["DT_ID"]);
                    lUsr.AddDocuments(
                        Convert.ToInt32(pDtRechargeInfo["DT_ID"]),
                        StringDbNull(pDtRechargeInfo["RISTF_DOCNBR"]),
                        pTransaction);
                }

                if (StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando documento do tipo " + pDtRechargeInfo["DT_ID2"]);
                    lUsr.AddDocuments(
                        Convert.ToInt32(pDtRechargeInfo["DT_ID2"]),
                        StringDbNull(pDtRechargeInfo["RISTF_DOCNBR2"]),
                        pTransaction);
                }

                if (StringDbNull(pDtRechargeInfo["RISTF_ADDNBR"]) != string.Empty && 
                    StringDbNull(pDtRechargeInfo["RISTF_ADDRESS"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_DISTRICT"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_CITY"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ST_CODE"]) != string.Empty &&
                    StringDbNull(pDtRechargeInfo["RISTF_ZIP"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando endereço");
                    lUsr.AddAddress(new decimal(1), "", StringDbNull(pDtRechargeInfo["RISTF_ST_CODE"]),
                        StringDbNull(pDtRechargeInfo["RISTF_ADDRESS"]), StringDbNull(pDtRechargeInfo["RISTF_ADDNBR"]),
                        StringDbNull(pDtRechargeInfo["RISTF_ADDCOMP"]), StringDbNull(pDtRechargeInfo["RISTF_DISTRICT"]),
                        StringDbNull(pDtRechargeInfo["RISTF_CITY"]), StringDbNull(pDtRechargeInfo["RISTF_ZIP"]), pTransaction);
                }

                if (StringDbNull(pDtRechargeInfo["RISTF_EMAIL"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando e-mail");
                    lUsr.AddEmails(new decimal(2), pDtRechargeInfo["RISTF_EMAIL"].ToString(), pTransaction);
                }
                if (StringDbNull(pDtRechargeInfo["RISTF_TEL_NUMBER"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando telefone");
                    lUsr.AddTelephones(new decimal(2), Convert.ToDecimal(pDtRechargeInfo["RISTF_TEL_AREACODE"]),
                        pDtRechargeInfo["RISTF_TEL_NUMBER"].ToString(), string.Empty, pTransaction);
                }

                if (StringDbNull(pDtRechargeInfo["RISTF_GENDER"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando sexo");
                    lUsr.USR_GENDER = pDtRechargeInfo["RISTF_GENDER"].ToString();
                }

                if (StringDbNull(pDtRechargeInfo["FG_ID"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando renda familiar");
                    lUsr.FG_ID = Convert.ToDecimal(pDtRechargeInfo["FG_ID"]);
                }

                if (StringDbNull(pDtRechargeInfo["SC_ID"]) != string.Empty)
                {
                    LogProcess("4", "Adicionando escolaridade");
                    lUsr.SC_ID = Convert.ToDecimal(pDtRechargeInfo["SC_ID"]);
                }

                ///////////////////////////////////////////////////////////////////////////////////
                // ADICIONA O TIPO DE USUÁRIO                                                    //
                ///////////////////////////////////////////////////////////////////////////////////
                LogProcess("4", "Adicionando o sequencial do próximo tipo de usuário");
                // RECHARGEINFO.UT_ID takes priority, and the USERTYPE setting is the fallback.
                if (!string.IsNullOrEmpty(pDtRechargeInfo["UT_ID"].ToString()))
                    lUT_ID = Convert.ToDecimal(pDtRechargeInfo["UT_ID"].ToString());
                else
                    lUT_ID = decimal.Parse(Settings.ReturnSPValue("USERTYPE", "VTWEB"));

                // AddType returns the sequence number of the type it creates, and that number is
                // stored on the recharge record.
                decimal lUSRUT_SEQNBR = lUsr.AddType(lUT_ID, pTransaction);
                ///////////////////////////////////////////////////////////////////////////////////
                // ADICIONA USUÁRIO PARA O REGISTRO DE VT                                        //
                ///////////////////////////////////////////////////////////////////////////////////

                LogProcess("4", "Adicionando os dados de usuário para o usuário de recarga");
                // The lUT_ID given to AddType is stored together with the sequence AddType
                // returned, so the link names the type that was actually created.
                RechargeInfo.UpdateUSR_ID(lUsr.USR_ID, pINTERNAL_RI_ID, lUSRUT_SEQNBR, lUT_ID, pTransaction);

                RechargeInfoStaffs.UpdateStatusGenerationCard(pTransaction, pINTERNAL_RI_ID, RechargeInfoStaffs.StatusGenerationCard.Waiting, this.RegUser);
                LogProcess("3", "Fim de criação de usuário a partir do usuário de recarga.");
            }
            catch (Exception ex)
            {
                // The error is logged at level 3 and rethrown, so the caller's catch rolls back
                // the whole row, including the user inserted above.
                LogProcess("3", "Erro na criação de usuário a partir do usuário de recarga. Erro: " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when the active staff row of pRi_Id is marked Waiting ('T'), belongs to a
        /// provider not in status 'I', and its user has no card of the target design. For example,
        /// with RECHARGEINFO.CD_ID null, CDIDRECHARGEINFO set to 4 and the user already holding a
        /// card of design 4, the LEFT JOIN finds that card. The IS NULL filters then drop the row,
        /// the count is 0 and the result is false.
        /// </summary>
        private bool VerifyExistCardToRechargeInfo(decimal pRi_Id)
        {
            string lSQL, lConditionStatusPrv;

            string lChkRIStatus = Settings.ReturnSPValue("CHECKRISTATUS", "VTWEB");

            if (lChkRIStatus != "0") lConditionStatusPrv = " RI_STATUS = 'A'"; else lConditionStatusPrv = " 1 = 1 ";

            // Counts matching rows that still have no card of the target design. The design is
            // RECHARGEINFO.CD_ID when set, and the CDIDRECHARGEINFO setting otherwise.
            lSQL = @" SELECT COUNT(*) 
                          FROM (SELECT DISTINCT CARDSXUSERS.CRD_SNR,
                                       CARDSXUSERS.ISS_ID,
                                       CARDSXUSERS.CD_ID,
                                       RECHARGEINFOSTAFFS.RI_ID,
                                       RECHARGEINFO.USR_ID,
                                       RECHARGEINFO.CD_ID       as RI_CD_ID,
                                       RECHARGEINFO.CTE_ID      as RI_CTE_ID
                                  FROM RECHARGEINFO
                                 INNER JOIN RECHARGEINFOSTAFFS
                                    ON (
                                        RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID 
                                        AND  RISTF_STATUS = 'A'
                                       )
                                 INNER JOIN PROVIDERS
                                    ON (RECHARGEINFO.PRV_ID = PROVIDERS.PRV_ID)
                                  LEFT JOIN CARDSXUSERS
                                    ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID 
                                        AND (
                                            (RECHARGEINFO.CD_ID IS NULL AND CARDSXUSERS.CD_ID = " + Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB") + @")
                                             
                                        OR  (RECHARGEINFO.CD_ID IS NOT NULL 
                                             AND CARDSXUSERS.CD_ID = RECHARGEINFO.CD_ID)
                                            ))
                                 WHERE RECHARGEINFOSTAFFS.RISTF_STATUS = 'A'
                                   AND RECHARGEINFOSTAFFS.RISTF_STATUSGENERATIONCARD = 'T'
                                   AND PROVIDERS.PRV_STATUS <> 'I'
                                   AND CARDSXUSERS.ISS_ID IS NULL
                                   AND CARDSXUSERS.CD_ID IS NULL
                                   AND CARDSXUSERS.CRD_SNR IS NULL
                                   AND {0}";

            lSQL = string.Format(lSQL, lConditionStatusPrv);

            // The RI_ID filter is added after Format, so the ">>RI_ID" marker is not touched by
            // the placeholder replacement.
            lSQL = lSQL + " AND RECHARGEINFOSTAFFS.RI_ID = >>RI_ID ) AUX ";

            SelectCommand lCmdCount = new SelectCommand(lSQL);
            lCmdCount.Fields.Add("RI_ID", pRi_Id);

            // DBToDecimal converts the count, and any positive value means the staff row still
            // qualifies.
            decimal lCount = lCmdCount.ReturnScalar(DataBase.Instance.CreateDatabase()).DBToDecimal();

            if (lCount > 0)
                return true;
            else
                return false;
                
        }

        /// <summary>
        /// Selects Waiting staff rows whose user has no card of the target design, for the first
        /// card pass. Providers in status 'I', 'S' or 'U' are left out. The card columns come from
        /// the LEFT JOIN, which the WHERE keeps null.
        /// </summary>
        private DataTable ReturnRechargeInfoToProcessCards()
        {
            string lSQL = string.Empty;

            string lConditionStatusPrv = string.Empty;

            string lWHERELAYOUT_001 = string.Empty;

            DataTable lDtRechargeInfoExec = null;

            SelectCommand lCmdRechargeInfoExec = null;

            try
            {
                string lChkRIStatus = Settings.ReturnSPValue("CHECKRISTATUS", "VTWEB");
                if (lChkRIStatus != "0") lConditionStatusPrv = " RI_STATUS = 'A'"; else lConditionStatusPrv = " 1 = 1 ";

                //SELECT
                lSQL = @" 
                              SELECT DISTINCT
				                       CARDSXUSERS.CRD_SNR,  
				                       CARDSXUSERS.ISS_ID, 
				                       CARDSXUSERS.CD_ID,                          
                                       RECHARGEINFOSTAFFS.RI_ID,                                        
                                       RECHARGEINFO.USR_ID,
                                       RECHARGEINFO.CD_ID as RI_CD_ID,
                                       RECHARGEINFO.CTE_ID as RI_CTE_ID
				              FROM 
                                RECHARGEINFO
				                INNER JOIN     RECHARGEINFOSTAFFS          ON (RECHARGEINFO.RI_ID                  = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS='A') 
                                INNER JOIN     PROVIDERS                   ON (RECHARGEINFO.PRV_ID                 = PROVIDERS.PRV_ID )";
                // Only active recharge orders in status 'P', 'Q' or 'R' qualify. This selection
                // accepts 'R', which the first user selection does not.
                if (Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "1")
                {
                    lSQL += @"
                                                INNER JOIN      RECHARGEORDERDT             ON RECHARGEINFO.RI_ID                  = RECHARGEORDERDT.RI_ID 
                                                INNER JOIN      RECHARGEORDERMT             ON RECHARGEORDERMT.ROM_TRANID          = RECHARGEORDERDT.ROM_TRANID
                                                                                            AND RECHARGEORDERMT.ROM_SEQNBR         = RECHARGEORDERDT.ROM_SEQNBR
                                                                                            AND RECHARGEORDERMT.ROM_TRANID         = RECHARGEORDERDT.ROM_TRANID
                                                                                            AND RECHARGEORDERMT.PRV_ID             = RECHARGEORDERDT.PRV_ID                                                                   
                                                                                            AND RECHARGEORDERMT.ROM_RECSTAT        = 'A'
                                                                                            AND RECHARGEORDERMT.ROM_STATUS         IN ('P','Q','R')";
                }

                // CDIDRECHARGEINFO is inserted into the SQL text, so it must be a plain number.
                // The join looks for the user's card of the record's own design, or of that
                // default design when the record has none.
                lSQL += @"
                                            LEFT JOIN      CARDSXUSERS                     ON (RECHARGEINFO.USR_ID                 = CARDSXUSERS.USR_ID                                
                                                                                                AND 
                                                                                                    ( 
                                                                                                        (RECHARGEINFO.CD_ID IS NULL AND CARDSXUSERS.CD_ID  = " + Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB") + @" )
                                                                                                        OR                         
                                                                                                        (RECHARGEINFO.CD_ID IS NOT NULL AND CARDSXUSERS.CD_ID = RECHARGEINFO.CD_ID)
                                                                                                    )
                                                                                               )";

                lSQL += @"
				                 WHERE  
                                        RECHARGEINFOSTAFFS.RISTF_STATUS  = 'A'  
                                    AND RECHARGEINFOSTAFFS.RISTF_STATUSGENERATIONCARD = 'T'
                                    AND PROVIDERS.PRV_STATUS <> 'I'
                                    AND PROVIDERS.PRV_STATUS <> 'S'
                                    AND PROVIDERS.PRV_STATUS <> 'U'
                                    AND CARDSXUSERS.ISS_ID IS NULL AND CARDSXUSERS.CD_ID IS NULL AND CARDSXUSERS.CRD_SNR IS NULL
                                    AND " + lConditionStatusPrv + " ";

                // Ordering by USR_ID keeps all records of one user next to each other, which the
                // card loop uses to tell a new user from the previous one.
                lSQL += @"
                                 ORDER BY 
                                    RECHARGEINFO.USR_ID ASC";

                lWHERELAYOUT_001 = lSQL;

                // The same stop check as in the user selections: null tells the caller to end the
                // run.
                if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                {
                    LogProcess("1", "Processo parado manualmente");

                    if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                        ErrorLog("P");
                    else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                        ErrorLog("R");

                    return lDtRechargeInfoExec;
                }

                LogProcess("3", "Início da Query para retornar os dados de processamento de cartões.");

                lCmdRechargeInfoExec = new SelectCommand(lWHERELAYOUT_001);
                lDtRechargeInfoExec = lCmdRechargeInfoExec.ReturnData(DataBase.Instance.CreateDatabase());

                LogProcess("3", "Fim da Query para retornar os dados de processamento de cartões.");

                return lDtRechargeInfoExec;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Selects replacement-card candidates and hands each one to ProcessCardHotlistDetail.
        /// Errors are logged at level 3 and rethrown, so the v2 run ends with status 'E'.
        /// </summary>
        private void ProcessCardHotlist()
        {
            try
            {
                LogProcess("2", "Início da rotina de processamento de segunda via de cartões.");
                LogProcess("3", "Início da consulta de registros a serem processados.");

                StringBuilder lSQL = new StringBuilder();

                // Replacement cards are issued for card-order lines in status 'T' whose staff row
                // is marked 'S' and whose user holds a card of the ordered design in status 'I' or
                // 'H'. MAX(CRD_SNR) picks the highest serial number among those cards.
                lSQL.Append(@" 
                                      SELECT 
                                               MAX(CARDSXUSERS.CRD_SNR) AS CRD_SNR,  
                                               CARDORDERDT.ISS_ID, 
                                               CARDORDERDT.CD_ID,                          
                                               RECHARGEINFO.RI_ID,                                        
                                               RECHARGEINFO.USR_ID,
                                               CARDORDERDT.UT_ID
                                      FROM 
                                        RECHARGEINFO
                                        INNER JOIN     RECHARGEINFOSTAFFS          ON      RECHARGEINFO.RI_ID                  = RECHARGEINFOSTAFFS.RI_ID 
                                                                                       AND RECHARGEINFOSTAFFS.RISTF_STATUS     = 'A'
                                        INNER JOIN     PROVIDERS                   ON      RECHARGEINFO.PRV_ID                 = PROVIDERS.PRV_ID 
                                        INNER JOIN     CARDORDERDT                 ON      RECHARGEINFO.RI_ID                  = CARDORDERDT.RI_ID 
                                        INNER JOIN     CARDORDERMT                 ON      CARDORDERMT.COM_ID                  = CARDORDERDT.COM_ID
                                        INNER JOIN     CARDSXUSERS                 ON      RECHARGEINFO.USR_ID                 = CARDSXUSERS.USR_ID
                                                                                       AND CARDORDERDT.CD_ID                   = CARDSXUSERS.CD_ID
                                                                                       AND CARDSXUSERS.CRDUSR_STATUS           IN ('I','H')
                                      WHERE  
                                                RECHARGEINFOSTAFFS.RISTF_STATUS                 = 'A'  
                                            AND RECHARGEINFOSTAFFS.RISTF_STATUSGENERATIONCARD   = 'S'
                                            AND CARDORDERDT.COD_STATUS                          = 'T'
                                            AND PROVIDERS.PRV_STATUS                            <> 'I'                                                    
                                        ");

                // With CREATECARDORDERPAYED "1", only orders in status 'P', 'Q' or 'R' qualify.
                if (Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "1")
                    lSQL.Append(" AND CARDORDERMT.COM_STATUS IN ('P','Q','R') ");

                // Grouping on the order-line and user columns gives one row per RI_ID, design and
                // user type, with MAX choosing the old card's serial. For example, cards with
                // serials 10 and 25 of the ordered design, both in status 'I', give one row with
                // CRD_SNR 25.
                lSQL.Append(@"
                                        GROUP BY
                                               CARDORDERDT.ISS_ID, 
                                               CARDORDERDT.CD_ID,                          
                                               RECHARGEINFO.RI_ID,                                        
                                               RECHARGEINFO.USR_ID,
                                               CARDORDERDT.UT_ID    
                                        ");

                // The query runs on a new connection, outside the per-card transactions.
                SqlQuery lSQY = new SqlQuery(
                    DataBase.Instance.CreateDatabase(),
                    lSQL.ToString());

                DataTable lDt = lSQY.ExecuteDataTable();

                LogProcess("3", "Fim da consulta de registros a serem processados. Total de cartões de segunda via a serem gerados" + lDt.Rows.Count.ToString());
                LogProcess("3", "Início do processamento de segunda via de cartão. Total de cartões de segunda via a serem gerados" + lDt.Rows.Count.ToString());

                // This loop does not check the run status, so once it starts it attempts every
                // selected row until one throws.
                foreach (DataRow lDr in lDt.Rows)
                {
                    // Each replacement card uses its own transaction. An exception ends the loop
                    // and is passed on to the caller.
                    ProcessCardHotlistDetail(lDr);
                }
                LogProcess("3", "Fim do processamento de segunda via de cartão.");
                LogProcess("2", "Fim da rotina de processamento de segunda via de cartões.");
            }
            catch (Exception ex)
            {
                LogProcess("3", "Erro durante processsamento de segunda via de cartões: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Issues one replacement card in its own transaction. It loads the old card and creates a
        /// new card for the same user, with the same design, card type and applications. It then
        /// moves the old image's hotlist id and any purse credit, fills the order lines and marks
        /// the staff row CardCreated. Any failure rolls the transaction back and is rethrown.
        /// </summary>
        private void ProcessCardHotlistDetail(DataRow pRiRow)
        {
            string lCrd_ID = string.Empty;

            Card lOldCard = null;
            Card lNewCard = null;
            CardTransfer lCardTransfer = null;
            IObject[] lOutData;
            CardApplication[] lApp;

            InsertCardType lInsertCardType = InsertCardType.None;
            UserType lUserType;

            Transaction lTran = null;

            try
            {
                // The issuer comes from the general ISS_ID setting, not from the order row.
                decimal lISS_ID = Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));

                LogProcess("4", "Início da geração de segunda via com transferência de crédito do cartão: ISS_ID = " + lISS_ID +" CD_ID = " + pRiRow["CD_ID"].ToString() + " CRD_SNR = " + pRiRow["CRD_SNR"].ToString());

                lCrd_ID = string.Empty;

                // The old card is identified by the configured issuer plus the CD_ID and CRD_SNR
                // of the selected row. The row's ISS_ID column is not used.
                lOldCard = new Card(lISS_ID, pRiRow["CD_ID"].DBToDecimal(), pRiRow["CRD_SNR"].DBToDecimal());

                lInsertCardType = InsertCardType.None;
                // The order line's UT_ID determines the insert type, through the user type's
                // UT_TYPE.
                lUserType = new UserType(pRiRow["UT_ID"].DBToDecimal());
                // UT_TYPE of the user type is cast directly to InsertCardType, so the numbering of
                // the two must match.
                lInsertCardType = (InsertCardType)(int)lUserType.UT_TYPE;

                // The transaction opens after the old card and the user type are read, so those
                // reads are not part of it.
                lTran = new Transaction(DataBase.Instance.CreateDatabase());

                lApp = new CardApplication[lOldCard.CardApplications.Length];
                // The old card's applications are copied so that the new card is issued with the
                // same set.
                for (int lI = 0; lI < lOldCard.CardApplications.Length; lI++) lApp[lI] = (CardApplication)lOldCard.CardApplications[lI];

                // isSecondCard and gTran are static on Card. They stay set after this call and
                // affect later Card operations in the same process.
                Card.isSecondCard = true;
                // The new card takes the user, design and card type of the old card rather than
                // the order line's values, and is registered under RegUser.
                lCrd_ID = Card.Add(
                    lInsertCardType,
                    lOldCard.USR_ID,
                    this.RegUser,
                    lOldCard.Design.CD_ID,
                    lOldCard.Type.CTY_ID,
                    lApp,
                    lTran);

                // The new card and its image are loaded through the same transaction, so they see
                // the card that has not been committed yet.
                lNewCard = new Card(lCrd_ID, lTran);
                lNewCard.Image = new CardImage(lNewCard, lTran);

                // The hotlist id of the old card image moves to the new card.
                Hotlist.UpdateHotListId(lNewCard, lOldCard.Image.CI_ID, lTran);

                Card.gTran = lTran;
                lCardTransfer = new CardTransfer();
                lCardTransfer.PopulePurseCards(lOldCard, CreditTransferType.Imediate);
                // Credit is moved only when the old card has purse applications.
                if (lCardTransfer.PurseCards.Count > 0) lCardTransfer.AddCreditTransfer(lNewCard, RegUser, lTran, 1);

                // Order lines of this RI_ID that have no card are linked to the new card's ids.
                UpdateRechargeOrderDtToRechargeInfo(pRiRow["RI_ID"].DBToDecimal(), Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[0]), Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[1]), Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[2]), lTran);
                // CardCreated takes the staff row out of the 'S' selection, so the same
                // replacement is not issued again on a later run.
                RechargeInfoStaffs.UpdateStatusGenerationCard(lTran, pRiRow["RI_ID"].DBToDecimal(), RechargeInfoStaffs.StatusGenerationCard.CardCreated, this.RegUser);

                lTran.Commit();

                LogProcess("4", "Fim da geração de segunda via com transferência de crédito do cartão: ISS_ID = " + lISS_ID + " CD_ID = " + pRiRow["CD_ID"].ToString() + " CRD_SNR = " + pRiRow["CRD_SNR"].ToString());
            }
            catch (Exception ex)
            {
                // The rollback runs only when the transaction was opened. A failure before that,
                // such as while loading the old card, is rethrown without it.
                if (lTran != null) lTran.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Creates or links cards for the Waiting staff rows of one selection. Each row that still
        /// qualifies gets its own transaction, fills its order lines, is marked CardCreated and
        /// commits before the stop check.
        /// </summary>
        private void ProcessCardsToRechargeInfo(DataTable pDtRechargeInfo)
        {
            Transaction lTransaction = null;
            decimal lRI_ID = new decimal(0);
            decimal lUSR_ID = new decimal(0);
            int lIndex = 1;
            int lCount = pDtRechargeInfo.Rows.Count;

            decimal lNewIssId = new decimal(0);
            decimal lNewCdId = new decimal(0);
            decimal lNewCrdSnr = new decimal(0);

            decimal lOldIssId = new decimal(0);
            decimal lOldCdId = new decimal(0);
            decimal lOldCrdSnr = new decimal(0);

            // Starts at zero, so the first row counts as a new user unless its USR_ID is zero.
            decimal lOLDUSR_ID = new decimal(0);

            try
            {
                LogProcess("2", "Início de criação de cartões. Total de Registros:" + lCount);

                // Rows arrive ordered by USR_ID. lOLDUSR_ID and the lOld ids carry the last
                // handled user and its card ids from one row to the next.
                foreach (DataRow dr in pDtRechargeInfo.Rows)
                {
                    LogProcess("3", "Verificando se já existe cartão para o usuário");

                    // This is checked again per row because an earlier row in the same run may
                    // already have given the user a card of the wanted design. In that case the
                    // row is only logged as handled outside the service.
                    if (VerifyExistCardToRechargeInfo(dr["RI_ID"].DBToDecimal()))
                    {
                        try
                        {
                            LogProcess("3", "Início de transação para criação de cartão do RI_ID = " + dr["RI_ID"].ToString());
                            lTransaction = null;
                            lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                            LogProcess("3", "Fim de transação para criação de cartão do RI_ID = " + dr["RI_ID"].ToString());
                        }
                        catch (Exception ex)
                        {
                            LogProcess("3", "Erro ao iniciar transação para criação de cartão do RI_ID = " + dr["RI_ID"].ToString() + ". Erro: " + ex.ToString());
                            lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                        }

                        lNewIssId = new decimal(0);
                        lNewCdId = new decimal(0);
                        lNewCrdSnr = new decimal(0);

                        lRI_ID = Convert.ToDecimal(dr["RI_ID"]);

                        // USR_ID comes from RECHARGEINFO and is set by the user passes. A null
                        // value throws and ends the pass through the outer catch.
                        lUSR_ID = Convert.ToDecimal(dr["USR_ID"]);

                        // Rows are ordered by USR_ID, so several RI_IDs of one user come in a row.
                        // Only the first of them creates a card. The following ones fall into the
                        // next branch and reuse the ids kept from that card.
                        if (lUSR_ID != lOLDUSR_ID && (dr["CRD_SNR"] == DBNull.Value || (dr["CD_ID"] != DBNull.Value && decimal.Parse(dr["CD_ID"].ToString()) != decimal.Parse(Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB")))))
                        {
                            LogProcess("4", "Início de criação de cartão para RI_ID = " + lRI_ID);

                            decimal lCdId;
                            decimal lCtedId;

                            // RECHARGEINFO.CD_ID and CTE_ID take priority, and the
                            // CDIDRECHARGEINFO and CTEID settings are the fallbacks.
                            if (!string.IsNullOrEmpty(dr["RI_CD_ID"].ToString()))
                                lCdId = Convert.ToDecimal(dr["RI_CD_ID"].ToString());
                            else
                                lCdId = decimal.Parse(Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB"));

                            if (!string.IsNullOrEmpty(dr["RI_CTE_ID"].ToString()))
                                lCtedId = Convert.ToDecimal(dr["RI_CTE_ID"].ToString());
                            else
                                lCtedId = decimal.Parse(Settings.ReturnSPValue("CTEID", "VTWEB"));
                            
                            // The new card's issuer, design and serial come back through the out
                            // parameters and are written to this RI_ID's order lines at once.
                            CreateCardToRechargeInfo(lUSR_ID, lRI_ID, lTransaction, out lNewIssId, out lNewCdId, out lNewCrdSnr, lCdId, lCtedId);
                            UpdateRechargeOrderDtToRechargeInfo(lRI_ID, lNewIssId, lNewCdId, lNewCrdSnr, lTransaction);

                            LogProcess("4", "Fim de criação de cartão para RI_ID = " + lRI_ID);
                        }
                        else if (lUSR_ID == lOLDUSR_ID)
                        {
                            LogProcess("4", "Início de atualização de cartão já existente para RI_ID = " + lRI_ID);
                            UpdateRechargeOrderDtToRechargeInfo(lRI_ID, lOldIssId, lOldCdId, lOldCrdSnr, lTransaction);
                            LogProcess("4", "Fim de atualização de cartão já existente para RI_ID = " + lRI_ID);
                        }
                        else
                        {
                            LogProcess("4", "Início de atualização de cartão para RI_ID = " + lRI_ID);
                            // Links the card named by the row's ISS_ID, CD_ID and CRD_SNR columns.
                            // All three must be present, or decimal.Parse throws.
                            UpdateRechargeOrderDtToRechargeInfo(lRI_ID, decimal.Parse(dr["ISS_ID"].ToString()),
                                decimal.Parse(dr["CD_ID"].ToString()), 
                                decimal.Parse(dr["CRD_SNR"].ToString()), lTransaction);

                            LogProcess("4", "Fim de atualização de cartão para RI_ID = " + lRI_ID);
                        }

                        // The staff row is marked CardCreated in every branch, which takes it out
                        // of the 'T' selections.
                        RechargeInfoStaffs.UpdateStatusGenerationCard(lTransaction, lRI_ID, RechargeInfoStaffs.StatusGenerationCard.CardCreated, this.RegUser);

                        // Updated only for rows that passed the existence check. A row that was
                        // skipped leaves the previous user and ids in place.
                        lOLDUSR_ID = lUSR_ID;
                        // The ids of the card created for this row are kept for the next row of
                        // the same user. They are reset to zero on line 1248, so a row that
                        // creates no card hands zeros forward.
                        lOldIssId = lNewIssId;
                        lOldCdId = lNewCdId;
                        lOldCrdSnr = lNewCrdSnr;

                        LogProcess("3", "Início de confirmação da transação para criação de cartão do RI_ID = " + lRI_ID.ToString());
                        lIndex++;

                        lTransaction.Commit();
                        LogProcess("3", "Fim de confirmação da transação para criação de cartão do RI_ID = " + lRI_ID.ToString());
                        GC.Collect();

                        // A stop request ends the pass after this row's commit, as in the user
                        // loop.
                        if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                        {
                            LogProcess("1", "Processo parado manualmente");

                            if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                                ErrorLog("P");
                            else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                                ErrorLog("R");

                            return;
                        }
                    }
                    else
                    {
                        // Reached when the count finds the card: either one that existed before
                        // the run, or one committed for an earlier row of the same user with the
                        // same target design. The staff row keeps its Waiting status here.
                        LogProcess("3", "O cartão para o usuário RI_ID =" + dr["RI_ID"].ToString() + " foi criado antes do serviço.");
                    }
                }

                LogProcess("2", "Fim de criação de cartões.");

            }
            catch (Exception ex)
            {
                // lRI_ID holds the last row that reached its conversion, which is the failing row
                // when the error came after that point.
                LogProcess("3", "Erro Processando Registro:" + lRI_ID + " Erro:" + ex.ToString());
                // As in the user loop, a failing row rolls back only itself and ends the loop.
                lTransaction.Rollback();
                lTransaction = null;
            }
        }

        /// <summary>
        /// Creates a card for the recharge record through Card.Add with the chosen design and card
        /// type. It then splits the returned id into issuer, design and serial for the caller, and
        /// assigns the out values only after Card.Add succeeded.
        /// </summary>
        private void CreateCardToRechargeInfo(decimal pUSR_ID, decimal pRI_ID, Transaction pTransaction, out decimal pIssId, out decimal pCdId, out decimal pCrdSnr, decimal pRiCdId, decimal pRiCteId)
        {
            string lCrd_ID = string.Empty;

            try
            {
                LogProcess("4", "Início de inclusão do cartão para o usuário de recarga. RI_ID:" + pRI_ID.ToString());
                // The card is registered with the fixed service tag instead of RegUser, and dated
                // with the current time.
                lCrd_ID = Card.Add(InsertCardType.RechargeInfo, pUSR_ID, gRegUserProcess, pRI_ID, 0,
                    pRiCdId, -1, pRiCteId, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);
                    

                // The card id returned by Card.Add is split on '.' and '-', and the first three
                // parts are read as issuer, design and serial. With the layout built on line 1845,
                // "01.04.00001234-0" yields ISS_ID 1, CD_ID 4 and CRD_SNR 1234. The check digit
                // after '-' is ignored.
                pIssId = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[0]);
                pCdId = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[1]);
                pCrdSnr = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[2]);

                LogProcess("4", "Fim de inclusão do cartão para o usuário de recarga. Cartão:" + lCrd_ID);
            }
            catch (Exception ex)
            {
                LogProcess("4", "Erro ao adicionar o cartão para o usuário de recarga. Cartão:" + lCrd_ID + ". Erro:" + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Writes the card ids to this RI_ID's recharge order lines that have no card, then to its
        /// card order lines together with status CardCreated. Both writes happen in pTransaction.
        /// </summary>
        private void UpdateRechargeOrderDtToRechargeInfo(decimal pRI_ID, decimal pIssId, decimal pCdId, decimal pCrdSnr, Transaction pTransaction)
        {
            try
            {
                OperationResult lResult = new OperationResult();

                LogProcess("4", "Início de atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());

                UpdateCommand lCmdUpdRechargeOrderDt = new UpdateCommand("RECHARGEORDERDT");
                lCmdUpdRechargeOrderDt.Fields.Add("ISS_ID", pIssId); 
                lCmdUpdRechargeOrderDt.Fields.Add("CD_ID", pCdId); 
                lCmdUpdRechargeOrderDt.Fields.Add("CRD_SNR", pCrdSnr);
                // Only order lines still without a card are filled in, so a card already linked is
                // never replaced here.
                lCmdUpdRechargeOrderDt.Condition = " WHERE RI_ID = <<RI_ID AND CRD_SNR IS NULL";
                // The <<RI_ID marker in the condition is paired by name with this Conditions
                // entry.
                lCmdUpdRechargeOrderDt.Conditions.Add("RI_ID", pRI_ID);
                lCmdUpdRechargeOrderDt.Execute(pTransaction);

                LogProcess("4", "Fim de atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());

                LogProcess("4", "Início de atualização dos campos CRD_SNR e ISS_ID da tabela CARDORDERDT, referente ao RI_ID = " + pRI_ID.ToString());

                DataFieldCollection lCol = new DataFieldCollection();
                // CardOrderDtDo.UpdateByRiId receives RI_ID together with the values to set, and
                // its result is collected as a child of lResult.
                lCol.Add(TableDefinitions.CardOrderDtTd._RI_ID, pRI_ID);
                lCol.Add(TableDefinitions.CardOrderDtTd._ISS_ID, pIssId);
                lCol.Add(TableDefinitions.CardOrderDtTd._CRD_SNR, pCrdSnr);
                lCol.Add(TableDefinitions.CardOrderDtTd._CD_ID, pCdId);
                lCol.Add(TableDefinitions.CardOrderDtTd._COD_STATUS, Convert.ToChar(CardOrderdt.RodStatus.CardCreated));

                // The CARDORDERDT lines of this RI_ID get the card ids and the CardCreated status.
                // If the result is invalid, an exception with its full trace is thrown, which
                // rolls back the caller's transaction.
                lResult.ChildOperationResults.Add(CardOrderDtDo.UpdateByRiId(pTransaction, lCol));
                if (!lResult.IsValid) throw new Exception(lResult.GetFullTrace());

                LogProcess("4", "Fim de atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());
            }
            catch (Exception ex)
            {
                LogProcess("4", "Erro na atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Used by the order-line linking step. It sets the card on the recharge order lines of one
        /// provider, transaction and RI_ID. It then updates the card order lines of that RI_ID as
        /// the other overload does, so that second update still covers the whole RI_ID.
        /// </summary>
        private void UpdateRechargeOrderDtToRechargeInfo(decimal pPRV_ID, decimal pROM_TRANID, decimal pRI_ID, decimal pIssId, decimal pCdId, decimal pCrdSnr, Transaction pTransaction)
        {
            try
            {
                OperationResult lResult = new OperationResult();

                LogProcess("4", "Início de atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());

                UpdateCommand lCmdUpdRechargeOrderDt = new UpdateCommand("RECHARGEORDERDT");
                lCmdUpdRechargeOrderDt.Fields.Add("ISS_ID", pIssId);
                lCmdUpdRechargeOrderDt.Fields.Add("CD_ID", pCdId);
                lCmdUpdRechargeOrderDt.Fields.Add("CRD_SNR", pCrdSnr);
                // Unlike the other overload, this one matches on provider, transaction and RI_ID
                // and has no "CRD_SNR IS NULL" filter.
                lCmdUpdRechargeOrderDt.Condition = " WHERE PRV_ID = <<PRV_ID AND ROM_TRANID = <<ROM_TRANID  AND RI_ID = <<RI_ID";
                lCmdUpdRechargeOrderDt.Conditions.Add("PRV_ID", pPRV_ID);
                lCmdUpdRechargeOrderDt.Conditions.Add("ROM_TRANID", pROM_TRANID);
                lCmdUpdRechargeOrderDt.Conditions.Add("RI_ID", pRI_ID);
                lCmdUpdRechargeOrderDt.Execute(pTransaction);

                LogProcess("4", "Fim de atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());

                LogProcess("4", "Início de atualização dos campos CRD_SNR e ISS_ID da tabela CARDORDERDT, referente ao RI_ID = " + pRI_ID.ToString());

                DataFieldCollection lCol = new DataFieldCollection();
                lCol.Add(TableDefinitions.CardOrderDtTd._RI_ID, pRI_ID);
                lCol.Add(TableDefinitions.CardOrderDtTd._ISS_ID, pIssId);
                lCol.Add(TableDefinitions.CardOrderDtTd._CRD_SNR, pCrdSnr);
                lCol.Add(TableDefinitions.CardOrderDtTd._CD_ID, pCdId);
                lCol.Add(TableDefinitions.CardOrderDtTd._COD_STATUS, Convert.ToChar(CardOrderdt.RodStatus.CardCreated));

                lResult.ChildOperationResults.Add(CardOrderDtDo.UpdateByRiId(pTransaction, lCol));
                if (!lResult.IsValid) throw new Exception(lResult.GetFullTrace());

                LogProcess("4", "Fim de atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());
            }
            catch (Exception ex)
            {
                LogProcess("4", "Erro na atualização dos dados dos pedidos sem cartão do RI_ID = " + pRI_ID.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Feeds card orders before the user and card passes, using the database it is given and
        /// the shared message collector. The work happens in CardOrderMtGroups and CardOrderdt;
        /// this method adds the log lines and the on/off check.
        /// </summary>
        private void ProcessCardOrder(CYREVIA.Framework.DataBase.DataBase pDataBase)
        {
            CardOrderMtGroups lCardOrderMtGroup = new CardOrderMtGroups();
            CardOrderdt lCardOrderDt = new CardOrderdt();

            LogProcess("2", "Início de processamento de cartões referentes a pedidos de cartão.");
            // CARDUSERSTOCARDORDER "0" turns off feeding card orders.
            if (Settings.ReturnSPValue("CARDUSERSTOCARDORDER", "VTWEB") == "0")
            {
                LogProcess("3", "Rotina não habilitada para execução (CARDUSERSTOCARDORDER = 0).");
            }
            else
            {
                LogProcess("3", "Início de alimentação da tabela CARDORDERDT com os registros referentes a pedidos para grupos de cartão");
                // Group card orders become CARDORDERDT rows first, so that the per-record step
                // that follows can see them.
                lCardOrderMtGroup.ProcessToCardOrderDt(pDataBase, gRunningServicesExec, this.RegUser);
                LogProcess("3", "Fim de alimentação da tabela CARDORDERDT com os registros referentes a pedidos para grupos de cartão");

                // Recharge records are turned into card orders after the group rows exist.
                lCardOrderDt.ProcessRechargeInfoToCardOrder(pDataBase, gRunningServicesExec, this.RegUser);

                LogProcess("2", "Fim de processamento de cartões referentes a pedidos de cartão.");
            }
        }

        /// <summary>
        /// Builds the v1 selection from text pieces, then handles each returned row in its own
        /// transaction through ProcessRegistry. It opens its own run record with StartLog and
        /// closes it with StopLog.
        /// </summary>
        private void ProcessRechargeInfoToUser_v1()
        {
            string lChkRIStatus = Settings.ReturnSPValue("CHECKRISTATUS", "VTWEB");
            string lConditionStatusPrv = string.Empty;

            if (lChkRIStatus != "0") lConditionStatusPrv = " RI_STATUS = 'A'"; else lConditionStatusPrv = " 1 = 1 ";

            // The WHERE ends with an open "AND (" group holding two alternatives. QUERYPRVLIBFUNC
            // may add a third, and lConditionPrvLib starts with ")" to close the group before its
            // own conditions.
            string lWHERELAYOUT_001 = string.Format(@"SELECT RECHARGEINFO.RI_STATUS,
                 RECHARGEINFOSTAFFS.RI_ID, 
		 RECHARGEINFO.RI_REGDATE, 
		 RECHARGEINFO.RI_REGUSER, 
		 RECHARGEINFOSTAFFS.RISTF_NAME, 
		 RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, 
		 RECHARGEINFOSTAFFS.RISTF_DOCNBR, 
		 RECHARGEINFOSTAFFS.RISTF_HRID, 
		 RECHARGEINFO.PRV_ID, 
		 RECHARGEINFOSTAFFS.RISTF_QTDPERDAY AS RISTF_QTDPERDAY, 
		 RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, 
		 RECHARGEINFOSTAFFS.RISTF_ID,   
		 CARDSXUSERS.CRD_SNR,  
		 CARDSXUSERS.ISS_ID, 
		 CARDSXUSERS.CD_ID, 
		 RECHARGEINFOSTAFFS.DT_ID, 
		 RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, 
		 PROVIDERGROUPS.PRVGRP_DESC, 
		 RECHARGEORDERDT.ROM_TRANID , 
		 RECHARGEORDERDT.ROM_SEQNBR , 
		 RECHARGEORDERDT.ROD_SEQNBR,
                 RECHARGEINFOSTAFFS.RISTF_ST_CODE, 
                 RECHARGEINFOSTAFFS.RISTF_ADDRESS, 
                 RECHARGEINFOSTAFFS.RISTF_ADDNBR ,
                 RECHARGEINFOSTAFFS.RISTF_ADDCOMP, 
                 RECHARGEINFOSTAFFS.RISTF_DISTRICT,  
                 RECHARGEINFOSTAFFS.RISTF_CITY, 
                 RECHARGEINFOSTAFFS.RISTF_ZIP,
                 RECHARGEINFOSTAFFS.DT_ID2,
                 RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                 RECHARGEINFO.USR_ID,
                 RECHARGEINFOSTAFFS.RISTF_EMAIL,
                 RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE,
                 RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                 RECHARGEINFOSTAFFS.RISTF_GENDER,
                 RECHARGEINFOSTAFFS.FG_ID,
                 RECHARGEINFOSTAFFS.SC_ID
		 FROM RECHARGEINFO
		 INNER JOIN  RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS='A') 
                 INNER JOIN PROVIDERS ON (RECHARGEINFO.PRV_ID = PROVIDERS.PRV_ID )
		 LEFT JOIN CARDSXUSERS ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID)
		 LEFT JOIN PROVIDERGROUPS ON (RECHARGEINFOSTAFFS.PRVGRP_SEQNBR = PROVIDERGROUPS.PRVGRP_SEQNBR
                 AND RECHARGEINFO.PRV_ID = PROVIDERGROUPS.PRV_ID) 
		 LEFT JOIN RECHARGEORDERDT ON RECHARGEINFO.RI_ID = RECHARGEORDERDT.RI_ID 
		 LEFT JOIN RECHARGEPROVIDERACCOUNTDT 
		 ON RECHARGEORDERDT.PRV_ID     = RECHARGEPROVIDERACCOUNTDT.PRV_ID 
		 AND RECHARGEORDERDT.ROM_TRANID =  RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID
                 AND RECHARGEORDERDT.PRV_ID = RECHARGEINFO.PRV_ID
                 AND RECHARGEORDERDT.ISS_ID is null
                 AND RECHARGEORDERDT.CD_ID is null
                 AND RECHARGEORDERDT.CRD_SNR is null
                 AND ROD_STATUS = '0'
                 LEFT JOIN RECHARGEORDERMT 
                 ON RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                 AND RECHARGEORDERMT.ROM_SEQNBR = RECHARGEORDERDT.ROM_SEQNBR
                 AND RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                 AND RECHARGEORDERMT.PRV_ID     = RECHARGEORDERDT.PRV_ID
                 AND RECHARGEORDERMT.ROM_STATUS = 'P'
                 AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
		 WHERE  RECHARGEINFOSTAFFS.RISTF_STATUS = 'A'  AND {0} 
		 AND 
                 (
                      (RECHARGEINFO.USR_ID IS NULL AND RECHARGEPROVIDERACCOUNTDT.RPAD_DC = 'D')
                   OR (
                        ((SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID AND CARDSXUSERS.CD_ID = 4) =0) AND RECHARGEPROVIDERACCOUNTDT.RPAD_DC = 'D'  )", lConditionStatusPrv);


        string lConditionPrvLib;
       
            // Keeps records that have no card order at all or have one in status 'Q', and leaves
            // out providers registered with provider type code 42. It groups on every selected
            // column, so rows repeated by the joins collapse, and the result stays ordered by
            // RI_ID.
            lConditionPrvLib = string.Format(@"  )  and {0} 
                   and ((select count(1) from cardorderdt a join cardordermt b on a.com_id = b.com_id 
where a.ri_id = RECHARGEINFO.RI_ID) = 0 or
                   (select count(1) from cardorderdt a join cardordermt b on a.com_id = b.com_id 
where a.ri_id = RECHARGEINFO.RI_ID and b.com_status = 'Q') > 0) and RECHARGEINFO.prv_id not in (select prv_id from 
providersxprovidertypes 
where providersxprovidertypes.prv_id = RECHARGEINFO.prv_id and prvt_code = 42 ) group by RECHARGEINFOSTAFFS.RI_ID, 
		 RECHARGEINFO.RI_STATUS, 
		 RECHARGEINFO.RI_REGDATE, 
		 RECHARGEINFO.RI_REGUSER, 
		 RECHARGEINFOSTAFFS.RISTF_NAME, 
		 RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, 
		 RECHARGEINFOSTAFFS.RISTF_DOCNBR, 
		 RECHARGEINFOSTAFFS.RISTF_HRID, 
		 RECHARGEINFO.PRV_ID, 
		 RECHARGEINFOSTAFFS.RISTF_QTDPERDAY, 
		 RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, 
		 RECHARGEINFOSTAFFS.RISTF_ID,   
		 CARDSXUSERS.CRD_SNR,  
		 CARDSXUSERS.ISS_ID, 
		 CARDSXUSERS.CD_ID, 
		 RECHARGEINFOSTAFFS.DT_ID, 
		 RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, 
		 PROVIDERGROUPS.PRVGRP_DESC,
                 RECHARGEORDERDT.ROM_TRANID,
                 RECHARGEORDERDT.ROM_SEQNBR,
                 RECHARGEORDERDT.ROD_SEQNBR,
                 RECHARGEINFOSTAFFS.RISTF_ST_CODE, 
                 RECHARGEINFOSTAFFS.RISTF_ADDRESS, 
                 RECHARGEINFOSTAFFS.RISTF_ADDNBR ,
                 RECHARGEINFOSTAFFS.RISTF_ADDCOMP, 
                 RECHARGEINFOSTAFFS.RISTF_DISTRICT,  
                 RECHARGEINFOSTAFFS.RISTF_CITY, 
                 RECHARGEINFOSTAFFS.RISTF_ZIP,
                 RECHARGEINFOSTAFFS.DT_ID2,
                 RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                 RECHARGEINFO.USR_ID,
                 RECHARGEINFOSTAFFS.RISTF_EMAIL,
                 RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE,
                 RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                 RECHARGEINFOSTAFFS.RISTF_GENDER,
                 RECHARGEINFOSTAFFS.FG_ID,
                 RECHARGEINFOSTAFFS.SC_ID 
                 ORDER BY RECHARGEINFOSTAFFS.RI_ID", lConditionStatusPrv);

        string    lWHEREONLYFUNC   = string.Empty;

        // The same filters without GROUP BY and ORDER BY, for the count query.
        lWHEREONLYFUNC = string.Format(@"  ) and {0} 
                   and ((select count(1) from cardorderdt a join cardordermt b on a.com_id = b.com_id 
where a.ri_id = RECHARGEINFO.RI_ID) = 0 or
                   (select count(1) from cardorderdt a join cardordermt b on a.com_id = b.com_id 
where a.ri_id = RECHARGEINFO.RI_ID and b.com_status = 'Q') > 0) and RECHARGEINFO.prv_id not in (select prv_id from 
providersxprovidertypes 
where providersxprovidertypes.prv_id = RECHARGEINFO.prv_id and prvt_code = 42 ) ", lConditionStatusPrv);

        string lWHERELAYOUT_003 = string.Empty;

        // Count form of the selection. Here the status condition sits in the staff join, and the
        // WHERE always requires RI_STATUS 'A'.
        lWHERELAYOUT_003 = string.Format(@"SELECT COUNT(1)
		 FROM RECHARGEINFO
		 INNER JOIN  RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND {0}) 
                 INNER JOIN PROVIDERS ON (RECHARGEINFO.PRV_ID = PROVIDERS.PRV_ID )
		 LEFT JOIN CARDSXUSERS ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID)
		 LEFT JOIN PROVIDERGROUPS ON (RECHARGEINFOSTAFFS.PRVGRP_SEQNBR = PROVIDERGROUPS.PRVGRP_SEQNBR
                 AND RECHARGEINFO.PRV_ID = PROVIDERGROUPS.PRV_ID) 
		 LEFT JOIN RECHARGEORDERDT ON RECHARGEINFO.RI_ID = RECHARGEORDERDT.RI_ID 
		 LEFT JOIN RECHARGEPROVIDERACCOUNTDT 
		 ON RECHARGEORDERDT.PRV_ID     = RECHARGEPROVIDERACCOUNTDT.PRV_ID 
		 AND RECHARGEORDERDT.ROM_TRANID =  RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID
                 AND RECHARGEORDERDT.PRV_ID = RECHARGEINFO.PRV_ID
                 AND RECHARGEORDERDT.ISS_ID is null
                 AND RECHARGEORDERDT.CD_ID is null
                 AND RECHARGEORDERDT.CRD_SNR is null
                 AND ROD_STATUS = 0
                 LEFT JOIN RECHARGEORDERMT 
                 ON RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                 AND RECHARGEORDERMT.ROM_SEQNBR = RECHARGEORDERDT.ROM_SEQNBR
                 AND RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                 AND RECHARGEORDERMT.PRV_ID     = RECHARGEORDERDT.PRV_ID
                 AND RECHARGEORDERMT.ROM_STATUS = 'P'
                 AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
		 WHERE RI_STATUS='A' 
		 AND RECHARGEINFOSTAFFS.RISTF_STATUS = 'A' 
		 AND 
                 (
                      (RECHARGEINFO.USR_ID IS NULL AND RECHARGEPROVIDERACCOUNTDT.RPAD_DC = 'D')
                   OR (
                        ((SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID and CARDSXUSERS.CD_ID = 4) =0) AND RECHARGEPROVIDERACCOUNTDT.RPAD_DC = 'D')", lConditionStatusPrv);
	

        try
        {
            string lSQL = lWHERELAYOUT_001;

            // With CREATECARDORDERPAYED "0" the extra OR alternative is appended. Otherwise only
            // the closing text follows.
            lSQL += Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "0" ? QUERYPRVLIBFUNC : string.Empty;  //MONTANDO O RESTANTE DO SELECT
            lSQL += lConditionPrvLib;
           
            //COMPLETANDO O SELECT                     
            string lSQLCOUNT = lWHERELAYOUT_003;

            lSQLCOUNT += Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "0" ? QUERYCOUNTPRVLIBFUNC : string.Empty;  //MONTANDO O RESTANTE DO SELECT
            lSQLCOUNT += lWHEREONLYFUNC;

            //COMPLETANDO O SELECT           
            StartLog();

            LogProcess("1", "Iniciando Query para retornar o total de registros que serão processados");
            SelectCommand lCmd = new SelectCommand(lSQLCOUNT);
            int lReccount = 0;

            // The stop check runs before the data query, so a stopped run never loads rows.
            // Returning here also skips StopLog.
            if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
            {
                LogProcess("1", "Processo parado manualmente");

                if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                    ErrorLog("P");
                else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                    ErrorLog("R");

                return;
            }

            LogProcess("1", "Iniciando Query para retornar os dados de processamento");
            SelectCommand lCmdSelect = new SelectCommand(lSQL);
            // Loaded on a new connection. Rows repeat once per order line and arrive ordered by
            // RI_ID.
            DataTable lDt = lCmdSelect.ReturnData(DataBase.Instance.CreateDatabase());

            
            Transaction lTransaction = null;
            decimal lRI_ID = new decimal(0);
            int lIndex = 1;
            lReccount = lDt.Rows.Count;

            try
            {
                LogProcess("1", "Iniciando Processamento de Dados. Total de Registros:" + lReccount);
                

                // lRI_ID carries the last handled RI_ID into ProcessRegistry, which skips a row
                // with the same id. For example, rows with RI_ID 7, 7 and 8 handle 7 once, commit
                // an empty transaction for the second 7, then handle 8.
                foreach (DataRow lDr in lDt.Rows)
                {
                    try
                    {
                        LogProcess("2", "Início de Processamento :" + lDr["RI_ID"].ToString());
                        lTransaction = null;
                        lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                    }
                    catch (Exception ex)
                    {
                        LogProcess("2", "Erro ao incializar transação : Erro :" + ex.ToString());
                        lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                      
                    }

                    LogProcess("2", "Processando Registro " + lIndex + " de " + lReccount);
                    lRI_ID = ProcessRegistry(lDr, lRI_ID, lTransaction);
                    LogProcess("2", "Registro Processado :" + lRI_ID);

                    lIndex++;

                    lTransaction.Commit();
                    LogProcess("2", "Commit da Transação :" + lRI_ID);

                    GC.Collect();
                    if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                    {
                        LogProcess("1", "Processo parado manualmente");

                        if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                            ErrorLog("P");
                        else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                            ErrorLog("R");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {

                // A failing row rolls back only its own work. The method then still reaches
                // StopLog, so the run closes as 'C' rather than 'E'.
                LogProcess("3", "Erro Processando Registro:" + lRI_ID + " Erro:" + ex.ToString());
                lTransaction.Rollback();
                lTransaction = null;
            }

            StopLog();
        }
        catch
        {
            // Errors outside the row loop, such as in building or running the data query, mark the
            // run 'E' without StopLog.
            ErrorLog();
        }
        }

        /// <summary>
        /// Opens this run's RUNNINGSERVICES row with status 'O' and the start time, and keeps its
        /// id in LOG_ID for all later logging and stop checks.
        /// </summary>
        private void StartLog()
        {
            // The id comes from the application sequence. LOG_ID is set only after the insert, so
            // anything logged before StartLog updates RSR_ID 0.
            decimal RSR_ID = DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");

            InsertCommand lInsert = new InsertCommand("RUNNINGSERVICES");
            lInsert.Fields.Add("RSR_ID", RSR_ID);
            // RSRT_ID 1 identifies this service. The status queries on lines 60 to 63 read the
            // same value.
            lInsert.Fields.Add("RSRT_ID", 1);
            lInsert.Fields.Add("RSR_START", DateTime.Now);
            lInsert.Fields.Add("RSR_STATUS", "O");
            lInsert.Fields.Add("RSR_REGDATE", DateTime.Now);
            lInsert.Fields.Add("RSR_REGUSER", gRegUserProcess);

            // Executed directly on a new connection, so the row exists independently of the row
            // transactions that follow.
            lInsert.Execute(DataBase.Instance.CreateDatabase());
            LOG_ID = RSR_ID;
        }

        /// <summary>
        /// Handles one v1 row and returns its RI_ID for the duplicate check of the next row.
        /// Depending on whether a card test passes and whether a document matches an existing user,
        /// it links or creates the user and ensures user type 5. It then links the recharge record
        /// and adds or reuses a card for the order lines.
        /// </summary>
        private decimal ProcessRegistry(DataRow drRechargeInfo, decimal RI_ID, Transaction pTransaction)
        {
            LogProcess("3", "Iniciando Processamento - RI_ID = " + drRechargeInfo["RI_ID"].ToString());

            decimal lRI_ID = Convert.ToDecimal(drRechargeInfo["RI_ID"]);

            // Consecutive rows with the same RI_ID, which come from the joins, are processed once.
            // The rest return at once.
            if (RI_ID != lRI_ID)
            {
                // CD_ID is compared as the text "04". A numeric column converted to text reads
                // "4", so this check is true for every non-null design.
                if (drRechargeInfo["CRD_SNR"] == DBNull.Value || (drRechargeInfo["CD_ID"] != DBNull.Value && Convert.ToString(drRechargeInfo["CD_ID"]) != "04"))
                {
                    LogProcess("4", "Não existe cartão de VT para este funcionário");

                    // The columns are bound to fixed types here: RISTF_DOCNBR is always checked as
                    // CPF (6) and RISTF_DOCNBR2 as RG (1), whatever DT_ID and DT_ID2 hold.
                    bool lCPF_USR = RechargeInfo.ValidateDocument(drRechargeInfo["RISTF_DOCNBR"].ToString(), 6, pTransaction);
                    bool lRG_USER = RechargeInfo.ValidateDocument(drRechargeInfo["RISTF_DOCNBR2"].ToString(), 1, pTransaction);

                    object lVerifyRGExistence = Settings.ReturnSPValue("CLIENT_VERIFY_RG");
                    if (lVerifyRGExistence.ToString() == "0")
                        lRG_USER = true;

                    // As in v2, false from ValidateDocument means the document was found, and
                    // either match links the existing user.
                    if (!lCPF_USR || !lRG_USER)
                    {
                        decimal lUSR_ID = new decimal(0);
                        decimal lDT_ID = new decimal(0);
                        string lRISTF_DOCNBR = string.Empty;

                        if (!lCPF_USR)
                        {
                            if(Convert.ToInt32(drRechargeInfo["DT_ID"]) == 6)
                                lRISTF_DOCNBR = drRechargeInfo["RISTF_DOCNBR"].ToString();
                            else
                                lRISTF_DOCNBR = drRechargeInfo["RISTF_DOCNBR2"].ToString();
                            
                            lDT_ID = new decimal(6);
                            LogProcess("4", "Existe o documento do tipo CPF:" + lRISTF_DOCNBR + " na base de dados");
                        }
                        else
                        {
                            if (Convert.ToInt32(drRechargeInfo["DT_ID"]) == 1)
                                lRISTF_DOCNBR = drRechargeInfo["RISTF_DOCNBR"].ToString();
                            else
                                lRISTF_DOCNBR = drRechargeInfo["RISTF_DOCNBR2"].ToString();
                            lDT_ID = new decimal(1);
                            LogProcess("4", "Existe o documento do tipo RG:" + lRISTF_DOCNBR + " na base de dados");
                        }

                        SelectCommand lCmdUSR_CPF = new SelectCommand(QUERYCPF_USR);
                        lCmdUSR_CPF.Fields.Add("RISTF_DOCNBR", lRISTF_DOCNBR);
                        lCmdUSR_CPF.Fields.Add("DT_ID", lDT_ID);
                        // The owner of the matched document is read through pTransaction.
                        lUSR_ID = Convert.ToDecimal(lCmdUSR_CPF.ReturnScalar(pTransaction));

                        ///////////////////////////////////////////////////////////////////////////////////
                        // ADICIONA O TIPO DE USUÁRIO                                                    //
                        ///////////////////////////////////////////////////////////////////////////////////
                        SelectCommand lCmdTypeVT = new SelectCommand(QUERY_VT_TYPE);
                        // This routine uses the fixed user type 5, not the USERTYPE setting.
                        lCmdTypeVT.Fields.Add("UT_ID", 5);
                        lCmdTypeVT.Fields.Add("USR_ID", lUSR_ID);
                        int lTypeExists = Convert.ToInt32(lCmdTypeVT.ReturnScalar(DataBase.Instance.CreateDatabase()));
                        decimal lUSRUT_SEQNBR = new decimal(1);
                        LogProcess("4", "Verificando existencia do tipo de usuário de VT na base de dados");
                        if (lTypeExists != 0)
                        {
                            SelectCommand lCmdUSRUT_SEQNBR = new SelectCommand(QUERYUSRSEQNBR);
                            lCmdUSRUT_SEQNBR.Fields.Add("UT_ID", 5);
                            lCmdUSRUT_SEQNBR.Fields.Add("USR_ID", lUSR_ID);
                            lUSRUT_SEQNBR = Convert.ToDecimal(lCmdUSRUT_SEQNBR.ReturnScalar(DataBase.Instance.CreateDatabase()));
                        }
                        else
                        {
                            InsertCommand lCmdInsUsrType = new InsertCommand("USERSXUSERTYPES");
                            lCmdInsUsrType.Fields.Add("USR_ID", lUSR_ID);
                            lCmdInsUsrType.Fields.Add("UT_ID", 5);
                            lCmdInsUsrType.Fields.Add("USRUT_SEQNBR", 1);
                            lCmdInsUsrType.Fields.Add("USRUT_STATUS", "A");
                            lCmdInsUsrType.Fields.Add("USRUT_REGDATE", DateTime.Now);
                            lCmdInsUsrType.Fields.Add("USRUT_REGUSER", gRegUserProcess);
                            lCmdInsUsrType.Execute(pTransaction);

                            // Only when the type link was just inserted, a user matched by RG
                            // alone also receives RISTF_DOCNBR as a type-6 document.
                            if(lCPF_USR)
                            {
                                User lUsr = new User( lUSR_ID);
                                lUsr.AddDocuments(new decimal(6), StringDbNull(drRechargeInfo["RISTF_DOCNBR"]), pTransaction);
                            }
                        }
                        ///////////////////////////////////////////////////////////////////////////////////
                        // ADICIONA USUÁRIO PARA O REGISTRO DE VT                                        //
                        ///////////////////////////////////////////////////////////////////////////////////
                        LogProcess("4", "Atualizando os dados do usuário de recarga com os dados do usuário. USR_ID:" + lUSR_ID);
                        RechargeInfo.UpdateUSR_ID(lUSR_ID, lRI_ID, lUSRUT_SEQNBR, 5, pTransaction);
                        ///////////////////////////////////////////////////////////////////////////////////

                        string lCrd_ID = string.Empty;


                        LogProcess("4", "Verificando se existe um cartão de vt para esse usuário");

                        // Looks for the user's design-4 card in status 'A' or 'T' before creating
                        // one. The lookup runs through pTransaction.
                        SelectCommand lCmdCRD_USR = new SelectCommand(QUERY_CARD);
                        lCmdCRD_USR.Fields.Add("USR_ID", lUSR_ID);
                        lCmdCRD_USR.Fields.Add("CD_ID", 4);
                        try
                        {
                            // If this lookup throws for any reason, including when no active ('A')
                            // or 'T' card of design 4 exists, the catch below issues a new card.
                            DataRow dr = lCmdCRD_USR.ReturnDataRow(pTransaction);
                            // Builds the card id in the same "ISS.CD.SNR-D" layout that Card.Add
                            // returns, so the split further down reads both sources the same way.
                            // For example, ISS 1, CD 4 and SNR 1234 give "01.04.00001234-0".
                            lCrd_ID = string.Format("{0:00}.{1:00}.{2:00000000}-{3:0}", Convert.ToDecimal(dr["ISS_ID"]), Convert.ToDecimal(dr["CD_ID"]), Convert.ToDecimal(dr["CRD_SNR"]), 0);
                            LogProcess("4", "Cartão já existe na base de dados. Cartão:" + lCrd_ID);
                        }
                        catch
                        {
                            lCrd_ID = Card.Add(InsertCardType.RechargeInfo, lUSR_ID, gRegUserProcess, lRI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);
                            LogProcess("4", "Adicionando o cartão para o usuário de recarga. Cartão:" + lCrd_ID);
                        }

                        decimal RECORDERDT_ISSID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[0]);
                        decimal RECORDERDT_CDID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[1]);
                        decimal RECORDERDT_CRDSNR = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[2]);
                        LogProcess("4", "Atualizando os dados dos pedidos sem cartão para este funcionário: Cartão: " + lCrd_ID);
                        UpdateCommand lUpdRechargeOrderDT = new UpdateCommand("RECHARGEORDERDT");
                        // Only order lines still without a card receive this card.
                        lUpdRechargeOrderDT.Fields.Add("ISS_ID", RECORDERDT_ISSID);
                        lUpdRechargeOrderDT.Fields.Add("CD_ID", RECORDERDT_CDID);
                        lUpdRechargeOrderDT.Fields.Add("CRD_SNR", RECORDERDT_CRDSNR);
                        lUpdRechargeOrderDT.Condition = " WHERE RI_ID = <<RI_ID AND CRD_SNR IS NULL";
                        lUpdRechargeOrderDT.Conditions.Add("RI_ID", lRI_ID);
                        lUpdRechargeOrderDT.Execute(pTransaction);

                           
                        return lRI_ID;
                    }
                    else
                    {
                        // The recharge record has no user yet and no document matched, so a new
                        // user is built from the row.
                        if (drRechargeInfo["USR_ID"] == DBNull.Value)
                        {
                            LogProcess("4", "Adicionando dados de usuário a partir do usuário de recarga");
                            //ADICIONA USUÁRIO
                            LogProcess("4", "Adicionando usuário");
                            User lUsr = new User();
                            lUsr.USR_NAME = StringDbNull(drRechargeInfo["RISTF_NAME"]);
                            lUsr.USR_BIRTHDATE = DateDbNull(drRechargeInfo["RISTF_BIRTHDATE"]);
                            lUsr.USR_NAMEMOTHER = StringDbNull(drRechargeInfo["RISTF_NAMEMOTHER"]);
                            lUsr.USR_REGUSER = gRegUserProcess;
                            lUsr.Add(pTransaction);

                            //ADICIONA DOCUMENTO
                            LogProcess("4", "Adicionando documento do tipo 6");
                            // The CPF is added from RISTF_DOCNBR without a check for emptiness.
                            // The RG follows only when RISTF_DOCNBR2 has a value.
                            lUsr.AddDocuments(new decimal(6), StringDbNull(drRechargeInfo["RISTF_DOCNBR"]), pTransaction);

                            if(StringDbNull(drRechargeInfo["RISTF_DOCNBR2"]) != string.Empty)
                            {
                                LogProcess("4", "Adicionando documento do tipo 1");
                                lUsr.AddDocuments(
                                    1, 
                                    StringDbNull(drRechargeInfo["RISTF_DOCNBR2"]), 
                                    pTransaction);
                            }

                            if (StringDbNull(drRechargeInfo["RISTF_ADDNBR"]) != string.Empty && 
                                StringDbNull(drRechargeInfo["RISTF_ADDRESS"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_DISTRICT"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_CITY"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_ST_CODE"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_ZIP"]) != string.Empty)
                            {
                                //ADICIONA ENDERECO
                                LogProcess("4", "Adicionando endereço");
                                lUsr.AddAddress(new decimal(1), string.Empty, StringDbNull(drRechargeInfo["RISTF_ST_CODE"]),
                                    StringDbNull(drRechargeInfo["RISTF_ADDRESS"]), StringDbNull(drRechargeInfo["RISTF_ADDNBR"]),
                                    StringDbNull(drRechargeInfo["RISTF_ADDCOMP"]), StringDbNull(drRechargeInfo["RISTF_DISTRICT"]),
                                    StringDbNull(drRechargeInfo["RISTF_CITY"]), StringDbNull(drRechargeInfo["RISTF_ZIP"]), pTransaction);
                            }

                            if (StringDbNull(drRechargeInfo["RISTF_EMAIL"]) != string.Empty)
                            {
                                //ADICIONA E-MAIL
                                LogProcess("4", "Adicionando e-mail");
                                lUsr.AddEmails(new decimal(2), drRechargeInfo["RISTF_EMAIL"].ToString(), pTransaction);
                            }
                            if (StringDbNull(drRechargeInfo["RISTF_TEL_NUMBER"]) != string.Empty)
                            {
                                //ADICIONA TELEFONE
                                LogProcess("4", "Adicionando telefone");
                                lUsr.AddTelephones(new decimal(2), Convert.ToDecimal(drRechargeInfo["RISTF_TEL_AREACODE"]),
                                    drRechargeInfo["RISTF_TEL_NUMBER"].ToString(), string.Empty, pTransaction);
                            }

                            if (StringDbNull(drRechargeInfo["RISTF_GENDER"]) != string.Empty)
                            {
                                //ADICIONA SEXO
                                LogProcess("4", "Adicionando sexo");
                                lUsr.USR_GENDER = drRechargeInfo["RISTF_GENDER"].ToString();
                            }

                            if (StringDbNull(drRechargeInfo["FG_ID"]) != string.Empty)
                            {
                                //ADICIONA RENDA FAMILIAR
                                LogProcess("4", "Adicionando renda familiar");
                                lUsr.FG_ID = Convert.ToDecimal(drRechargeInfo["FG_ID"]);
                            }

                            if (StringDbNull(drRechargeInfo["SC_ID"]) != string.Empty)
                            {
                                //ADICIONA ESCOLARIDADE
                                LogProcess("4", "Adicionando escolaridade");
                                lUsr.SC_ID = Convert.ToDecimal(drRechargeInfo["SC_ID"]);
                            }

                            ///////////////////////////////////////////////////////////////////////////////////
                            // ADICIONA O TIPO DE USUÁRIO                                                    //
                            ///////////////////////////////////////////////////////////////////////////////////
                            LogProcess("4", "Adicionando o sequencial do próximo tipo de usuário");
                            // Type 5 is added, and the sequence it returns is stored with the link
                            // below.
                            decimal lUSRUT_SEQNBR = lUsr.AddType(5, pTransaction);
                            ///////////////////////////////////////////////////////////////////////////////////
                            // ADICIONA USUÁRIO PARA O REGISTRO DE VT                                        //
                            ///////////////////////////////////////////////////////////////////////////////////

                            LogProcess("4", "Adicionando os dados de usuário para o usuário de recarga");
                            RechargeInfo.UpdateUSR_ID(lUsr.USR_ID, lRI_ID, lUSRUT_SEQNBR, 5, pTransaction);

                            LogProcess("4", "Adicionando o cartão para o usuário de recarga");
                            // This creation passes the row's PRV_ID to Card.Add, while the other
                            // creations in this method pass 0.
                            string lCrd_ID = Card.Add(InsertCardType.RechargeInfo, lUsr.USR_ID, gRegUserProcess, lRI_ID, Convert.ToDecimal(drRechargeInfo["PRV_ID"]), "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                            decimal RECORDERDT_ISSID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[0]);
                            decimal RECORDERDT_CDID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[1]);
                            decimal RECORDERDT_CRDSNR = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[2]);
                            LogProcess("4", "Atualizando os dados dos pedidos sem cartão para este funcionário: Cartão: " + RECORDERDT_ISSID + "." + RECORDERDT_CDID + "." + RECORDERDT_CRDSNR);
                            try
                            {
                                UpdateCommand lUpdRechargeOrderDT = new UpdateCommand("RECHARGEORDERDT");
                                lUpdRechargeOrderDT.Fields.Add("ISS_ID", RECORDERDT_ISSID);
                                lUpdRechargeOrderDT.Fields.Add("CD_ID", RECORDERDT_CDID);
                                lUpdRechargeOrderDT.Fields.Add("CRD_SNR", RECORDERDT_CRDSNR);
                                lUpdRechargeOrderDT.Condition = " WHERE RI_ID = <<RI_ID AND CRD_SNR IS NULL";
                                lUpdRechargeOrderDT.Conditions.Add("RI_ID", lRI_ID);
                                lUpdRechargeOrderDT.Execute(pTransaction);
                            }
                            catch (Exception ex)
                            {
                                // A failure updating order lines here is only logged. The user and
                                // the card still commit.
                                LogProcess("4", "Erro ao atualizar os dados do pedido: Cartão: " + RECORDERDT_ISSID + "." + RECORDERDT_CDID + "." + RECORDERDT_CRDSNR +
                                    " Erro:" + ex.ToString());
                            }

                            
                            ///////////////////////////////////////////////////////////////////////////////////


                            return lRI_ID;
                        }
                        else
                        {
                            // The recharge record already names a user, so that user is completed
                            // instead of created.
                            decimal lUSR_ID = Convert.ToDecimal(drRechargeInfo["USR_ID"]);
                            LogProcess("4", "Adiciona os dados para o usuário já cadastrado USR_ID:" + lUSR_ID);
                            User lUsr = new User(Convert.ToDecimal(drRechargeInfo["USR_ID"]));
                            bool lCPF = false;
                            bool lRG = false;
                            foreach (DataRow lDr in lUsr.userDocuments.Rows)
                            {
                                if (Convert.ToInt32(lDr["DT_ID"]) == 6) lCPF = true;
                                if (Convert.ToInt32(lDr["DT_ID"]) == 1) lRG = true;

                            }
                            // The RG is added only when the user has none and the row has a
                            // number. The CPF is added whenever the user has none.
                            if (StringDbNull(drRechargeInfo["RISTF_DOCNBR2"]) != string.Empty && !lRG)
                            {
                                lUsr.AddDocuments(new decimal(1), StringDbNull(drRechargeInfo["RISTF_DOCNBR2"]), pTransaction);
                            }
                            if (!lCPF)
                            {
                                lUsr.AddDocuments(new decimal(6), StringDbNull(drRechargeInfo["RISTF_DOCNBR"]), pTransaction);
                            }
                            bool lHaveAddress = false;
                            foreach (DataRow dr in lUsr.userAddresses.Rows)
                            {
                                if (Convert.ToDecimal(dr["AT_ID"]) == 1)
                                {
                                    lHaveAddress = true;
                                    break;
                                }
                            }
                            if (!lHaveAddress)
                            {
                                if (StringDbNull(drRechargeInfo["RISTF_ADDNBR"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_ADDRESS"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_DISTRICT"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_CITY"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_ST_CODE"]) != string.Empty &&
                                StringDbNull(drRechargeInfo["RISTF_ZIP"]) != string.Empty)
                                {
                                    lUsr.AddAddress(new decimal(1), string.Empty, StringDbNull(drRechargeInfo["RISTF_ST_CODE"]),
                                    StringDbNull(drRechargeInfo["RISTF_ADDRESS"]), StringDbNull(drRechargeInfo["RISTF_ADDNBR"]),
                                    StringDbNull(drRechargeInfo["RISTF_ADDCOMP"]), StringDbNull(drRechargeInfo["RISTF_DISTRICT"]),
                                    StringDbNull(drRechargeInfo["RISTF_CITY"]), StringDbNull(drRechargeInfo["RISTF_ZIP"]), pTransaction);
                                }
                            }
                            if (lUsr.userEmails.Rows.Count == 0 && StringDbNull(drRechargeInfo["RISTF_EMAIL"]) != string.Empty)
                            {
                                LogProcess("4", "Adicionando e-mail");
                                lUsr.AddEmails(new decimal(2), drRechargeInfo["RISTF_EMAIL"].ToString(), pTransaction);
                            }
                            if (lUsr.userTelephones.Rows.Count == 0 && StringDbNull(drRechargeInfo["RISTF_TEL_NUMBER"]) != string.Empty)
                            {
                                LogProcess("4", "Adicionando telefone");
                                lUsr.AddTelephones(new decimal(2), Convert.ToDecimal(drRechargeInfo["RISTF_TEL_AREACODE"]),
                                    drRechargeInfo["RISTF_TEL_NUMBER"].ToString(), string.Empty, pTransaction);
                            }

                            if (StringDbNull(drRechargeInfo["RISTF_GENDER"]) != string.Empty)
                            {
                                LogProcess("4", "Adicionando sexo");
                                lUsr.USR_GENDER = drRechargeInfo["RISTF_GENDER"].ToString();
                            }

                            if (StringDbNull(drRechargeInfo["FG_ID"]) != string.Empty)
                            {
                                LogProcess("4", "Adicionando renda familiar");
                                lUsr.FG_ID = Convert.ToDecimal(drRechargeInfo["FG_ID"]);
                            }

                            if (StringDbNull(drRechargeInfo["SC_ID"]) != string.Empty)
                            {
                                LogProcess("4", "Adicionando escolaridade");
                                lUsr.SC_ID = Convert.ToDecimal(drRechargeInfo["SC_ID"]);
                            }

                            ///////////////////////////////////////////////////////////////////////////////////
                            // ADICIONA O TIPO DE USUÁRIO                                                    //
                            ///////////////////////////////////////////////////////////////////////////////////
                            SelectCommand lCmdTypeVT = new SelectCommand(QUERY_VT_TYPE);
                            lCmdTypeVT.Fields.Add("UT_ID", 5);
                            lCmdTypeVT.Fields.Add("USR_ID", lUSR_ID);
                            int lTypeExists = Convert.ToInt32(lCmdTypeVT.ReturnScalar(pTransaction));
                            // When the type already exists, its sequence is read. Otherwise it
                            // stays 0, even though sequence 1 is inserted.
                            decimal lUSRUT_SEQNBR = new decimal(0);
                            LogProcess("4", "Verificando existencia do tipo de usuário de VT na base de dados");
                            if (lTypeExists != 0)
                            {
                                SelectCommand lCmdUSRUT_SEQNBR = new SelectCommand(QUERYUSRSEQNBR);
                                lCmdUSRUT_SEQNBR.Fields.Add("UT_ID", 5);
                                lCmdUSRUT_SEQNBR.Fields.Add("USR_ID", lUSR_ID);
                                lUSRUT_SEQNBR = Convert.ToDecimal(lCmdUSRUT_SEQNBR.ReturnScalar(DataBase.Instance.CreateDatabase()));
                            }
                            else
                            {
                                InsertCommand lCmdInsUsrType = new InsertCommand("USERSXUSERTYPES");
                                lCmdInsUsrType.Fields.Add("USR_ID", lUSR_ID);
                                lCmdInsUsrType.Fields.Add("UT_ID", 5);
                                lCmdInsUsrType.Fields.Add("USRUT_SEQNBR", 1);
                                lCmdInsUsrType.Fields.Add("USRUT_STATUS", "A");
                                lCmdInsUsrType.Fields.Add("USRUT_REGDATE", DateTime.Now);
                                lCmdInsUsrType.Fields.Add("USRUT_REGUSER", gRegUserProcess);
                                lCmdInsUsrType.Execute(pTransaction);
                            }
                            ///////////////////////////////////////////////////////////////////////////////////
                            // ADICIONA USUÁRIO PARA O REGISTRO DE VT                                        //
                            ///////////////////////////////////////////////////////////////////////////////////
                            LogProcess("4", "Atualizando os dados do usuário de recarga com os dados do usuário. USR_ID:" + lUSR_ID);
                            RechargeInfo.UpdateUSR_ID(lUSR_ID, lRI_ID, lUSRUT_SEQNBR, 5, pTransaction);

                            if (drRechargeInfo["CRD_SNR"] == DBNull.Value || (drRechargeInfo["CD_ID"] != DBNull.Value && Convert.ToString(drRechargeInfo["CD_ID"]) != "04"))
                            {
                                LogProcess("4", "Adicionando o cartão para o usuário de recarga");
                                string lCrd_ID = Card.Add(InsertCardType.RechargeInfo, lUsr.USR_ID, gRegUserProcess, lRI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                                decimal RECORDERDT_ISSID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[0]);
                                decimal RECORDERDT_CDID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[1]);
                                decimal RECORDERDT_CRDSNR = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[2]);
                                LogProcess("4", "Atualizando os dados dos pedidos sem cartão para este funcionário");
                                UpdateCommand lUpdRechargeOrderDT = new UpdateCommand("RECHARGEORDERDT");
                                lUpdRechargeOrderDT.Fields.Add("ISS_ID", RECORDERDT_ISSID);
                                lUpdRechargeOrderDT.Fields.Add("CD_ID", RECORDERDT_CDID);
                                lUpdRechargeOrderDT.Fields.Add("CRD_SNR", RECORDERDT_CRDSNR);
                                lUpdRechargeOrderDT.Condition = " WHERE RI_ID = <<RI_ID AND CRD_SNR IS NULL";
                                lUpdRechargeOrderDT.Conditions.Add("RI_ID", lRI_ID);
                                lUpdRechargeOrderDT.Execute(pTransaction);

                                
                            }

                            return lRI_ID;
                        }
                    }
                }
                else
                {
                    // Completes the user named by the row's USR_ID the same way as the branch
                    // above, then decides separately about the type link and the card.
                    decimal lUSR_ID = Convert.ToDecimal(drRechargeInfo["USR_ID"]);
                    LogProcess("4", "Adiciona os dados para o usuário já cadastrado USR_ID:" + lUSR_ID);
                    User lUsr = new User(Convert.ToDecimal(drRechargeInfo["USR_ID"]));
                    bool lCPF = false;
                    bool lRG = false;
                    foreach (DataRow lDr in lUsr.userDocuments.Rows)
                    {
                        if (Convert.ToInt32(lDr["DT_ID"]) == 6) lCPF = true;
                        if (Convert.ToInt32(lDr["DT_ID"]) == 1) lRG = true;

                    }
                    if (StringDbNull(drRechargeInfo["RISTF_DOCNBR2"]) != string.Empty && !lRG)
                    {
                        lUsr.AddDocuments(new decimal(1), StringDbNull(drRechargeInfo["RISTF_DOCNBR2"]), pTransaction);
                    }
                    if (!lCPF)
                    {
                        lUsr.AddDocuments(new decimal(6), StringDbNull(drRechargeInfo["RISTF_DOCNBR"]), pTransaction);
                    }
                    bool lHaveAddress = false;
                    foreach (DataRow dr in lUsr.userAddresses.Rows)
                    {
                        if (Convert.ToDecimal(dr["AT_ID"]) == 1)
                        {
                            lHaveAddress = true;
                            break;
                        }
                    }
                    if (!lHaveAddress)
                    {
                        if (StringDbNull(drRechargeInfo["RISTF_ADDNBR"]) != string.Empty &&
                        StringDbNull(drRechargeInfo["RISTF_ADDRESS"]) != string.Empty &&
                        StringDbNull(drRechargeInfo["RISTF_DISTRICT"]) != string.Empty &&
                        StringDbNull(drRechargeInfo["RISTF_CITY"]) != string.Empty &&
                        StringDbNull(drRechargeInfo["RISTF_ST_CODE"]) != string.Empty &&
                        StringDbNull(drRechargeInfo["RISTF_ZIP"]) != string.Empty)
                        {
                            lUsr.AddAddress(new decimal(1), string.Empty, StringDbNull(drRechargeInfo["RISTF_ST_CODE"]),
                            StringDbNull(drRechargeInfo["RISTF_ADDRESS"]), StringDbNull(drRechargeInfo["RISTF_ADDNBR"]),
                            StringDbNull(drRechargeInfo["RISTF_ADDCOMP"]), StringDbNull(drRechargeInfo["RISTF_DISTRICT"]),
                            StringDbNull(drRechargeInfo["RISTF_CITY"]), StringDbNull(drRechargeInfo["RISTF_ZIP"]), pTransaction);
                        }
                    }
                    if (lUsr.userEmails.Rows.Count == 0 && StringDbNull(drRechargeInfo["RISTF_EMAIL"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando e-mail");
                        lUsr.AddEmails(new decimal(2), drRechargeInfo["RISTF_EMAIL"].ToString(), pTransaction);
                    }
                    if (lUsr.userTelephones.Rows.Count == 0 && StringDbNull(drRechargeInfo["RISTF_TEL_NUMBER"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando telefone");
                        lUsr.AddTelephones(new decimal(2), Convert.ToDecimal(drRechargeInfo["RISTF_TEL_AREACODE"]),
                            drRechargeInfo["RISTF_TEL_NUMBER"].ToString(), string.Empty, pTransaction);
                    }

                    if (StringDbNull(drRechargeInfo["RISTF_GENDER"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando sexo");
                        lUsr.USR_GENDER = drRechargeInfo["RISTF_GENDER"].ToString();
                    }

                    if (StringDbNull(drRechargeInfo["FG_ID"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando renda familiar");
                        lUsr.FG_ID = Convert.ToDecimal(drRechargeInfo["FG_ID"]);
                    }

                    if (StringDbNull(drRechargeInfo["SC_ID"]) != string.Empty)
                    {
                        LogProcess("4", "Adicionando escolaridade");
                        lUsr.SC_ID = Convert.ToDecimal(drRechargeInfo["SC_ID"]);
                    }

                    ///////////////////////////////////////////////////////////////////////////////////
                    // ADICIONA O TIPO DE USUÁRIO                                                    //
                    ///////////////////////////////////////////////////////////////////////////////////
                    SelectCommand lCmdTypeVT = new SelectCommand(QUERY_VT_TYPE);
                    lCmdTypeVT.Fields.Add("UT_ID", 5);
                    lCmdTypeVT.Fields.Add("USR_ID", lUSR_ID);
                    // Counted through pTransaction, and used further down only to decide whether a
                    // card is added.
                    int lTypeExists = Convert.ToInt32(lCmdTypeVT.ReturnScalar(pTransaction));
                    decimal lUSRUT_SEQNBR = new decimal(0);
                    LogProcess("4", "Verificando existencia do tipo de usuário de VT na base de dados");
                    // The choice between reading and inserting the type depends on the card test
                    // on this line, not on lTypeExists.
                    if (drRechargeInfo["CRD_SNR"] == DBNull.Value || (drRechargeInfo["CD_ID"] != DBNull.Value && Convert.ToString(drRechargeInfo["CD_ID"]) != "04"))
                    {
                        SelectCommand lCmdUSRUT_SEQNBR = new SelectCommand(QUERYUSRSEQNBR);
                        lCmdUSRUT_SEQNBR.Fields.Add("UT_ID", 5);
                        lCmdUSRUT_SEQNBR.Fields.Add("USR_ID", lUSR_ID);
                        lUSRUT_SEQNBR = Convert.ToDecimal(lCmdUSRUT_SEQNBR.ReturnScalar(DataBase.Instance.CreateDatabase()));
                    }
                    else
                    {
                        InsertCommand lCmdInsUsrType = new InsertCommand("USERSXUSERTYPES");
                        lCmdInsUsrType.Fields.Add("USR_ID", lUSR_ID);
                        lCmdInsUsrType.Fields.Add("UT_ID", 5);
                        lCmdInsUsrType.Fields.Add("USRUT_SEQNBR", 1);
                        lCmdInsUsrType.Fields.Add("USRUT_STATUS", "A");
                        lCmdInsUsrType.Fields.Add("USRUT_REGDATE", DateTime.Now);
                        lCmdInsUsrType.Fields.Add("USRUT_REGUSER", gRegUserProcess);
                        lCmdInsUsrType.Execute(pTransaction);
                    }
                    ///////////////////////////////////////////////////////////////////////////////////
                    // ADICIONA USUÁRIO PARA O REGISTRO DE VT                                        //
                    ///////////////////////////////////////////////////////////////////////////////////
                    LogProcess("4", "Atualizando os dados do usuário de recarga com os dados do usuário. USR_ID:" + lUSR_ID);
                    RechargeInfo.UpdateUSR_ID(lUSR_ID, lRI_ID, lUSRUT_SEQNBR, 5, pTransaction);

                    // A card is added only when the user had no type-5 row before this call.
                    if (lTypeExists == 0)
                    {
                        LogProcess("4", "Adicionando o cartão para o usuário de recarga");
                        string lCrd_ID = Card.Add(InsertCardType.RechargeInfo, lUsr.USR_ID, gRegUserProcess, lRI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                        decimal RECORDERDT_ISSID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[0]);
                        decimal RECORDERDT_CDID = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[1]);
                        decimal RECORDERDT_CRDSNR = Convert.ToDecimal(lCrd_ID.Split(new char[] { '.', '-' })[2]);
                        LogProcess("4", "Atualizando os dados dos pedidos sem cartão para este funcionário");
                        UpdateCommand lUpdRechargeOrderDT = new UpdateCommand("RECHARGEORDERDT");
                        lUpdRechargeOrderDT.Fields.Add("ISS_ID", RECORDERDT_ISSID);
                        lUpdRechargeOrderDT.Fields.Add("CD_ID", RECORDERDT_CDID);
                        lUpdRechargeOrderDT.Fields.Add("CRD_SNR", RECORDERDT_CRDSNR);
                        lUpdRechargeOrderDT.Condition = " WHERE RI_ID = <<RI_ID AND CRD_SNR IS NULL";
                        lUpdRechargeOrderDT.Conditions.Add("RI_ID", lRI_ID);
                        lUpdRechargeOrderDT.Execute(pTransaction);

                    }
                    return lRI_ID;
                }
            }
            else
            {
                // A repeated RI_ID does nothing and returns the same id, so the caller keeps
                // skipping until the id changes.
                return lRI_ID;
            }
        }
        
        private string StringDbNull(object pDbvalue)
        {
            // DBNull becomes an empty string, so the "!= string.Empty" checks treat null and empty
            // the same way.
            if (pDbvalue == DBNull.Value) return string.Empty; else return pDbvalue.ToString();
        }

        private DateTime DateDbNull(object pDbvalue)
        {
            // A null date becomes DateTime.MinValue, not an error.
            if (pDbvalue == DBNull.Value) return DateTime.MinValue; else return Convert.ToDateTime(pDbvalue);
        }
        /// <summary>
        /// Closes the run: it writes the collected messages, then sets status 'C' and the end time,
        /// each on a new connection. Errors are rethrown, so in the v2 routine a failing close
        /// reaches its catch and the run is marked 'E'.
        /// </summary>
        public void StopLog()
        {
            try
            {
                // The collected messages are stored before the status changes to 'C'.
                gRunningServicesExec.Insert(LOG_ID);

                UpdateCommand lLog = new UpdateCommand("RUNNINGSERVICES");

                lLog.Fields.Add("RSR_STATUS", "C");
                lLog.Fields.Add("RSR_END", DateTime.Now);

                lLog.Condition = "  WHERE RSR_ID = <<LOG_ID";
                lLog.Conditions.Add("LOG_ID", LOG_ID);

                lLog.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Marks the run as 'E'. RSR_END is not set, so the queries on lines 60 and 61, which look
        /// for status 'O', no longer count the run as running.
        /// </summary>
        public void ErrorLog()
        {
            // The collected messages are written first, so they are stored even though the run
            // ends in error.
            gRunningServicesExec.Insert(LOG_ID);

            UpdateCommand lLog = new UpdateCommand("RUNNINGSERVICES");

            lLog.Fields.Add("RSR_STATUS", "E");

            lLog.Condition = "  WHERE RSR_ID = <<LOG_ID";
            lLog.Conditions.Add("LOG_ID", LOG_ID);

            lLog.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Writes the given status as it is. The stop checks use 'P' and 'R'.
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {
            gRunningServicesExec.Insert(LOG_ID);

            UpdateCommand lLog = new UpdateCommand("RUNNINGSERVICES");

            // Like ErrorLog(), this sets no end time.
            lLog.Fields.Add("RSR_STATUS", pSTATUS);

            lLog.Condition = "  WHERE RSR_ID = <<LOG_ID";
            lLog.Conditions.Add("LOG_ID", LOG_ID);

            lLog.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Records a progress message. It stores the text in the level column of this run's
        /// RUNNINGSERVICES row and adds it, with a timestamp, to the in-memory collection that
        /// StopLog or ErrorLog later writes. Every exception is swallowed, so logging never
        /// interrupts processing. A null description throws at the length check and is lost.
        /// </summary>
        public void LogProcess(string pField, string pDescription)
        {
            try
            {

                // The text is cut to its first 199 characters when it is longer than 200, so that
                // it fits the RSR_PROCESSn column. A 250-character message is stored as 199
                // characters.
                if (pDescription.Length > 200)
                {
                    pDescription = pDescription.Substring(0, 199);
                }

                UpdateCommand lLog = new UpdateCommand("RUNNINGSERVICES");

                // The column name is built from pField, so pField must be one of the level
                // suffixes used here ("1" to "4"). Each level column holds only the latest
                // message.
                lLog.Fields.Add("RSR_PROCESS" + pField, pDescription);
                
                lLog.Condition = "  WHERE RSR_ID = <<LOG_ID";
                lLog.Conditions.Add("LOG_ID", LOG_ID);

                // Each call runs its own update on a new connection, outside any row transaction,
                // so messages stay even when the row they describe rolls back.
                lLog.Execute(DataBase.Instance.CreateDatabase());

                // The timestamp is formatted with pt-BR culture (day/month/year) whatever the
                // server culture is.
                gRunningServicesExec.AddLogMessage("0", "0", Convert.ToString(DateTime.Now, new CultureInfo("pt-BR")),
                    pDescription);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Monta objeto e grava no banco de dados.
        /// </summary>
        /// <param name="lDr">    Parâmetros da classe </param>
        public void InsertRow(DataRow lDr)
        {
            InsertCommand lCmdTable = new InsertCommand("RUNNINGSERVICESEXEC");
                    
            // Copies one message row into RUNNINGSERVICESEXEC. The column names of lDr must match
            // the fields below.
            lCmdTable.Fields.Add("RSRE_DESC", lDr["RSRE_DESC"].ToString(), ItemType.String);
            lCmdTable.Fields.Add("RSR_ID", lDr["RSR_ID"]);
            lCmdTable.Fields.Add("RSRE_REGDATE", lDr["RSRE_REGDATE"], ItemType.Date);
            lCmdTable.Fields.Add("RSRE_REGUSER", lDr["RSRE_REGUSER"], ItemType.String);
            lCmdTable.Fields.Add("RSRE_SEQ", lDr["RSRE_SEQ"]);
                   
            // Runs on its own connection, outside any row transaction.
            lCmdTable.Execute(DataBase.Instance.CreateDatabase());
        }

        public static DataRow ReturnProcessingData()
        {
            try
            {
                SelectCommand lCmdTable = new SelectCommand(QUERYRETURNPROCESSINGDATA);

                // Reads one open run of this service on a new connection.
                return lCmdTable.ReturnDataRow(DataBase.Instance.CreateDatabase());
            }
            catch
                {
                // Returns null when there is no running process or when the query fails.
                return null;
            }

        }

        public static bool HasProcessRunning()
        {
            SelectCommand lCmdTable = new SelectCommand(QUERYHASPROCESSRUNNING);
            
            // Runs on a new connection, and any non-zero count is reported as running.
            int lCount = Convert.ToInt32(lCmdTable.ReturnScalar(DataBase.Instance.CreateDatabase()));

            // A run counts as running while its status is 'O' and RSR_END is null.
            if (lCount == 0) return false;
            else return true;

        }

        /// <summary>
        /// Chooses the listing query by database type. CreateDatabase is called once for the type
        /// check and again for the query itself.
        /// </summary>
        public static DataTable DataProcess()
        {
            // Oracle uses ROWNUM and returns the latest 20 runs. Other databases use TOP and
            // return the latest 10.
            if(DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                SelectCommand lCmdTable = new SelectCommand(QUERYDATAPROCESS);
                return lCmdTable.ReturnData(DataBase.Instance.CreateDatabase());
            }
            else
            {
                SelectCommand lCmdTable = new SelectCommand(QUERYDATAPROCESSSQL);
                return lCmdTable.ReturnData(DataBase.Instance.CreateDatabase());

            }

        }

        /// <summary>
        /// Selects recharge order lines that still have no card, under active recharge orders not
        /// in status 'D', together with the user's cards whose design is listed in
        /// SUPPCDIDRECHARGEINFO and that carry the order line's application. The ORDER BY ranks
        /// each line's candidate cards, so the caller can take the first row of each group.
        /// </summary>
        private DataTable ReturnRechargeOrderDTUpdateCard()
        {
            string lSQL = string.Empty;
            string lConditionStatusPrv = string.Empty;

            DataTable lDtRechargerderdt = null;
            SelectCommand lCmdRechargerderdtExec = null;

            try
            {
                   // SUPPCDIDRECHARGEINFO is pasted into an IN list, so it must be a
                   // comma-separated list of numbers such as "4,5". Lines with ROD_STATUS '7' and
                   // providers in status 'I' are left out.
                   lSQL = @"SELECT DISTINCT  
                                   CARDSXUSERSXAPPLICATIONS.ISS_ID, 
                                   CARDSXUSERSXAPPLICATIONS.CD_ID,                          
                                   CARDSXUSERSXAPPLICATIONS.CRD_SNR,  
                                   CRDUSR.CRDUSR_STATUS,
                                   CRDUSR.CRDUSR_REGDATE, 
                                   RECHARGEINFOSTAFFS.RI_ID, 
                                   RECHARGEINFO.PRV_ID, 
                                   RECHARGEINFO.USR_ID, 
                                   RECHARGEORDERMT.ROM_RECEIPTNBR,
                                   RECHARGEORDERMT.ROM_SEQNBR,
                                   RECHARGEORDERMT.ROM_TRANID,
                                   RECHARGEORDERDT.ROD_SEQNBR
                              FROM RECHARGEINFO
                             INNER JOIN RECHARGEINFOSTAFFS          
                                ON RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID 
                               AND RISTF_STATUS = 'A' 
                             INNER JOIN PROVIDERS                   
                                ON RECHARGEINFO.PRV_ID = PROVIDERS.PRV_ID
                             INNER JOIN RECHARGEORDERDT             
                                ON RECHARGEINFO.RI_ID = RECHARGEORDERDT.RI_ID 
                             INNER JOIN RECHARGEORDERMT             
                                ON RECHARGEORDERMT.PRV_ID      = RECHARGEORDERDT.PRV_ID                                                                   
                               AND RECHARGEORDERMT.ROM_TRANID  = RECHARGEORDERDT.ROM_TRANID
                               AND RECHARGEORDERMT.ROM_SEQNBR  = RECHARGEORDERDT.ROM_SEQNBR
                               AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
                               AND RECHARGEORDERMT.ROM_STATUS <> 'D'
                             INNER JOIN CARDSXUSERSXAPPLICATIONS   
                                ON CARDSXUSERSXAPPLICATIONS.USR_ID = RECHARGEINFO.USR_ID
                               AND CARDSXUSERSXAPPLICATIONS.APP_ID = RECHARGEORDERDT.APP_ID
                               AND CARDSXUSERSXAPPLICATIONS.CD_ID IN (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + @")
                             INNER JOIN CARDSXUSERS CRDUSR
                                ON CRDUSR.ISS_ID  = CARDSXUSERSXAPPLICATIONS.ISS_ID
                               AND CRDUSR.CD_ID   = CARDSXUSERSXAPPLICATIONS.CD_ID
                               AND CRDUSR.CRD_SNR = CARDSXUSERSXAPPLICATIONS.CRD_SNR
                             WHERE RECHARGEORDERDT.ISS_ID IS NULL
                               AND RECHARGEORDERDT.CD_ID IS NULL
                               AND RECHARGEORDERDT.CRD_SNR IS NULL  
                               AND RECHARGEORDERDT.ROD_STATUS <> '7'                                          
                               AND PROVIDERS.PRV_STATUS <> 'I'
                             ORDER BY RECHARGEINFO.PRV_ID, 
                                   RECHARGEORDERMT.ROM_TRANID, 
                                   RECHARGEINFOSTAFFS.RI_ID,
                                   CASE CRDUSR.CRDUSR_STATUS
                                       WHEN 'A' THEN 0
                                       WHEN 'T' THEN 1
                                       WHEN 'H' THEN 2
                                       ELSE 99999
                                   END,
                                   CRDUSR.CRDUSR_REGDATE DESC";

                // A stop request returns null, and the caller then ends the run.
                if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                {
                    LogProcess("1", "Processo parado manualmente");

                    if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                        ErrorLog("P");
                    else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                        ErrorLog("R");

                    return lDtRechargerderdt;
                }

                LogProcess("3", "Início da Query para retornar os dados de processamento de update na rechargeorderdt.");

                lCmdRechargerderdtExec = new SelectCommand(lSQL);
                lDtRechargerderdt = lCmdRechargerderdtExec.ReturnData(DataBase.Instance.CreateDatabase());

                LogProcess("3", "Fim da Query para retornar os dados de processamento de update na rechargeorderdt.");

                return lDtRechargerderdt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Links one existing card to each order group. Each processed group has its own
        /// transaction and commit, and the run status is checked after every commit.
        /// </summary>
        private void ProcessRechargeOrderDTUpdateCard(DataTable pDtRechargeOrderDT)
        {
            Transaction lTransaction = null;
            // The previous key starts at zero, so the first row is processed unless its RI_ID,
            // PRV_ID and ROM_TRANID are all zero.
            decimal lRI_ID = new decimal(0);
            decimal lPRV_ID = new decimal(0);
            decimal lROM_TRANID = new decimal(0);
            int lCount = pDtRechargeOrderDT.Rows.Count;
            decimal lIssId = new decimal(0);
            decimal lCdId = new decimal(0);
            decimal lCrdSnr = new decimal(0);
            bool lProcess;

            try
            {
                LogProcess("2", "Início de update RechargeOrderDT. Total de Registros:" + lCount);

                foreach (DataRow dr in pDtRechargeOrderDT.Rows)
                {
                    // For example, rows (RI 5, PRV 2, TRAN 9, card status A) and (RI 5, PRV 2,
                    // TRAN 9, status H) produce one update, with the status-A card. A following
                    // row (RI 6, PRV 2, TRAN 9) starts a new group.
                    lProcess = true;
                    // Rows arrive ordered by PRV_ID, ROM_TRANID and RI_ID, then by card status (A,
                    // then T, then H) and newest registration. Only the first row of each (RI_ID,
                    // PRV_ID, ROM_TRANID) group is processed, so the order line gets the
                    // best-ranked card. Any later rows for the same group are skipped.
                    if (lRI_ID == Convert.ToDecimal(dr["RI_ID"]) && lPRV_ID == Convert.ToDecimal(dr["PRV_ID"]) && lROM_TRANID == Convert.ToDecimal(dr["ROM_TRANID"]))
                        lProcess = false;

                    // The key is stored after the comparison, so the next row is compared against
                    // this one, whether or not this one was processed.
                    lRI_ID = Convert.ToDecimal(dr["RI_ID"]);
                    lPRV_ID = Convert.ToDecimal(dr["PRV_ID"]);
                    lROM_TRANID = Convert.ToDecimal(dr["ROM_TRANID"]);

                    if (lProcess)
                    {
                        try
                        {
                            LogProcess("3", "Início de transação para atualização cartão da RechargeOrderDT RI_ID = " + lRI_ID);

                            lTransaction = null;
                            lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                            LogProcess("3", "Fim de transação para atualização cartão da RechargeOrderDT RI_ID = " + lRI_ID);
                        }
                        catch (Exception)
                        {
                            LogProcess("3", "Erro ao iniciar transação para atualização cartão da RechargeOrderDT RI_ID = " + lRI_ID);
                            lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                        }

                        // These columns come from inner joins whose conditions compare them for
                        // equality, so they are never null here.
                        lIssId = Convert.ToDecimal(dr["ISS_ID"]);
                        lCdId = Convert.ToDecimal(dr["CD_ID"]);
                        lCrdSnr = Convert.ToDecimal(dr["CRD_SNR"]);

                        // This overload filters on provider and transaction as well as RI_ID, so
                        // another order of the same RI_ID keeps its recharge lines untouched. The
                        // card order update inside it still covers the whole RI_ID.
                        UpdateRechargeOrderDtToRechargeInfo(lPRV_ID, lROM_TRANID, lRI_ID, lIssId, lCdId, lCrdSnr, lTransaction);

                        // A commit per order group means a later failure keeps the groups already
                        // linked.
                        LogProcess("3", "Início de confirmação da transação para atualização cartão da RechargeOrderDT RI_ID = " + lRI_ID);

                        lTransaction.Commit();

                        LogProcess("3", "Fim de confirmação da transação para atualização cartão da RechargeOrderDT RI_ID = " + lRI_ID);
                        GC.Collect();

                        if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                        {
                            LogProcess("1", "Processo parado manualmente");

                            if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                                ErrorLog("P");
                            else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                                ErrorLog("R");

                            return;
                        }
                    }
                }
                LogProcess("2", "Fim de Update RechargeOrderDT.");
            }
            catch (Exception)
            {
                // The failing group's transaction is rolled back and the loop ends. Committed
                // groups stay, and the remaining lines still have no card, so a later run selects
                // them again.
                LogProcess("3", "Erro Processando Registro: RI_ID = " + lRI_ID);
                lTransaction.Rollback();
                lTransaction = null;
            }
        }

        /// <summary>
        /// Second user selection, for records tied to card orders. It returns the same columns as
        /// the first user selection, so ProcessUserToRechargeInfo handles its rows the same way,
        /// but it has no ORDER BY.
        /// </summary>
        private DataTable ReturnRechargeInfoWithCardOrderToProcessUsers()
        {
            string lSQL = string.Empty;
            string lConditionStatusPrv = string.Empty;
            string lWHERECONDITION = string.Empty;

            DataTable lDtRechargeInfoExec = null;

            SelectCommand lCmdRechargeInfoExec = null;

            try
            {
                LogProcess("2", "Início de consulta de usuários a serem criados.");
                string lChkRIStatus = Settings.ReturnSPValue("CHECKRISTATUS", "VTWEB");
                if (lChkRIStatus != "0") lConditionStatusPrv = " RI_STATUS = 'A'"; else lConditionStatusPrv = " 1 = 1 ";

                lWHERECONDITION = @"
                                    SELECT DISTINCT
                                         RECHARGEINFO.RI_STATUS,
                                         RECHARGEINFOSTAFFS.RI_ID, 
                		                 RECHARGEINFO.RI_REGDATE, 
                		                 RECHARGEINFO.RI_REGUSER, 
                		                 RECHARGEINFOSTAFFS.RISTF_NAME, 
                		                 RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, 
                		                 RECHARGEINFOSTAFFS.RISTF_DOCNBR, 
                		                 RECHARGEINFOSTAFFS.RISTF_HRID, 
                		                 RECHARGEINFO.PRV_ID, 
                		                 RECHARGEINFOSTAFFS.RISTF_QTDPERDAY AS RISTF_QTDPERDAY, 
                		                 RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, 
                		                 RECHARGEINFOSTAFFS.RISTF_ID,   
                		                 RECHARGEINFOSTAFFS.DT_ID, 
                		                 RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, 
                		                 PROVIDERGROUPS.PRVGRP_DESC, 
                                         RECHARGEINFOSTAFFS.RISTF_ST_CODE, 
                                         RECHARGEINFOSTAFFS.RISTF_ADDRESS, 
                                         RECHARGEINFOSTAFFS.RISTF_ADDNBR ,
                                         RECHARGEINFOSTAFFS.RISTF_ADDCOMP, 
                                         RECHARGEINFOSTAFFS.RISTF_DISTRICT,  
                                         RECHARGEINFOSTAFFS.RISTF_CITY, 
                                         RECHARGEINFOSTAFFS.RISTF_ZIP,
                                         RECHARGEINFOSTAFFS.DT_ID2,
                                         RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                                         RECHARGEINFO.USR_ID,
                                         RECHARGEINFO.UT_ID,
                                         RECHARGEINFO.CD_ID,
                                         RECHARGEINFO.CTE_ID,
                                         RECHARGEINFOSTAFFS.RISTF_EMAIL,
                                         RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE,
                                         RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                                         RECHARGEINFOSTAFFS.RISTF_GENDER,
                                         RECHARGEINFOSTAFFS.FG_ID,
                                         RECHARGEINFOSTAFFS.SC_ID
                		 FROM       
                                    RECHARGEINFO
                		 INNER JOIN     RECHARGEINFOSTAFFS          ON (RECHARGEINFO.RI_ID                  = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS='A') 
                        INNER JOIN     PROVIDERS                   ON (RECHARGEINFO.PRV_ID                 = PROVIDERS.PRV_ID )
                		 LEFT JOIN      PROVIDERGROUPS              ON (RECHARGEINFOSTAFFS.PRVGRP_SEQNBR    = PROVIDERGROUPS.PRVGRP_SEQNBR
                                                                        AND RECHARGEINFO.PRV_ID             = PROVIDERGROUPS.PRV_ID) ";
                 // With CREATECARDORDERPAYED "1", only records with a card order in status 'P',
                 // 'Q' or 'R' are selected. Otherwise every record without a user qualifies.
                 if(Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "1")
                 {
                    lWHERECONDITION +=  @"
                                                INNER JOIN      CARDORDERDT                 ON      RECHARGEINFO.RI_ID                  = CARDORDERDT.RI_ID 
                                                INNER JOIN      CARDORDERMT                 ON      CARDORDERMT.COM_ID                  = CARDORDERDT.COM_ID
                                                                                                AND CARDORDERMT.COM_STATUS             IN ('P','Q','R')";
                 }
                 
                 lWHERECONDITION +=  @"
                 				                 WHERE  
                                                    RECHARGEINFOSTAFFS.RISTF_STATUS  = 'A'  
                                                    AND PROVIDERS.PRV_STATUS <> 'I'
                                                    AND {0} 
                 				                    AND RECHARGEINFO.USR_ID IS NULL";

                lWHERECONDITION = string.Format(lWHERECONDITION, lConditionStatusPrv);

                lSQL = lWHERECONDITION;

                if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                {
                    LogProcess("1", "Processo parado manualmente");

                    if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                        ErrorLog("P");
                    else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                        ErrorLog("R");

                    return lDtRechargeInfoExec;
                }

                lCmdRechargeInfoExec = new SelectCommand(lSQL);
                lDtRechargeInfoExec = lCmdRechargeInfoExec.ReturnData(DataBase.Instance.CreateDatabase());
                LogProcess("2", "Fim de consulta de usuários a serem criados.");

                return lDtRechargeInfoExec;
            }
            catch (Exception ex)
            {
                LogProcess("2", "Erro ao consultar usuários a serem criados. Erro: " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Second card selection. When CREATECARDORDERPAYED is "1" it requires a card order in
        /// status 'P', 'Q' or 'R'. Its rows have the same columns and USR_ID order as the first
        /// card selection, so ProcessCardsToRechargeInfo handles either.
        /// </summary>
        private DataTable ReturnRechargeInfoWithCardOrderToProcessCards()
        {
            string lSQL = string.Empty;

            string lConditionStatusPrv = string.Empty;

            string lWHERELAYOUT_001 = string.Empty;

            DataTable lDtRechargeInfoExec = null;

            SelectCommand lCmdRechargeInfoExec = null;

            try
            {
                string lChkRIStatus = Settings.ReturnSPValue("CHECKRISTATUS", "VTWEB");
                if (lChkRIStatus != "0") lConditionStatusPrv = " RI_STATUS = 'A'"; else lConditionStatusPrv = " 1 = 1 ";

                //SELECT
                lSQL = @" 
                                              SELECT DISTINCT
                				                       CARDSXUSERS.CRD_SNR,  
                				                       CARDSXUSERS.ISS_ID, 
                				                       CARDSXUSERS.CD_ID,                          
                                                       RECHARGEINFOSTAFFS.RI_ID,                                        
                                                       RECHARGEINFO.USR_ID,
                                                       RECHARGEINFO.CD_ID as RI_CD_ID,
                                                       RECHARGEINFO.CTE_ID as RI_CTE_ID
                				              FROM 
                                                RECHARGEINFO
                				                INNER JOIN     RECHARGEINFOSTAFFS          ON (RECHARGEINFO.RI_ID                  = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS='A') 
                                                INNER JOIN     PROVIDERS                   ON (RECHARGEINFO.PRV_ID                 = PROVIDERS.PRV_ID )";
                if (Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "1")
                {
                    lSQL +=  @"
                                                INNER JOIN      CARDORDERDT                 ON      RECHARGEINFO.RI_ID                  = CARDORDERDT.RI_ID 
                                                INNER JOIN      CARDORDERMT                 ON      CARDORDERMT.COM_ID                  = CARDORDERDT.COM_ID
                                                                                                AND CARDORDERMT.COM_STATUS             IN ('P','Q','R')";
                }

                lSQL +=  @"
                                            LEFT JOIN      CARDSXUSERS                     ON (RECHARGEINFO.USR_ID                 = CARDSXUSERS.USR_ID                                
                                                                                                AND 
                                                                                                    ( 
                                                                                                        (RECHARGEINFO.CD_ID IS NULL AND CARDSXUSERS.CD_ID  = " + Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB") + @" )
                                                                                                        OR                         
                                                                                                        (RECHARGEINFO.CD_ID IS NOT NULL AND CARDSXUSERS.CD_ID = RECHARGEINFO.CD_ID)
                                                                                                    )
                                                                                               )";

                // This selection has no RI_STATUS condition, even though lConditionStatusPrv is
                // computed above.
                lSQL +=  @"
                				                 WHERE  
                                                        RECHARGEINFOSTAFFS.RISTF_STATUS  = 'A'  
                                                    AND RECHARGEINFOSTAFFS.RISTF_STATUSGENERATIONCARD = 'T'  
                                                    AND PROVIDERS.PRV_STATUS <> 'I'
                                                    AND PROVIDERS.PRV_STATUS <> 'S'
                                                    AND PROVIDERS.PRV_STATUS <> 'U'
                                                    AND CARDSXUSERS.ISS_ID IS NULL AND CARDSXUSERS.CD_ID IS NULL AND CARDSXUSERS.CRD_SNR IS NULL";
                   

                lSQL += @"
                                                 ORDER BY 
                                                    RECHARGEINFO.USR_ID ASC";

                lWHERELAYOUT_001 = lSQL;

                if (Class.Services.RunningServices.GetStatus(LOG_ID) != 4)
                {
                    LogProcess("1", "Processo parado manualmente");

                    if (Class.Services.RunningServices.GetStatus(LOG_ID) == 1)
                        ErrorLog("P");
                    else if (Class.Services.RunningServices.GetStatus(LOG_ID) == 2)
                        ErrorLog("R");

                    return lDtRechargeInfoExec;
                }

                LogProcess("3", "Início da Query para retornar os dados de processamento de cartões.");

                lCmdRechargeInfoExec = new SelectCommand(lWHERELAYOUT_001);
                lDtRechargeInfoExec = lCmdRechargeInfoExec.ReturnData(DataBase.Instance.CreateDatabase());

                LogProcess("3", "Fim da Query para retornar os dados de processamento de cartões.");

                return lDtRechargeInfoExec;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Calls the CXU_PROCESS stored procedure on a new connection, with one input and two
        /// outputs, and reports the outcome in the returned OperationResult.
        /// </summary>
        public static OperationResult ExecuteCardUsersProc()
        {
            OperationResult lResult = new OperationResult();
            IDataParameter lParam;
            List<IDataParameter> lListParam = new List<IDataParameter>();
            SqlQuery lQuery = null;

            try
            {
                lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), "CXU_PROCESS");

                // The parameters are cast to OracleParameter, so this needs an Oracle connection.
                // With another provider the cast throws, and the exception ends up in
                // OperationException.
                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                // Passes 13001 as P_PROC_VERSION to CXU_PROCESS.
                lParam.Value = 13001;
                lListParam.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lListParam.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 200;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lListParam.Add(lParam);

                // Added in this order, P_RESULT and P_RESULT_MSG are the second and third entries,
                // which the check below reads by index.
                lQuery.Parameters.AddRange(lListParam);

                lQuery.ExecuteNonQueryProc();
                // A P_RESULT other than "0" becomes an error carrying the procedure's
                // P_RESULT_MSG, which is at most 200 characters. Exceptions go into
                // OperationException instead of being thrown.
                if (lQuery.Parameters[1].Value.ToString() != "0") lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch(Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// The same procedure call as ExecuteCardUsersProc, with no return value.
        /// </summary>
        public static void ExecuteCardUsersProcByThread()
        {
            IDataParameter lParam;
            List<IDataParameter> lListParam = new List<IDataParameter>();
            SqlQuery lQuery = null;

            try
            {
                lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), "CXU_PROCESS");

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 13001;
                lListParam.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lListParam.Add(lParam);

                lParam = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 200;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lListParam.Add(lParam);

                lQuery.Parameters.AddRange(lListParam);

                // This variant ignores P_RESULT and swallows every exception, so callers on a
                // thread get no feedback.
                lQuery.ExecuteNonQueryProc();
            }
            catch { }
        }
    }
}
