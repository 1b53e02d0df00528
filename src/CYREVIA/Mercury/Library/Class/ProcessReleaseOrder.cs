/*
 * Releases paid orders by copying recharge orders to a new sequence number, crediting the cards,
 * and marking card orders and parent orders as released. StartService is the entry point: it opens
 * the shared transaction, writes a RUNNINGSERVICES run row, and picks one of three paths from
 * whichever keys the constructor set. ProcessOrderMT walks an order's card and recharge orders by
 * resetting the key fields and calling ProcessCardOrder and ProcessOrder for each one. Every step
 * logs progress to the run row, and RunningServices.GetStatus on that row decides whether
 * processing goes on, commits early or rolls back. The static helpers read RUNNINGSERVICES for
 * monitoring.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class.Services;
using CYREVIA.Mercury.Library.DataBase;
using System;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{

    /// <summary>
    /// Each instance handles one run: the key fields and SEQ change while it works, so an instance
    /// should not be shared or reused for a second StartService call.
    /// </summary>
    public class ProcessReleaseOrder : BaseService
    {
        /// <summary>
        /// Loads the header of the recharge order being released. The &gt;&gt;NAME markers are
        /// filled from the cmm.Fields entries with the same name.
        /// </summary>
        private const string QUERYRECHARGEORDERMT = "SELECT * FROM RECHARGEORDERMT WHERE ROM_TRANID = >>ROM_TRANID AND PRV_ID = >>PRV_ID AND ROM_SEQNBR = >>ROM_SEQNBR";
        /// <summary>
        /// The LEFT JOINs still return items that have no CARDSXUSERS or RECHARGEINFO match, with
        /// USR_ID, CI_ID and the RI_EXTERNAL columns null in that case.
        /// </summary>
        private const string QUERYRECHARGEORDERDT = @"
                                                        SELECT ROD.*,
                                                               CRDUSR.USR_ID,
                                                               CRDUSR.CI_ID,
                                                               RI.RI_EXTERNALCRDINTSNR,
                                                               RI.RI_EXTERNALPRODUCTID
                                                          FROM RECHARGEORDERDT ROD
                                                          LEFT JOIN CARDSXUSERS CRDUSR ON ROD.ISS_ID = CRDUSR.ISS_ID
                                                                                      AND ROD.CD_ID = CRDUSR.CD_ID
                                                                                      AND ROD.CRD_SNR = CRDUSR.CRD_SNR
                                                          LEFT JOIN RECHARGEINFO RI ON RI.RI_ID = ROD.RI_ID
                                                         WHERE ROD.ROM_TRANID = >>ROM_TRANID
                                                           AND ROD.PRV_ID = >>PRV_ID
                                                           AND ROD.ROM_SEQNBR = >>ROM_SEQNBR";
        /// <summary>
        /// Returns the card image application sequence that identifies the CARDSXUSERSXAPPLICATIONS
        /// row and goes into CARDACCOUNT.
        /// </summary>
        private const string QUERYCARDIMAGESXAPPLICATIONS = "SELECT CIAPP_SEQNBR FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND APP_ID = >>APP_ID";
        /// <summary>
        /// Reads the card account counter for one card and application. ProcessOrder adds one to it
        /// and stores it back.
        /// </summary>
        private const string QUERYCARDSXUSERSXAPPLICATIONS = @"SELECT CRDUSRAPP_CACSEQNBR FROM CARDSXUSERSXAPPLICATIONS
                            WHERE USR_ID = >>USR_ID
                            AND CI_ID = >>CI_ID
                            AND APP_ISS_ID = >>APP_ISS_ID
                            AND APP_ID = >>APP_ID
                            AND CIAPP_SEQNBR = >>CIAPP_SEQNBR
                            AND ISS_ID = >>ISS_ID
                            AND CD_ID = >>CD_ID
                            AND CRD_SNR = >>CRD_SNR";
        /// <summary>
        /// Run type 3 with status O and no end time is an open run of this service.
        /// </summary>
        private const string QUERYRUNNINGSERVICES = "SELECT * FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 3";
        /// <summary>
        /// On Oracle the ordering is done in a subquery so that ROWNUM limits the rows only after
        /// they are sorted newest first.
        /// </summary>
        private const string QUERYRUNNINGSERVICESTOP10ORACLE = "SELECT * FROM (SELECT * FROM RUNNINGSERVICES WHERE RSRT_ID = 3 ORDER BY RSR_ID DESC) WHERE ROWNUM < 10";
        private const string QUERYRUNNINGSERVICESTOP10SQLSERVER = "SELECT TOP 10 * FROM RUNNINGSERVICES WHERE RSRT_ID = 3 ORDER BY RSR_ID DESC";
        /// <summary>
        /// Same filter as QUERYRUNNINGSERVICES, counted instead of fetched.
        /// </summary>
        private const string QUERYHASPROCESSRUNNING = "SELECT COUNT(1) FROM RUNNINGSERVICES WHERE RSR_STATUS = 'O' AND RSR_END IS NULL AND RSRT_ID = 3";
        /// <summary>
        /// A value of zero in these key fields means "not given". StartService uses that to choose
        /// a path, and ProcessOrderMT overwrites _com_id, _prv_id, _rom_tranid and _rom_seqnbr for
        /// each child order.
        /// </summary>
        private decimal _od_id = 0;
        private decimal _com_id = 0;
        private decimal _rom_tranid = 0;
        private decimal _rom_seqnbr = 0;
        private decimal _prv_id = 0;
        /// <summary>
        /// Created only in StartService. Every Process method runs its order reads and writes
        /// through it, so they must be called through StartService.
        /// </summary>
        private Transaction gTransaction;
        /// <summary>
        /// RSR_ID of this run's RUNNINGSERVICES row, set by StartLog. Every log and status update
        /// targets this row.
        /// </summary>
        private decimal LOG_ID;
        /// <summary>
        /// Next RSRE_SEQ for RUNNINGSERVICESEXEC. It starts at 1 for each instance and grows by one
        /// for each LogProcess call.
        /// </summary>
        private decimal SEQ = 1;

        /// <summary>
        /// Sets up release of a whole order, handled by ProcessOrderMT.
        /// </summary>
        public ProcessReleaseOrder(decimal pOd_Id)
        {
            _od_id = pOd_Id;
        }
        /// <summary>
        /// If pOd_Id is not zero, StartService still runs ProcessOrderMT, and the COM_ID given here
        /// is replaced by the card orders found for that order.
        /// </summary>
        public ProcessReleaseOrder(decimal pOd_Id, decimal pCom_Id)
        {
            _od_id = pOd_Id;
            _com_id = pCom_Id;
        }

        /// <summary>
        /// Identifies one recharge order header. StartService runs ProcessOrder only when all three
        /// values are non-zero.
        /// </summary>
        public ProcessReleaseOrder(decimal pRom_tranid , decimal pRom_seqnbr, decimal pPrv_id)
        {
            _prv_id = pPrv_id;
            _rom_seqnbr = pRom_seqnbr;
            _rom_tranid = pRom_tranid;
        }

        /// <summary>
        /// Copies the header and items of a recharge order to the next sequence number and credits
        /// each item's card. The original header is then marked "M". For example, releasing
        /// sequence 3 reads header 3, inserts header 4 and items under 4, and finally updates
        /// header 3.
        /// </summary>
        public void ProcessOrder()
        {
            LogProcess("1", "Iniciado Processamento do pedido");

            SelectCommand cmm = new SelectCommand(QUERYRECHARGEORDERMT);
            cmm.Fields.Add("ROM_TRANID", this._rom_tranid);
            cmm.Fields.Add("ROM_SEQNBR", this._rom_seqnbr);
            cmm.Fields.Add("PRV_ID", this._prv_id);
            // The select uses the caller's sequence number, so the row read here is the order
            // being released.
            DataRow drF = cmm.ReturnDataRow(this.gTransaction);            

            // From here on _rom_seqnbr holds the new copy's number, and the original is addressed
            // as _rom_seqnbr - 1. With 3 read, the copy is written as 4.
            this._rom_seqnbr = Convert.ToDecimal(drF["rom_seqnbr"]) + 1;


            LogProcess("2", "Inserindo dados do pedido");

            // The copy is always written with type VTW, status Q and record state A, whatever the
            // original held. Dates, service provider, admin tax and receipt are carried over.
            InsertCommand cmmInsert = new InsertCommand("RECHARGEORDERMT");
            cmmInsert.Fields.Add("PRV_ID", this._prv_id);
            cmmInsert.Fields.Add("ROM_TRANID", this._rom_tranid);
            cmmInsert.Fields.Add("ROM_SEQNBR", this._rom_seqnbr);
            cmmInsert.Fields.Add("ROM_TYPE", "VTW");
            cmmInsert.Fields.Add("ROM_DATE", drF["ROM_DATE"]);
            cmmInsert.Fields.Add("ROM_REMOTEORDERDATE", drF["ROM_REMOTEORDERDATE"]);
            cmmInsert.Fields.Add("ROM_MEMODATE", drF["ROM_MEMODATE"]);
            cmmInsert.Fields.Add("ROM_STATUS", "Q");
            cmmInsert.Fields.Add("ROM_RECSTAT", "A");
            cmmInsert.Fields.Add("ROM_REGDATE", DateTime.Now);
            cmmInsert.Fields.Add("ROM_REGUSER", "RELEASE_SERVICE");
            cmmInsert.Fields.Add("PRV_ID_SRV", drF["PRV_ID_SRV"]);
            cmmInsert.Fields.Add("ROM_ADMINTAX", drF["ROM_ADMINTAX"]);
            cmmInsert.Fields.Add("ROM_RECEIPTNBR", drF["ROM_RECEIPTNBR"]);


            // Optional columns are copied only when set. RVG_ID is also skipped when it is zero or
            // negative, so the insert leaves those columns to their database default.
            if (drF["RVG_ID"] != DBNull.Value && Convert.ToInt32(drF["RVG_ID"]) > 0)
                cmmInsert.Fields.Add("RVG_ID", drF["RVG_ID"]);
            
            if (drF["PRVGRP_SEQNBR"] != DBNull.Value)
                cmmInsert.Fields.Add("PRVGRP_SEQNBR", drF["PRVGRP_SEQNBR"]);
            
            if (drF["PTM_TRANNBR"] != DBNull.Value)
                cmmInsert.Fields.Add("PTM_TRANNBR", drF["PTM_TRANNBR"]);
            
            if (drF["PD_CODE"] != DBNull.Value)
                cmmInsert.Fields.Add("PD_CODE", drF["PD_CODE"]);
            
            if (drF["ROM_EXPDATE"] != DBNull.Value)
                cmmInsert.Fields.Add("ROM_EXPDATE", drF["ROM_EXPDATE"]);


            if(drF["COM_ID"] != DBNull.Value)
                cmmInsert.Fields.Add("COM_ID", drF["COM_ID"]);


            if (drF["COM_SEQNBR"] != DBNull.Value)
                cmmInsert.Fields.Add("COM_SEQNBR", drF["COM_SEQNBR"]);


            cmmInsert.Execute(this.gTransaction);


            // Items are read from the original sequence, which is why the number is reduced by one
            // again.
            cmm = new SelectCommand(QUERYRECHARGEORDERDT);
            cmm.Fields.Add("ROM_TRANID", this._rom_tranid);
            cmm.Fields.Add("PRV_ID", this._prv_id);
            cmm.Fields.Add("ROM_SEQNBR", this._rom_seqnbr - 1);

            LogProcess("2", "Processando o total de registros");
            DataTable dt = cmm.ReturnData(this.gTransaction);

            LogProcess("2", "Total de Registros (" + dt.Rows.Count.ToString() + ")");

            // Status 4 is the only value that lets the run go on; any other status counts as a
            // manual stop. Status 1 is recorded as "P" and the header copy stays pending until
            // StartService commits. Status 2 is recorded as "R" and then throws, so StartService
            // rolls back every write of the run and marks it "E".
            if (RunningServices.GetStatus(LOG_ID) != decimal.One * 4)
            {
                LogProcess("1", "Processo parado manualmente");

                if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                {
                    ErrorLog("R");
                    throw new Exception("Processo parado manualmente");
                }
            }
            else
            {

                // Counts processed items, used only in the progress messages.
                int itensAdicionados = 0;
                UpdateCommand cmmCard = null;

                // Each item becomes an item of the new header with the same ROD_SEQNBR, and then,
                // unless the ORDRELNOTADDCRDACC setting is "1", its card is credited.
                foreach (DataRow drD in dt.Rows)
                {
                    itensAdicionados++;

                    LogProcess("3", "Processando registro (" + itensAdicionados + "/" + dt.Rows.Count + ")");

                    LogProcess("4", "Inserindo dados na tabela de itens do pedido - (RI_ID ->" + drD["RI_ID"] + ")");

                    MakeInsert ins = new MakeInsert("RECHARGEORDERDT");

                    // The item keeps its amounts, status, card, application and RI_ID but is
                    // stored with record type N under the new sequence number. RDT_ID is copied
                    // only when not null.
                    cmmInsert = new InsertCommand("RECHARGEORDERDT");
                    cmmInsert.Fields.Add("PRV_ID", this._prv_id);
                    cmmInsert.Fields.Add("ROM_TRANID", this._rom_tranid);
                    cmmInsert.Fields.Add("ROM_SEQNBR", this._rom_seqnbr);
                    cmmInsert.Fields.Add("ROD_SEQNBR", drD["ROD_SEQNBR"]);
                    cmmInsert.Fields.Add("CD_ID", drD["CD_ID"]);
                    cmmInsert.Fields.Add("ISS_ID", drD["ISS_ID"]);
                    cmmInsert.Fields.Add("CRD_SNR", drD["CRD_SNR"]);
                    cmmInsert.Fields.Add("ROD_AMOUNT", drD["ROD_AMOUNT"]);
                    cmmInsert.Fields.Add("ROD_CREDITS", drD["ROD_CREDITS"]);
                    cmmInsert.Fields.Add("ROD_STATUS", drD["ROD_STATUS"]);
                    cmmInsert.Fields.Add("ROD_RECTYPE", "N");
                    cmmInsert.Fields.Add("APP_ISS_ID", drD["APP_ISS_ID"]);
                    cmmInsert.Fields.Add("APP_ID", drD["APP_ID"]);
                    cmmInsert.Fields.Add("RI_ID", drD["RI_ID"]);
                    
                    if (drD["RDT_ID"] != DBNull.Value)
                        cmmInsert.Fields.Add("RDT_ID", drD["RDT_ID"]);
                   
                    cmmInsert.Execute(this.gTransaction);                    

                    // When the VTWEB setting ORDRELNOTADDCRDACC equals "1", items are copied
                    // without any card account update or CARDACCOUNT entry.
                    if (Settings.ReturnSPValue("ORDRELNOTADDCRDACC", "VTWEB") != "1")
                    {
                        // An item without a card cannot be credited. The run row is closed and set
                        // to E, and the throw sends StartService into its rollback, which undoes
                        // the header and items copied so far and sets E again.
                        if (drD["CRD_SNR"] == DBNull.Value)
                        {
                            LogProcess("3", "Item do pedido sem cartão: Id do item ->" + drD["RI_ID"]);

                            StopLog();
                            ErrorLog();

                            throw new Exception("Erro. Favor verificar o Log");
                        }

                        // This lookup is outside the try block below, so a failure here aborts the
                        // whole run through StartService.
                        cmm = new SelectCommand(QUERYCARDIMAGESXAPPLICATIONS);
                        cmm.Fields.Add("USR_ID", drD["USR_ID"]);
                        cmm.Fields.Add("CI_ID", drD["CI_ID"]);
                        cmm.Fields.Add("APP_ID", drD["APP_ID"]);
                        decimal p_CIAAP_SEQNBR = Convert.ToDecimal(cmm.ReturnScalar(this.gTransaction));

                        // If the counter query or its conversion fails, the exception is swallowed
                        // and the counter stays 0, so the new entry gets sequence 1.
                        decimal CRDUSRAPP_CACSEQNBR = 0;
                        try
                        {
                            cmm = new SelectCommand(QUERYCARDSXUSERSXAPPLICATIONS);
                            cmm.Fields.Add("USR_ID", drD["USR_ID"]);
                            cmm.Fields.Add("CI_ID", drD["CI_ID"]);
                            cmm.Fields.Add("APP_ISS_ID", drD["APP_ISS_ID"]);
                            cmm.Fields.Add("APP_ID", drD["APP_ID"]);
                            cmm.Fields.Add("CIAPP_SEQNBR", p_CIAAP_SEQNBR);
                            cmm.Fields.Add("ISS_ID", drD["ISS_ID"]);
                            cmm.Fields.Add("CD_ID", drD["CD_ID"]);
                            cmm.Fields.Add("CRD_SNR", drD["CRD_SNR"]);
                            CRDUSRAPP_CACSEQNBR = Convert.ToDecimal(cmm.ReturnScalar(this.gTransaction));
                        }
                        catch
                        {
                        }

                        // For example, a stored counter of 7 becomes 8. That value goes both into
                        // the account row and into CAC_SEQNBR of the new CARDACCOUNT entry.
                        CRDUSRAPP_CACSEQNBR = CRDUSRAPP_CACSEQNBR + 1;

                        // The update is keyed by the same eight columns as the counter query, so
                        // only that card and application row changes.
                        cmmCard = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                        cmmCard.Fields.Add("CRDUSRAPP_CACSEQNBR", CRDUSRAPP_CACSEQNBR);
                        cmmCard.Condition = @"WHERE USR_ID = <<USR_ID
                                AND CI_ID = <<CI_ID
                                AND APP_ISS_ID = <<APP_ISS_ID
                                AND APP_ID = <<APP_ID
                                AND CIAPP_SEQNBR = <<CIAPP_SEQNBR
                                AND ISS_ID = <<ISS_ID
                                AND CD_ID = <<CD_ID
                                AND CRD_SNR = <<CRD_SNR";

                        cmmCard.Conditions.Add("USR_ID", drD["USR_ID"]);
                        cmmCard.Conditions.Add("CI_ID", drD["CI_ID"]);
                        cmmCard.Conditions.Add("APP_ISS_ID", drD["APP_ISS_ID"]);
                        cmmCard.Conditions.Add("APP_ID", drD["APP_ID"]);
                        cmmCard.Conditions.Add("CIAPP_SEQNBR", p_CIAAP_SEQNBR);
                        cmmCard.Conditions.Add("ISS_ID", drD["ISS_ID"]);
                        cmmCard.Conditions.Add("CD_ID", drD["CD_ID"]);
                        cmmCard.Conditions.Add("CRD_SNR", drD["CRD_SNR"]);

                        cmmCard.Execute(this.gTransaction);

                        // DBNull.ToString() gives an empty string, so a null value counts as empty
                        // here. Items whose recharge info names an external card or product get
                        // their counter raised but no CARDACCOUNT entry.
                        if (String.IsNullOrEmpty(drD["RI_EXTERNALCRDINTSNR"].ToString()) && String.IsNullOrEmpty(drD["RI_EXTERNALPRODUCTID"].ToString()))
                        {
                            // A credit entry (type C, status O) for ROD_CREDITS. The four CAC_KEY
                            // columns point back to the provider, transaction, new sequence number
                            // and item of the released order.
                            cmmInsert = new InsertCommand("CARDACCOUNT");
                            cmmInsert.Fields.Add("ISS_ID", drD["ISS_ID"]);
                            cmmInsert.Fields.Add("CD_ID", drD["CD_ID"]);
                            cmmInsert.Fields.Add("CRD_SNR", drD["CRD_SNR"]);
                            cmmInsert.Fields.Add("USR_ID", drD["USR_ID"]);
                            cmmInsert.Fields.Add("CI_ID", drD["CI_ID"]);
                            cmmInsert.Fields.Add("APP_ISS_ID", drD["APP_ISS_ID"]);
                            cmmInsert.Fields.Add("APP_ID", drD["APP_ID"]);
                            cmmInsert.Fields.Add("CIAPP_SEQNBR", p_CIAAP_SEQNBR);
                            cmmInsert.Fields.Add("CAC_SEQNBR", CRDUSRAPP_CACSEQNBR);
                            cmmInsert.Fields.Add("ATT_ID", 3);
                            cmmInsert.Fields.Add("CAC_TYPE", "C");
                            cmmInsert.Fields.Add("CAC_TRANDATE", DateTime.Now);
                            cmmInsert.Fields.Add("CAC_TRANVALUE", drD["ROD_CREDITS"]);
                            cmmInsert.Fields.Add("CAC_STATUS", "O");
                            cmmInsert.Fields.Add("CAC_KEY1", this._prv_id);
                            cmmInsert.Fields.Add("CAC_KEY2", this._rom_tranid);
                            cmmInsert.Fields.Add("CAC_KEY3", this._rom_seqnbr);
                            cmmInsert.Fields.Add("CAC_KEY4", drD["ROD_SEQNBR"]);

                            cmmInsert.Execute(this.gTransaction);
                        }
                    }
                }


                // Runs only after all items are copied. It marks the original header, not the
                // copy, by using _rom_seqnbr - 1.
                cmmCard = new UpdateCommand("RECHARGEORDERMT");
                cmmCard.Fields.Add("ROM_RECSTAT", "M");
                cmmCard.Fields.Add("ROM_REGDATE", DateTime.Now);
                cmmCard.Fields.Add("ROM_REGUSER", "RELEASE_SERVICE");
                cmmCard.Condition = "WHERE ROM_TRANID = <<ROM_TRANID AND PRV_ID = <<PRV_ID AND ROM_SEQNBR = <<ROM_SEQNBR";
                cmmCard.Conditions.Add("ROM_TRANID", this._rom_tranid);
                cmmCard.Conditions.Add("PRV_ID", this._prv_id);
                cmmCard.Conditions.Add("ROM_SEQNBR", this._rom_seqnbr - 1);
                cmmCard.Execute(this.gTransaction);


                LogProcess("1", "Fim do Processamento");

                // After the work is done, a status other than 4 settles the transaction here.
                // Status 1 commits and status 2 rolls back. StartService then calls Commit again
                // on the same transaction, so the effect of that second call depends on how
                // Transaction handles it. When ProcessOrderMT calls this for each recharge order,
                // the check is left to ProcessOrderMT, as in ProcessCardOrder.
                if (_od_id == 0 && RunningServices.GetStatus(LOG_ID) != decimal.One * 4)
                {
                    LogProcess("1", "Processo parado manualmente");

                    if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                        this.gTransaction.Commit();
                    else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                        this.gTransaction.Rollback();

                    if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                        ErrorLog("P");
                    else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                        ErrorLog("R");
                }
            }
        }

        /// <summary>
        /// Marks one card order as released for payment with today's release date. It is called
        /// directly by StartService or once per card order from ProcessOrderMT.
        /// </summary>
        public void ProcessCardOrder()
        {
            LogProcess("1", "Iniciado Processamento de liberação de pedido de cartão");
            LogProcess("2", "Atualizando status do pedido de cartão - (COM_ID ->" + this._com_id + ")");

            // The condition is only COM_ID, so every CARDORDERMT row with that id is updated.
            UpdateCommand cmmInsert = new UpdateCommand("CARDORDERMT");
            cmmInsert.Fields.Add("COM_LIBDATE", DateTime.Now);
            cmmInsert.Fields.Add("COM_STATUS", Convert.ToChar(CardOrderStatus.ReleasedPay));
            cmmInsert.Fields.Add("COM_REGUSER", "RELEASE_SERVICE");
            cmmInsert.Condition = "WHERE COM_ID = <<COM_ID";
            cmmInsert.Conditions.Add("COM_ID", _com_id);

            cmmInsert.Execute(this.gTransaction);

            LogProcess("1", "Fim do Processamento");


            // This is the same stop check as in ProcessOrder. When ProcessOrderMT calls this for
            // each card order, the check is left to ProcessOrderMT, so the shared transaction is
            // not finished partway through the loop.
            if (_od_id == 0 && RunningServices.GetStatus(LOG_ID) != decimal.One * 4)
            {
                LogProcess("3", "Processo parado manualmente");

                if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                    this.gTransaction.Commit();
                else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                    this.gTransaction.Rollback();

                if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                    ErrorLog("R");
            }
        }

        /// <summary>
        /// Releases everything under one ORDERMT row. It first processes the card orders, then the
        /// recharge orders, and finally sets the parent order to status Q.
        /// </summary>
        public void ProcessOrderMT()
        {
            // ODT_ID 2 links detail rows to card orders. Only card orders still in status P for
            // the same provider are picked up.
            string QUERYORDERCARDMT = @"SELECT
                                                  COM.COM_ID
                                                FROM
                                                  ORDERMT OD INNER JOIN ORDERDETAIL ODD ON OD.OD_ID = ODD.OD_ID AND ODD.ODT_ID = 2
                                                  INNER JOIN CARDORDERMT COM ON ODD.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID
                                                WHERE
                                                  COM.COM_STATUS = 'P'
                                                  AND OD.OD_ID = >>OD_ID";
            // ODT_ID 1 links detail rows to recharge orders by transaction id and provider. Each
            // matching header in status P comes back as its own row with its sequence number.
            string QUERYORDERRECHARGEMT = @"SELECT
                                                    ROM.PRV_ID,   ROM.ROM_TRANID,  ROM.ROM_SEQNBR
                                                  FROM
                                                    ORDERMT OD INNER JOIN ORDERDETAIL ODD ON OD.OD_ID = ODD.OD_ID AND ODD.ODT_ID = 1
                                                    INNER JOIN RECHARGEORDERMT ROM ON ODD.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID
                                                  WHERE
                                                    ROM.ROM_STATUS = 'P'
                                                    AND OD.OD_ID = >>OD_ID";

            LogProcess("1", "Iniciado Processamento de liberação de pedidos de cartão");

            SelectCommand cmm = new SelectCommand(QUERYORDERCARDMT);
            cmm.Fields.Add("OD_ID", this._od_id);

            LogProcess("3", "Processando o total de registros");
            DataTable dt = cmm.ReturnData(this.gTransaction);

            LogProcess("2", "Total de Registros (" + dt.Rows.Count.ToString() + ")");

            // ProcessCardOrder reads the COM_ID from the field, so it is set before each call.
            // Because _od_id is not zero, the per-order stop check inside ProcessCardOrder is
            // skipped.
            foreach (DataRow drOD in dt.Rows)
            {
                this._com_id = Convert.ToDecimal(drOD["com_id"]);

                ProcessCardOrder();
            }

            LogProcess("1", "Finalizando liberação de pedido de cartão");


            LogProcess("1", "Iniciado Processamento de liberação de pedidos de recarga");

            cmm = new SelectCommand(QUERYORDERRECHARGEMT);
            cmm.Fields.Add("OD_ID", this._od_id);

            LogProcess("3", "Processando o total de registros");
            dt = cmm.ReturnData(this.gTransaction);

            LogProcess("2", "Total de Registros (" + dt.Rows.Count.ToString() + ")");

            // All three keys are reset on each pass because ProcessOrder changes _rom_seqnbr to
            // the copy's number. The early stop check in ProcessOrder still runs for each order
            // here, and status 2 there aborts the whole order through StartService.
            foreach (DataRow drOD in dt.Rows)
            {
                this._prv_id = Convert.ToDecimal(drOD["prv_id"]);
                this._rom_seqnbr = Convert.ToDecimal(drOD["rom_seqnbr"]);
                this._rom_tranid = Convert.ToDecimal(drOD["rom_tranid"]);

                ProcessOrder();
            }

            LogProcess("1", "Finalizando liberação de pedido de recarga");



            LogProcess("1", "Atualizando status do pedido - (OD_ID ->" + this._od_id + ")");

            // The parent order's release date and status Q are set only after all child orders
            // went through without an exception.
            UpdateCommand cmmInsert = new UpdateCommand("ORDERMT");
            cmmInsert.Fields.Add("OD_LIBDATE", DateTime.Now);
            cmmInsert.Fields.Add("OD_STATUS", "Q");
            cmmInsert.Fields.Add("OD_REGUSER", "RELEASE_SERVICE");
            cmmInsert.Condition = "WHERE OD_ID = <<OD_ID";
            cmmInsert.Conditions.Add("OD_ID", _od_id);

            cmmInsert.Execute(this.gTransaction);

            LogProcess("1", "Fim do Processamento");

            // Here the check runs once after the card orders, the recharge orders and the ORDERMT
            // update, so status 1 commits all of them together and status 2 rolls all of them
            // back.
            if (RunningServices.GetStatus(LOG_ID) != decimal.One * 4)
            {
                LogProcess("1", "Processo parado manualmente");

                if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                    this.gTransaction.Commit();
                else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                    this.gTransaction.Rollback();

                if (RunningServices.GetStatus(LOG_ID) == decimal.One * 1)
                    ErrorLog("P");
                else if (RunningServices.GetStatus(LOG_ID) == decimal.One * 2)
                    ErrorLog("R");
            }
        }

        /// <summary>
        /// The exception is caught and not rethrown, so a caller never sees a failure. The outcome
        /// can only be read from RSR_STATUS: C after success, E after an exception, or P or R after
        /// a manual stop.
        /// </summary>
        public void StartService()
        {
            // The transaction must exist before any Process method runs, since all order reads and
            // writes go through it.
            this.gTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {

                // StartLog must run first so that LOG_ID points at this run's row before the first
                // LogProcess or GetStatus call.
                StartLog();
                // Only the first matching case runs. An order id wins over a card order id, and a
                // recharge order needs all three keys. If none match, nothing is processed and the
                // run is still committed and closed.
                if (_od_id != 0)
                    ProcessOrderMT();
                else if (_com_id != 0)
                    ProcessCardOrder();
                else if (_prv_id != 0 && _rom_tranid != 0 && _rom_seqnbr != 0)
                    ProcessOrder();

                // On success the order writes are committed before the run row is marked C.
                this.gTransaction.Commit();

                StopLog();
            }
            catch
            {
                // Undoes all order writes of the run. The run row is then set to E.
                this.gTransaction.Rollback();
                ErrorLog();
            }
        }

        /// <summary>
        /// Opens this run's RUNNINGSERVICES row as type 3, status O, with the start time and the
        /// next RSR_ID from SequenceControl.
        /// </summary>
        private void StartLog()
        {
            InsertCommand cmmInsert = new InsertCommand("RUNNINGSERVICES");

            decimal LOS_ID = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");

            cmmInsert.Fields.Add("RSR_ID", LOS_ID);
            cmmInsert.Fields.Add("RSRT_ID", 3);
            cmmInsert.Fields.Add("RSR_START", DateTime.Now);
            cmmInsert.Fields.Add("RSR_STATUS", "O");
            cmmInsert.Fields.Add("RSR_REGDATE", DateTime.Now);
            cmmInsert.Fields.Add("RSR_REGUSER", "SRV_RITOUSER");

            // The run row, like all later log updates, is written through
            // DataBase.Instance.CreateDatabase() and not through gTransaction.
            cmmInsert.Execute(DataBase.Instance.CreateDatabase());

            // LOG_ID is set only after the insert succeeds, so a failed insert leaves it at its
            // previous value.
            LOG_ID = LOS_ID;
        }

        /// <summary>
        /// Closes the run with status C and an end time. HasProcessRunning and ReturnProcessingData
        /// stop counting the run once RSR_END is set.
        /// </summary>
        public void StopLog()
        {
            UpdateCommand cmmInsert = new UpdateCommand("RUNNINGSERVICES");
            cmmInsert.Fields.Add("RSR_STATUS", "C");
            cmmInsert.Fields.Add("RSR_END", DateTime.Now);
            cmmInsert.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmmInsert.Conditions.Add("RSR_ID", LOG_ID);

            cmmInsert.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Sets the run to E without an end time.
        /// </summary>
        public void ErrorLog()
        {
            UpdateCommand cmmInsert = new UpdateCommand("RUNNINGSERVICES");
            cmmInsert.Fields.Add("RSR_STATUS", "E");
            cmmInsert.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmmInsert.Conditions.Add("RSR_ID", LOG_ID);

            cmmInsert.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Records a progress step twice: pField picks which RSR_PROCESS column of the run row is
        /// overwritten (for example "3" writes RSR_PROCESS3), and a RUNNINGSERVICESEXEC row keeps
        /// the full history in SEQ order.
        /// </summary>
        public void LogProcess(string pField, string pDescription)
        {
            // A description longer than 200 characters is cut to its first 199, for example 250
            // becomes 199. A description of exactly 200 characters is kept.
            if (pDescription.Length > 200)
                pDescription = pDescription.Substring(0, 199);

            UpdateCommand cmmUpdate = new UpdateCommand("RUNNINGSERVICES");
            cmmUpdate.Fields.Add("RSR_PROCESS" + pField, pDescription);
            cmmUpdate.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmmUpdate.Conditions.Add("RSR_ID", LOG_ID);

            cmmUpdate.Execute(DataBase.Instance.CreateDatabase());

            InsertCommand cmmInsert = new InsertCommand("RUNNINGSERVICESEXEC");
            cmmInsert.Fields.Add("RSRE_DESC", pDescription);
            cmmInsert.Fields.Add("RSR_ID", LOG_ID);
            cmmInsert.Fields.Add("RSRE_REGDATE", DateTime.Now);
            cmmInsert.Fields.Add("RSRE_REGUSER", "SRV_RITOUSER");
            cmmInsert.Fields.Add("RSRE_SEQ", SEQ);
            cmmInsert.Execute(DataBase.Instance.CreateDatabase());

            // Raised only after both writes succeed, so a failed insert reuses the same number on
            // the next call.
            SEQ++;
        }

        /// <summary>
        /// Returns the open run of this service as a row. Any failure in the query is turned into
        /// null, so callers must check for null.
        /// </summary>
        public static DataRow ReturnProcessingData()
        {
            try
            {
                SelectCommand cmmSelect = new SelectCommand(QUERYRUNNINGSERVICES);
                return cmmSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the most recent runs of type 3, newest RSR_ID first, using the query dialect of
        /// the configured database.
        /// </summary>
        public static DataTable DataProcess()
        {
            CYREVIA.Framework.DataBase.DataBase db = DataBase.Instance.CreateDatabase();

            // Any database type other than Oracle gets the SQL Server TOP syntax.
            if (db.DataBaseType == DataBaseType.Oracle)
            {
                SelectCommand cmmSelect = new SelectCommand(QUERYRUNNINGSERVICESTOP10ORACLE);
                return cmmSelect.ReturnData(db);
            }
            else
            {
                SelectCommand cmmSelect = new SelectCommand(QUERYRUNNINGSERVICESTOP10SQLSERVER);
                return cmmSelect.ReturnData(db);
            }
        }

        /// <summary>
        /// Sets the run's status to the given code, for example P or R after a manual stop, without
        /// touching the end time.
        /// </summary>
        public void ErrorLog(string pSTATUS)
        {
            UpdateCommand cmmInsert = new UpdateCommand("RUNNINGSERVICES");
            cmmInsert.Fields.Add("RSR_STATUS", pSTATUS);
            cmmInsert.Condition = " WHERE RSR_ID = <<RSR_ID";
            cmmInsert.Conditions.Add("RSR_ID", LOG_ID);

            cmmInsert.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// True when at least one run of type 3 is open with no end time, including a run left open
        /// after a failed StopLog.
        /// </summary>
        public static bool HasProcessRunning()
        {
            SelectCommand cmmSelect = new SelectCommand(QUERYHASPROCESSRUNNING);
            int count = Convert.ToInt32(cmmSelect.ReturnScalar(DataBase.Instance.CreateDatabase()));
            if (count == 0)
                return false;
            else
                return true;
        }
    }
}
