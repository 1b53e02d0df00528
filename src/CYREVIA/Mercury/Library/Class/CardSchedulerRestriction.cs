/*
 * Maintains weekday-and-hour restriction rows for the applications linked to one card. Each
 * restriction is written twice, once in card-level tables and once in card-image tables. When the
 * restriction version is 2 or higher, per-weekday info rows holding a use limit and two LGID
 * values are written as well. Add and Update read a DataTable whose STATUS_ROW column marks each
 * row, fetch the card's linked applications once, and write every row inside one transaction that
 * commits at the end or rolls back on an exception. The static Copy hands copying between two
 * cards to a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Every query and write scopes its rows by the IDs of the Card passed to the constructor, so
    /// one instance serves one card. The static Copy needs no instance. Add and Update each open
    /// their own transaction per call and keep no other state between calls.
    /// </summary>
    public class CardSchedulerRestriction
    {

        #region Constantes

        /// <summary>
        /// Query de select CRDAPPSR table 
        /// </summary>
        private const string
            QUERY_SELECT_CRDAPPSR = @"SELECT
                                                        APP_ID,
                                                        CIAPP_SEQNBR,
                                                        CRDAPPSR_SEQNBR,
                                                        CRDAPPSR_WEEKDAY,
                                                        CRDAPPSR_HOUR
                                                    FROM
                                                        CARDSXAPPSXSCHEDULERESTR
                                                    WHERE
                                                        ISS_ID = >>ISS_ID AND
                                                        CD_ID = >>CD_ID AND
                                                        CRD_SNR = >>CRD_SNR"
        ,
            QUERY_SELECT_CIAPPSR = @"SELECT
                                                        APP_ID,
                                                        CIAPPSR_WEEKDAY,
                                                        CIAPPSR_HOUR,
                                                        CIAPP_SEQNBR,
                                                        CIAPPSR_SEQNBR
                                                    FROM
                                                        CARDIMAGESXAPPSXSCHEDULERESTR
                                                    WHERE
                                                        USR_ID = >>USR_ID AND
                                                        ISS_ID = >>ISS_ID AND
                                                        CI_ID = >>CI_ID"
        ,
            QUERY_SELECT_CRDAPPSRI = @"SELECT
                                                            APP_ID,
                                                            CIAPP_SEQNBR,
                                                            CRDAPPSRI_SEQNBR,
                                                            CRDAPPSRI_WEEKDAY,
                                                            CRDAPPSRI_USELIMIT,
                                                            CRDAPPSRI_LGID1,
                                                            CRDAPPSRI_LGID2
                                                        FROM
                                                            CARDSXAPPSXSCHEDRESTRINFO
                                                        WHERE
                                                            ISS_ID = >>ISS_ID AND
                                                            CD_ID = >>CD_ID AND
                                                            CRD_SNR = >>CRD_SNR"
        ,
            QUERY_SELECT_CIAPPSRI = @"SELECT
                                                            APP_ID,
                                                            CIAPP_SEQNBR,
                                                            CIAPPSRI_SEQNBR,
                                                            CIAPPSRI_WEEKDAY,
                                                            CIAPPSRI_USELIMIT,
                                                            CIAPPSRI_LGID1,
                                                            CIAPPSRI_LGID2
                                                        FROM
                                                            CARDIMAGESXAPPSXSCHEDRESTRINFO
                                                        WHERE
                                                            USR_ID = >>USR_ID AND
                                                            ISS_ID = >>ISS_ID AND
                                                            CI_ID = >>CI_ID";
        #endregion

        #region Variaveis

        /// <summary>
        /// Supplies the issuer, design, serial number, user and image IDs that every query and
        /// insert in Add and Update binds. Its nested Issuer, Design and Image objects are
        /// dereferenced without checks, so they must be set before either method runs.
        /// </summary>
        private Card _Card;

        /// <summary>
        /// Query texts bound by name: each "&gt;&gt;NAME" placeholder matches a name given to
        /// Fields.Add. The NEXT pairs return the next free sequence number for one application link
        /// as MAX+1 with a fallback of 0, so an empty set yields 1 and a stored maximum of 4 yields
        /// 5. The Oracle text uses NVL and the other uses ISNULL, chosen by DataBaseType at run
        /// time. The SELECT 1 queries only test whether a matching row exists, and the STATUS
        /// variant counts only image schedule rows with status 'A'.
        /// </summary>
        private readonly string
               QUERY_NEXT_CIAPPSR_SEQNBR_ORACLE = @"SELECT NVL(MAX(CIAPPSR_SEQNBR) ,0) + 1
                                FROM CARDIMAGESXAPPSXSCHEDULERESTR
                                WHERE USR_ID = >>USR_ID
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID
                                AND APP_ID = >>APP_ID
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR",
            QUERY_NEXT_CIAPPSR_SEQNBR_SQL = @"SELECT ISNULL(MAX(CIAPPSR_SEQNBR) ,0) + 1
                                FROM CARDIMAGESXAPPSXSCHEDULERESTR
                                WHERE USR_ID = >>USR_ID
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID
                                AND APP_ID = >>APP_ID
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR",
            QUERY_SELECT_CARD_APPLICATIONS = @"SELECT APP_ISS_ID, APP_ID, CIAPP_SEQNBR, CRDUSRAPP_STATUS, CRD_STATUS
                                FROM CARDSXUSERSXAPPLICATIONS
                                     JOIN CARDS ON CARDS.ISS_ID = CARDSXUSERSXAPPLICATIONS.ISS_ID
                                          AND CARDS.CD_ID = CARDSXUSERSXAPPLICATIONS.CD_ID
                                          AND CARDS.CRD_SNR = CARDSXUSERSXAPPLICATIONS.CRD_SNR
                                WHERE CARDS.ISS_ID = >>ISS_ID
                                AND CARDS.CD_ID = >>CD_ID
                                AND CARDS.CRD_SNR = >>CRD_SNR
                                AND USR_ID = >>USR_ID
                                AND CI_ID = >>CI_ID",
            QUERY_NEXT_CIAPPSRI_SEQNBR_ORACLE = @"SELECT NVL(MAX(CIAPPSRI_SEQNBR) ,0) + 1
                                FROM CARDIMAGESXAPPSXSCHEDRESTRINFO
                                WHERE USR_ID = >>USR_ID 
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID 
                                AND APP_ID = >>APP_ID  
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR",
            QUERY_NEXT_CIAPPSRI_SEQNBR_SQL = @"SELECT ISNULL(MAX(CIAPPSRI_SEQNBR) ,0) + 1
                                FROM CARDIMAGESXAPPSXSCHEDRESTRINFO
                                WHERE USR_ID = >>USR_ID 
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID 
                                AND APP_ID = >>APP_ID  
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR",
            QUERY_SELECT_CARDIMAGESXAPPSXSCHEDRESTRINFO = @"SELECT 1
                                FROM CARDIMAGESXAPPSXSCHEDRESTRINFO
                                WHERE USR_ID = >>USR_ID 
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID 
                                AND APP_ID = >>APP_ID  
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR 
                                AND CIAPPSRI_WEEKDAY = >>CIAPPSRI_WEEKDAY",
            QUERY_SELECT_CARDIMAGESXAPPSXSCHEDULERESTR = @"SELECT 1
                                FROM CARDIMAGESXAPPSXSCHEDULERESTR
                                WHERE USR_ID = >>USR_ID 
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID 
                                AND APP_ID = >>APP_ID  
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR 
                                AND CIAPPSR_WEEKDAY = >>CIAPPSR_WEEKDAY
                                AND CIAPPSR_HOUR = >>CIAPPSR_HOUR",
            QUERY_SELECT_CARDIMAGESXAPPSXSCHEDULERESTRSTATUS = @"SELECT 1
                                FROM CARDIMAGESXAPPSXSCHEDULERESTR
                                WHERE USR_ID = >>USR_ID 
                                AND CI_ID = >>CI_ID
                                AND ISS_ID = >>ISS_ID 
                                AND APP_ID = >>APP_ID  
                                AND CIAPP_SEQNBR = >>CIAPP_SEQNBR 
                                AND CIAPPSR_WEEKDAY = >>CIAPPSR_WEEKDAY
                                AND CIAPPSR_STATUS='A'";

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the card reference as given and reads nothing from the database here, so an
        /// incomplete card only surfaces when Add or Update runs.
        /// </summary>
        public CardSchedulerRestriction(Card pCard)
        {
            _Card = pCard;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Adiciona novo registro , na tabela CARDAPPSCHEDULERESTRICTION
        /// </summary>
        /// <param name="pInsertTable"> Tabela que contém os campos que serão inseridos na tabela</param>
        /// <param name="pScheduleRestrictionVersion"> Versão dos resgistros a serem inseridos nas tabelas</param>
        /// <param name="pREGUSER"> Usuário que efetuou a operação</param>
        public void Add
            (
                DataTable pInsertTable,
                int pScheduleRestrictionVersion,
                string pREGUSER
            )
        {
            // The lookup and all inserts below run in this transaction. A failure on any row rolls
            // back the rows this call has already inserted.
            Transaction EXTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                #region Variaveis
                SelectCommand SELCOMCard_APPs;
                InsertCommand INSCOMCRDAPPSR;
                InsertCommand INSCOMCIAPPSR;
                DataTable CARD_APPsTable;
                DataRow APPsRow;
                string key;
                // Holds the next schedule sequence number per card-and-application key for this
                // call only. Each key starts at 1, so numbering here does not look at rows already
                // stored in the database.
                Dictionary<string, int> _CRDAPPSR_SEQNBR = new Dictionary<string, int>();
                // Records, per APP_ID, which weekdays have already been handled during this call.
                // Only key presence is tested; the inner value is always set to 1.
                Dictionary<int, Dictionary<int, int>> _CRDAPPSRI_SEQNBR = new Dictionary<int, Dictionary<int, int>>();
                #endregion

                #region seleciona os iD's das aplicações que estão linkadas ao cartão
                // Loads the card's linked applications, with APP_ISS_ID, CIAPP_SEQNBR and both
                // status columns, a single time. Every input row then finds its application in
                // this table by APP_ID instead of querying again.
                SELCOMCard_APPs = new SelectCommand(QUERY_SELECT_CARD_APPLICATIONS);
                SELCOMCard_APPs.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                SELCOMCard_APPs.Fields.Add("CD_ID", _Card.Design.CD_ID);
                SELCOMCard_APPs.Fields.Add("CRD_SNR", _Card.CRD_SNR);
                SELCOMCard_APPs.Fields.Add("USR_ID", _Card.USR_ID);
                SELCOMCard_APPs.Fields.Add("CI_ID", _Card.Image.CI_ID);
                // The lookup runs inside the same transaction as the inserts that follow, so it
                // sees the same database state.
                CARD_APPsTable = SELCOMCard_APPs.ReturnData(EXTransaction);
                #endregion

                // An empty input table leads to nothing but the lookup and the commit.
                foreach (DataRow Row in pInsertTable.Rows)
                {
                    // Only rows marked "I" are written; Add skips rows with any other STATUS_ROW
                    // value without error.
                    if (Row["STATUS_ROW"].ToString() == "I")
                    {

                        #region seleciona a aplicação da linha
                        // Takes the first linked application with the row's APP_ID. If the card
                        // has no such link, Select returns an empty array and indexing it throws
                        // IndexOutOfRangeException, which rolls back the whole call.
                        APPsRow = CARD_APPsTable.Select("APP_ID = " + Row["APP_ID"])[0];
                        #endregion

                        #region insert na tabela CARDSXAPPSXSCHEDULERESTR
                        // The key joins all card IDs with the application's issuer, ID and link
                        // sequence, so every schedule row of the same application link draws from
                        // one counter. For example, three "I" rows for one application get
                        // sequence numbers 1, 2 and 3.
                        key = string.Concat(_Card.Issuer.ISS_ID, _Card.Design.CD_ID, _Card.CRD_SNR, _Card.USR_ID, _Card.Image.CI_ID, APPsRow["APP_ISS_ID"].ToString(), APPsRow["APP_ID"].ToString(), APPsRow["CIAPP_SEQNBR"].ToString());
                        if (!_CRDAPPSR_SEQNBR.ContainsKey(key))
                            _CRDAPPSR_SEQNBR.Add(key, 1);

                        // Card-level copy of the restriction. The weekday and hour come from the
                        // input row's CIAPPSR_ columns and are stored under CRDAPPSR_ names.
                        INSCOMCRDAPPSR = new InsertCommand("CARDSXAPPSXSCHEDULERESTR");
                        INSCOMCRDAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                        INSCOMCRDAPPSR.Fields.Add("CD_ID", _Card.Design.CD_ID);
                        INSCOMCRDAPPSR.Fields.Add("CRD_SNR", _Card.CRD_SNR);
                        INSCOMCRDAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                        INSCOMCRDAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                        INSCOMCRDAPPSR.Fields.Add("APP_ISS_ID", APPsRow["APP_ISS_ID"].ToString());
                        INSCOMCRDAPPSR.Fields.Add("APP_ID", APPsRow["APP_ID"].ToString());
                        INSCOMCRDAPPSR.Fields.Add("CIAPP_SEQNBR", APPsRow["CIAPP_SEQNBR"].ToString());
                        INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_SEQNBR", _CRDAPPSR_SEQNBR[key]);
                        INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                        INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                        // New card-level rows start with status "T", while the matching image row
                        // below starts with "A".
                        INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_STATUS", "T");
                        INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGDATE", DateTime.Now);
                        INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGUSER", pREGUSER);
                        INSCOMCRDAPPSR.Execute(EXTransaction);
                        #endregion

                        #region insert na tabela CARDIMAGESXAPPSXSCHEDULERESTR
                        // Image-level copy of the same restriction, keyed by user, image and
                        // issuer instead of design and serial number.
                        INSCOMCIAPPSR = new InsertCommand("CARDIMAGESXAPPSXSCHEDULERESTR");
                        INSCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                        INSCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                        INSCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                        INSCOMCIAPPSR.Fields.Add("APP_ID", APPsRow["APP_ID"].ToString());
                        INSCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", APPsRow["CIAPP_SEQNBR"].ToString());
                        // Reuses the card row's sequence value, so both rows of one restriction
                        // carry the same number. Update's removal branch depends on this when it
                        // matches the card row by the image row's sequence number.
                        INSCOMCIAPPSR.Fields.Add("CIAPPSR_SEQNBR", _CRDAPPSR_SEQNBR[key]);
                        INSCOMCIAPPSR.Fields.Add("CIAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                        INSCOMCIAPPSR.Fields.Add("CIAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                        INSCOMCIAPPSR.Fields.Add("CIAPPSR_STATUS", "A");
                        INSCOMCIAPPSR.Fields.Add("CIAPPSR_REGDATE", DateTime.Now);
                        INSCOMCIAPPSR.Fields.Add("CIAPPSR_REGUSER", pREGUSER);
                        INSCOMCIAPPSR.Execute(EXTransaction);
                        #endregion

                        #region soma 1 a chave das tabelas

                        // Both values are converted to int for the dictionary keys. A non-numeric
                        // APP_ID or weekday throws FormatException and rolls back the call.
                        int APP_ID = Convert.ToInt32(APPsRow["APP_ID"]);
                        int CIAPPSR_WEEKDAY = Convert.ToInt32(Row["CIAPPSR_WEEKDAY"]);
                        // True only the first time an application and weekday pair appears in this
                        // call, so at most one info row pair is written for each pair. Example:
                        // rows (app 5, weekday 2, hour 8), (app 5, weekday 2, hour 9) and (app 5,
                        // weekday 3, hour 8) get schedule numbers 1, 2 and 3. Info rows are then
                        // written for weekday 2 with number 1 and for weekday 3 with number 3.
                        if ((!_CRDAPPSRI_SEQNBR.ContainsKey(APP_ID)) || (!_CRDAPPSRI_SEQNBR[APP_ID].ContainsKey(CIAPPSR_WEEKDAY)))
                        {
                            if (!_CRDAPPSRI_SEQNBR.ContainsKey(APP_ID))
                                _CRDAPPSRI_SEQNBR.Add(APP_ID, new Dictionary<int, int>());

                            // Marks the pair as handled before the version check. With a version
                            // below 2 the pair is still recorded, even though no info row is
                            // written.
                            _CRDAPPSRI_SEQNBR[APP_ID].Add(CIAPPSR_WEEKDAY, 1);
                        #endregion

                            #region insert na tabela CARDSXAPPSXSCHEDRESTRINFO
                            // Info rows are written only from restriction version 2 on. Below
                            // that, only the two schedule inserts above happen for the row.
                            if (pScheduleRestrictionVersion >= 2)
                            {
                                INSCOMCRDAPPSR = new InsertCommand("CARDSXAPPSXSCHEDRESTRINFO");

                                INSCOMCRDAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                INSCOMCRDAPPSR.Fields.Add("CD_ID", _Card.Design.CD_ID);
                                INSCOMCRDAPPSR.Fields.Add("CRD_SNR", _Card.CRD_SNR);
                                INSCOMCRDAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                INSCOMCRDAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                INSCOMCRDAPPSR.Fields.Add("APP_ISS_ID", APPsRow["APP_ISS_ID"].ToString());
                                INSCOMCRDAPPSR.Fields.Add("APP_ID", APPsRow["APP_ID"].ToString());
                                INSCOMCRDAPPSR.Fields.Add("CIAPP_SEQNBR", APPsRow["CIAPP_SEQNBR"].ToString());
                                // The info sequence number is taken from the schedule counter of
                                // the current key, not from a counter of its own, as the example
                                // above traces.
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_SEQNBR", _CRDAPPSR_SEQNBR[key]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                // The use limit and both LGID values are copied from the input row
                                // as given; Add passes no column type for them.
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID1", Row["CIAPPSRI_LGID1"]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID2", Row["CIAPPSRI_LGID2"]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_STATUS", "T");
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGDATE", DateTime.Now);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGUSER", pREGUSER);
                                INSCOMCRDAPPSR.Execute(EXTransaction);
                            }
                            #endregion

                            #region insert na tabela CARDIMAGESXAPPSXSCHEDRESTRINFO
                            // Same version check as above; the image info row mirrors the card
                            // info row but with status "A".
                            if (pScheduleRestrictionVersion >= 2)
                            {
                                INSCOMCIAPPSR = new InsertCommand("CARDIMAGESXAPPSXSCHEDRESTRINFO");
                                INSCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                INSCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                INSCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                INSCOMCIAPPSR.Fields.Add("APP_ID", APPsRow["APP_ID"].ToString());
                                INSCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", APPsRow["CIAPP_SEQNBR"].ToString());
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_SEQNBR", _CRDAPPSR_SEQNBR[key]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID1", Row["CIAPPSRI_LGID1"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID2", Row["CIAPPSRI_LGID2"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_STATUS", "A");
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_REGDATE", DateTime.Now);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSRI_REGUSER", pREGUSER);
                                INSCOMCIAPPSR.Execute(EXTransaction);
                            }
                            #endregion

                        }

                        // Advances the counter only after both schedule rows and any info rows for
                        // this input row are written. The next row of the same key then gets the
                        // following number.
                        _CRDAPPSR_SEQNBR[key]++;
                    }
                }
                // The commit happens once, after every row has succeeded; nothing is committed per
                // row.
                EXTransaction.Commit();
            }
            catch (Exception Ex)
            {
                // Rollback is attempted only while the connection is neither broken nor closed.
                // This keeps a rollback attempt on a dead connection from replacing the original
                // exception.
                if ((EXTransaction.InternalTransaction.Connection.State != ConnectionState.Broken)
                    && (EXTransaction.InternalTransaction.Connection.State != ConnectionState.Closed))
                {
                    EXTransaction.Rollback();
                }
                // The caught exception is passed on to the caller after any rollback.
                throw Ex;
            }
        }

        /// <summary>
        /// Atualiza , na tabela CARDAPPSCHEDULERESTRICTION
        /// </summary>
        /// <param name="pInsertTable"> Tabela que contém os campos que serão inseridos na tabela</param>
        /// <param name="pScheduleRestrictionVersion"> Versão dos resgistros a serem inseridos nas tabelas</param>
        /// <param name="pREGUSER"> Usuário que efetuou a operação</param>
        public void Update
            (
                DataTable pInsertTable,
                int pScheduleRestrictionVersion,
                string pREGUSER
            )
        {
            // As in Add, the whole update runs in a single transaction owned by this call.
            Transaction EXTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                #region Variáveis
                SelectCommand SELCOMCard_APPs, SELCOMMAX_APPSRI, SELCOMCRDAPPSR, SELCOMCIAPPSR;
                DataTable CARD_APPsTable, CARDIMAGESXAPPSXSCHEDULERESTRS;
                DataRow APPsRow;
                string CRD_STATUS;
                UpdateCommand UPDCOMCRDAPPSR, UPDCOMCIAPPSR;
                InsertCommand INSCOMCRDAPPSR, INSCOMCIAPPSR;
                // Unlike in Add, this counter is seeded from the database on the first "I" row of
                // each key. New restrictions therefore continue after the numbers already stored.
                Dictionary<string, int> _CRDAPPSR_SEQNBR = new Dictionary<string, int>();
                string key;
                #endregion


                #region seleciona os iD's das aplicações que estão linkadas ao cartão
                // Same linked-application lookup as in Add. Its CRD_STATUS column later decides
                // which status and update-status values the card-level info rows receive.
                SELCOMCard_APPs = new SelectCommand(QUERY_SELECT_CARD_APPLICATIONS);
                SELCOMCard_APPs.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                SELCOMCard_APPs.Fields.Add("CD_ID", _Card.Design.CD_ID);
                SELCOMCard_APPs.Fields.Add("CRD_SNR", _Card.CRD_SNR);
                SELCOMCard_APPs.Fields.Add("USR_ID", _Card.USR_ID);
                SELCOMCard_APPs.Fields.Add("CI_ID", _Card.Image.CI_ID);
                CARD_APPsTable = SELCOMCard_APPs.ReturnData(EXTransaction);
                #endregion

                // Rows are handled according to STATUS_ROW. "I" inserts or reactivates a
                // restriction, and "N" only rewrites the weekday info values. Any other value
                // deactivates the restriction identified by the row's stored sequence numbers.
                foreach (DataRow Row in pInsertTable.Rows)
                {
                    if (Row["STATUS_ROW"].ToString() != "N") // diferente de N => foi alterada
                    {
                        if (Row["STATUS_ROW"].ToString() == "I")
                        {
                            // CRD_STATUS comes from the card's link for the row's APP_ID. If no
                            // such link exists, the empty Select result makes the indexing throw
                            // and the call rolls back.
                            CRD_STATUS = Convert.ToString(CARD_APPsTable.Select("APP_ID = " + Row["APP_ID"])[0]["CRD_STATUS"]);
                            DataRow AppRow = CARD_APPsTable.Select("APP_ID = " + Row["APP_ID"])[0];
                            // Same key layout as in Add, so all "I" rows for one application link
                            // share one counter within this call.
                            key = string.Concat(_Card.Issuer.ISS_ID, _Card.Design.CD_ID, _Card.CRD_SNR, _Card.USR_ID, _Card.Image.CI_ID, AppRow["APP_ISS_ID"], AppRow["APP_ID"], AppRow["CIAPP_SEQNBR"]);

                            if (!_CRDAPPSR_SEQNBR.ContainsKey(key))
                            {
                                #region SELCOMMAX_APPSRI
                                // The first "I" row of a key reads MAX+1 of the stored image
                                // schedule sequence for this application link within the current
                                // transaction. Example: stored numbers 1 to 4 give 5, and two "I"
                                // rows of the same key in this call get 5 and 6.
                                SELCOMMAX_APPSRI = EXTransaction.DataBase.DataBaseType == DataBaseType.Oracle ? new SelectCommand(QUERY_NEXT_CIAPPSR_SEQNBR_ORACLE) : new SelectCommand(QUERY_NEXT_CIAPPSR_SEQNBR_SQL);
                                SELCOMMAX_APPSRI.Fields.Add("USR_ID", _Card.USR_ID);
                                SELCOMMAX_APPSRI.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                SELCOMMAX_APPSRI.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                SELCOMMAX_APPSRI.Fields.Add("APP_ID", AppRow["APP_ID"]);
                                SELCOMMAX_APPSRI.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                _CRDAPPSR_SEQNBR.Add(key, Convert.ToInt32(SELCOMMAX_APPSRI.ReturnScalar(EXTransaction)));
                                #endregion
                            }

                            #region insert na CARDIMAGESXAPPSXSCHEDULERESTR
                            // Looks for an image schedule row with the same weekday and hour in
                            // any status. Re-adding a deactivated hour therefore reactivates that
                            // row instead of inserting a second one.
                            SELCOMCIAPPSR = new SelectCommand(QUERY_SELECT_CARDIMAGESXAPPSXSCHEDULERESTR);
                            SELCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                            SELCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                            SELCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                            SELCOMCIAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                            SELCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                            SELCOMCIAPPSR.Fields.Add("CIAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                            SELCOMCIAPPSR.Fields.Add("CIAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                            CARDIMAGESXAPPSXSCHEDULERESTRS = SELCOMCIAPPSR.ReturnData(EXTransaction);
                            // When no such row exists, both the card-level and the image-level
                            // schedule rows are inserted with the current counter value.
                            if (CARDIMAGESXAPPSXSCHEDULERESTRS.Rows.Count == 0)
                            {
                                // The card row gets status "T" and an explicitly null update
                                // status. It also carries the design and serial number that the
                                // image row lacks.
                                INSCOMCRDAPPSR = new InsertCommand("CARDSXAPPSXSCHEDULERESTR");
                                INSCOMCRDAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                INSCOMCRDAPPSR.Fields.Add("CD_ID", _Card.Design.CD_ID);
                                INSCOMCRDAPPSR.Fields.Add("CRD_SNR", _Card.CRD_SNR);
                                INSCOMCRDAPPSR.Fields.Add("APP_ISS_ID", AppRow["APP_ISS_ID"]);
                                INSCOMCRDAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                INSCOMCRDAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                INSCOMCRDAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                                INSCOMCRDAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_SEQNBR", _CRDAPPSR_SEQNBR[key]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_STATUS", "T");
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_UPDATESTATUS", (object)null);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGDATE", DateTime.Now);
                                INSCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGUSER", pREGUSER);
                                INSCOMCRDAPPSR.Execute(EXTransaction);

                                INSCOMCIAPPSR = new InsertCommand("CARDIMAGESXAPPSXSCHEDULERESTR");
                                INSCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                INSCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                INSCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                INSCOMCIAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSR_SEQNBR", _CRDAPPSR_SEQNBR[key]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSR_STATUS", "A");
                                INSCOMCIAPPSR.Fields.Add("CIAPPSR_REGDATE", DateTime.Now);
                                INSCOMCIAPPSR.Fields.Add("CIAPPSR_REGUSER", pREGUSER);
                                INSCOMCIAPPSR.Execute(EXTransaction);
                            }
                            else
                            {
                                // For an existing hour, the card row is set back to "T" with its
                                // update status cleared, and the image row returns to status 'A'.
                                // The existing rows keep their sequence numbers.
                                UPDCOMCRDAPPSR = new UpdateCommand("CARDSXAPPSXSCHEDULERESTR");
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_UPDATESTATUS", (object)null, ItemType.String);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_STATUS", "T", ItemType.String);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGDATE", DateTime.Now, ItemType.Date);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGUSER", pREGUSER, ItemType.String);
                                UPDCOMCRDAPPSR.Condition = @"WHERE USR_ID = <<USR_ID AND 
															     CI_ID = <<CI_ID AND 
															     ISS_ID  = <<ISS_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CRDAPPSR_WEEKDAY = <<CRDAPPSR_WEEKDAY AND
                                                 CRDAPPSR_HOUR = <<CRDAPPSR_HOUR";
                                UPDCOMCRDAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                                UPDCOMCRDAPPSR.Conditions.Add("CI_ID", _Card.Image.CI_ID);
                                UPDCOMCRDAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                UPDCOMCRDAPPSR.Conditions.Add("APP_ID", AppRow["APP_ID"]);
                                UPDCOMCRDAPPSR.Conditions.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                UPDCOMCRDAPPSR.Conditions.Add("CRDAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                UPDCOMCRDAPPSR.Conditions.Add("CRDAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                                UPDCOMCRDAPPSR.Execute(EXTransaction);

                                UPDCOMCIAPPSR = new UpdateCommand("CARDIMAGESXAPPSXSCHEDULERESTR");
                                UPDCOMCIAPPSR.Fields.Add("CIAPPSR_STATUS", 'A', ItemType.String);
                                UPDCOMCIAPPSR.Fields.Add("CIAPPSR_REGDATE", DateTime.Now);
                                UPDCOMCIAPPSR.Fields.Add("CIAPPSR_REGUSER", pREGUSER);
                                UPDCOMCIAPPSR.Condition = @"WHERE USR_ID = <<USR_ID AND 
															     CI_ID = <<CI_ID AND 
															     ISS_ID  = <<ISS_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CIAPPSR_WEEKDAY = <<CIAPPSR_WEEKDAY AND
                                                 CIAPPSR_HOUR = <<CIAPPSR_HOUR";
                                UPDCOMCIAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                                UPDCOMCIAPPSR.Conditions.Add("CI_ID", _Card.Image.CI_ID);
                                UPDCOMCIAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                UPDCOMCIAPPSR.Conditions.Add("APP_ID", AppRow["APP_ID"]);
                                UPDCOMCIAPPSR.Conditions.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                UPDCOMCIAPPSR.Conditions.Add("CIAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                UPDCOMCIAPPSR.Conditions.Add("CIAPPSR_HOUR", Row["CIAPPSR_HOUR"]);
                                UPDCOMCIAPPSR.Execute(EXTransaction);
                            }
                            #endregion

                            #region insert na CARDIMAGESXAPPSXSCHEDRESTRINFO
                            // Next, checks whether an info row already exists for this application
                            // link and weekday, in any status.
                            SELCOMCIAPPSR = new SelectCommand(QUERY_SELECT_CARDIMAGESXAPPSXSCHEDRESTRINFO);
                            SELCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                            SELCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                            SELCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                            SELCOMCIAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                            SELCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                            SELCOMCIAPPSR.Fields.Add("CIAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                            DataTable CIAPPSRITable = SELCOMCIAPPSR.ReturnData(EXTransaction);
                            // With no info row yet, the next info sequence number is read from the
                            // database as MAX+1, or 1 when none exist. It is independent of the
                            // schedule counter and is read even when the version is below 2 and
                            // nothing gets inserted.
                            if (CIAPPSRITable.Rows.Count == 0)
                            {
                                SELCOMCIAPPSR = EXTransaction.DataBase.DataBaseType == DataBaseType.Oracle ? new SelectCommand(QUERY_NEXT_CIAPPSRI_SEQNBR_ORACLE) : new SelectCommand(QUERY_NEXT_CIAPPSRI_SEQNBR_SQL);
                                SELCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                SELCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                SELCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                SELCOMCIAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                                SELCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                int CIAPPSRI_SEQNBR = Convert.ToInt32(SELCOMCIAPPSR.ReturnScalar(EXTransaction));

                                // Both info rows are inserted only from version 2 on. They share
                                // the info sequence number just read, so the card and image info
                                // rows of one weekday carry the same number.
                                if (pScheduleRestrictionVersion >= 2)
                                {
                                    INSCOMCRDAPPSR = new InsertCommand("CARDSXAPPSXSCHEDRESTRINFO");
                                    INSCOMCRDAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                    INSCOMCRDAPPSR.Fields.Add("CD_ID", _Card.Design.CD_ID);
                                    INSCOMCRDAPPSR.Fields.Add("CRD_SNR", _Card.CRD_SNR);
                                    INSCOMCRDAPPSR.Fields.Add("APP_ISS_ID", AppRow["APP_ISS_ID"]);
                                    INSCOMCRDAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                    INSCOMCRDAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                    INSCOMCRDAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                                    INSCOMCRDAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_SEQNBR", CIAPPSRI_SEQNBR);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"]);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID1", Row["CIAPPSRI_LGID1"]);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID2", Row["CIAPPSRI_LGID2"]);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_STATUS", "T");
                                    // A new card info row gets update status "U" only when the
                                    // card status is "A". For "T" or any other value the column
                                    // stays null.
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_UPDATESTATUS", CRD_STATUS == "A" ? "U" : (string)null);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGDATE", DateTime.Now);
                                    INSCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGUSER", pREGUSER);
                                    INSCOMCRDAPPSR.Execute(EXTransaction);

                                    INSCOMCIAPPSR = new InsertCommand("CARDIMAGESXAPPSXSCHEDRESTRINFO");
                                    INSCOMCIAPPSR.Fields.Add("USR_ID", _Card.USR_ID);
                                    INSCOMCIAPPSR.Fields.Add("CI_ID", _Card.Image.CI_ID);
                                    INSCOMCIAPPSR.Fields.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                    INSCOMCIAPPSR.Fields.Add("APP_ID", AppRow["APP_ID"]);
                                    INSCOMCIAPPSR.Fields.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_SEQNBR", CIAPPSRI_SEQNBR);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"]);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID1", Row["CIAPPSRI_LGID1"]);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID2", Row["CIAPPSRI_LGID2"]);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_STATUS", "A");
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_REGDATE", DateTime.Now);
                                    INSCOMCIAPPSR.Fields.Add("CIAPPSRI_REGUSER", pREGUSER);
                                    INSCOMCIAPPSR.Execute(EXTransaction);
                                }
                            }
                            else
                            {
                                // For an existing info row, both sides take the row's use limit
                                // and LGID values as decimals. The card side becomes "T" and the
                                // image side 'A'.
                                if (pScheduleRestrictionVersion >= 2)
                                {
                                    UPDCOMCRDAPPSR = new UpdateCommand("CARDSXAPPSXSCHEDRESTRINFO");
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"], ItemType.Decimal);
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID1", Row["CIAPPSRI_LGID1"], ItemType.Decimal);
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID2", Row["CIAPPSRI_LGID2"], ItemType.Decimal);
                                    // Unlike the insert above, card status "T" gives null here,
                                    // and every other status, "A" included, gives "U".
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_UPDATESTATUS", CRD_STATUS == "T" ? (string)null : "U", ItemType.String);
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_STATUS", "T", ItemType.String);
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGDATE", DateTime.Now);
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGUSER", pREGUSER);
                                    UPDCOMCRDAPPSR.Condition = @"WHERE USR_ID = <<USR_ID AND 
															     CI_ID = <<CI_ID AND 
															     ISS_ID  = <<ISS_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CRDAPPSRI_WEEKDAY = <<CRDAPPSRI_WEEKDAY";
                                    UPDCOMCRDAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                                    UPDCOMCRDAPPSR.Conditions.Add("CI_ID", _Card.Image.CI_ID);
                                    UPDCOMCRDAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                    UPDCOMCRDAPPSR.Conditions.Add("APP_ID", AppRow["APP_ID"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("CRDAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                    UPDCOMCRDAPPSR.Execute(EXTransaction);

                                    UPDCOMCIAPPSR = new UpdateCommand("CARDIMAGESXAPPSXSCHEDRESTRINFO");
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"], ItemType.Decimal);
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID1", Row["CIAPPSRI_LGID1"], ItemType.Decimal);
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID2", Row["CIAPPSRI_LGID2"], ItemType.Decimal);
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_STATUS", 'A', ItemType.String);
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_REGDATE", DateTime.Now);
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_REGUSER", pREGUSER);
                                    UPDCOMCIAPPSR.Condition = @"WHERE USR_ID = <<USR_ID AND 
															     CI_ID = <<CI_ID AND 
															     ISS_ID  = <<ISS_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CIAPPSRI_WEEKDAY = <<CIAPPSRI_WEEKDAY";
                                    UPDCOMCIAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                                    UPDCOMCIAPPSR.Conditions.Add("CI_ID", _Card.Image.CI_ID);
                                    UPDCOMCIAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                    UPDCOMCIAPPSR.Conditions.Add("APP_ID", AppRow["APP_ID"]);
                                    UPDCOMCIAPPSR.Conditions.Add("CIAPP_SEQNBR", AppRow["CIAPP_SEQNBR"]);
                                    UPDCOMCIAPPSR.Conditions.Add("CIAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                    UPDCOMCIAPPSR.Execute(EXTransaction);
                                }
                            }

                            // The counter advances after every "I" row, whether its schedule rows
                            // were inserted or reactivated, so a reactivated hour also uses up a
                            // number.
                            _CRDAPPSR_SEQNBR[key]++;
                            #endregion

                        }
                        else
                        {
                            // This is the deactivation branch. The conditions below take ISS_ID,
                            // USR_ID, CI_ID, CIAPP_SEQNBR and CIAPPSR_SEQNBR from the input row
                            // rather than from _Card, so the row must carry the stored
                            // restriction's values.
                            APPsRow = CARD_APPsTable.Select("APP_ID = " + Row["APP_ID"])[0];
                            CRD_STATUS = Convert.ToString(APPsRow["CRD_STATUS"]);
                            #region UPDCOMCIAPPSR
                            // The image schedule row becomes "I". It is matched by its sequence
                            // number, so only that one stored restriction changes.
                            UPDCOMCIAPPSR = new UpdateCommand("CARDIMAGESXAPPSXSCHEDULERESTR");
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSR_STATUS", "I");
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSR_REGDATE", DateTime.Now);
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSR_REGUSER", pREGUSER);
                            UPDCOMCIAPPSR.Condition = @"WHERE ISS_ID = <<ISS_ID AND 
															USR_ID = <<USR_ID AND 
															CI_ID  = <<CI_ID  AND 
															APP_ID = <<APP_ID AND 
															CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															CIAPPSR_SEQNBR = <<CIAPPSR_SEQNBR";
                            UPDCOMCIAPPSR.Conditions.Add("ISS_ID", Row["ISS_ID"]);
                            UPDCOMCIAPPSR.Conditions.Add("USR_ID", Row["USR_ID"]);
                            UPDCOMCIAPPSR.Conditions.Add("CI_ID", Row["CI_ID"]);
                            UPDCOMCIAPPSR.Conditions.Add("APP_ID", Row["APP_ID"]);
                            UPDCOMCIAPPSR.Conditions.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                            UPDCOMCIAPPSR.Conditions.Add("CIAPPSR_SEQNBR", Row["CIAPPSR_SEQNBR"]);
                            UPDCOMCIAPPSR.Execute(EXTransaction);
                            #endregion

                            #region UPDCOMCRDAPPSR
                            // Only the card row's update status changes, to "C"; its status stays
                            // as it was. The row is matched only while its status is "A" or "T".
                            UPDCOMCRDAPPSR = new UpdateCommand("CARDSXAPPSXSCHEDULERESTR");
                            UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_UPDATESTATUS", "C");
                            UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGDATE", DateTime.Now);
                            UPDCOMCRDAPPSR.Fields.Add("CRDAPPSR_REGUSER", pREGUSER, ItemType.String);
                            UPDCOMCRDAPPSR.Condition = @"WHERE ISS_ID = <<ISS_ID AND 
															USR_ID = <<USR_ID AND 
															CI_ID  = <<CI_ID  AND 
															APP_ID = <<APP_ID AND 
															CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															CRDAPPSR_SEQNBR = <<CRDAPPSR_SEQNBR AND
                                                    CRDAPPSR_STATUS IN ('A', 'T')";
                            UPDCOMCRDAPPSR.Conditions.Add("ISS_ID", Row["ISS_ID"]);
                            UPDCOMCRDAPPSR.Conditions.Add("USR_ID", Row["USR_ID"]);
                            UPDCOMCRDAPPSR.Conditions.Add("CI_ID", Row["CI_ID"]);
                            UPDCOMCRDAPPSR.Conditions.Add("APP_ID", Row["APP_ID"]);
                            UPDCOMCRDAPPSR.Conditions.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                            // The card row is matched where CRDAPPSR_SEQNBR equals the row's
                            // CIAPPSR_SEQNBR. This works because inserts give both rows of one
                            // restriction the same number.
                            UPDCOMCRDAPPSR.Conditions.Add("CRDAPPSR_SEQNBR", Row["CIAPPSR_SEQNBR"]);
                            UPDCOMCRDAPPSR.Execute(EXTransaction);
                            #endregion

                            // Info rows are touched only when no active hour is left on that
                            // weekday. The check must come after the image row above is set to
                            // "I"; otherwise the hour being removed would still count as active.
                            if (pScheduleRestrictionVersion >= 2)
                            {
                                #region delete on select CARDIMAGESXAPPSXSCHEDULERESTR
                                // Counts image schedule rows still in status 'A' for the same
                                // application link and weekday, at any hour.
                                SELCOMCRDAPPSR = new SelectCommand(QUERY_SELECT_CARDIMAGESXAPPSXSCHEDULERESTRSTATUS);
                                SELCOMCRDAPPSR.Fields.Add("USR_ID", Row["USR_ID"]);
                                SELCOMCRDAPPSR.Fields.Add("CI_ID", Row["CI_ID"]);
                                SELCOMCRDAPPSR.Fields.Add("ISS_ID", Row["ISS_ID"]);
                                SELCOMCRDAPPSR.Fields.Add("APP_ID", Row["APP_ID"]);
                                SELCOMCRDAPPSR.Fields.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                                SELCOMCRDAPPSR.Fields.Add("CIAPPSR_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                DataTable CRDAPPSR = SELCOMCRDAPPSR.ReturnData(EXTransaction);
                                // The row must also carry an info sequence number. Comparing with
                                // DBNull.Value by reference works because DBNull.Value is the only
                                // DBNull instance.
                                if (CRDAPPSR.Rows.Count == 0 && Row["CIAPPSRI_SEQNBR"] != DBNull.Value)
                                {
                                    // The image info row becomes "I", matched by the row's info
                                    // sequence number.
                                    UPDCOMCIAPPSR = new UpdateCommand("CARDIMAGESXAPPSXSCHEDRESTRINFO");
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_STATUS", "I");
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_REGDATE", DateTime.Now);
                                    UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_REGUSER", pREGUSER);
                                    UPDCOMCIAPPSR.Condition = @"WHERE ISS_ID = <<ISS_ID AND 
															     USR_ID = <<USR_ID AND 
															     CI_ID  = <<CI_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CIAPPSRI_SEQNBR = <<CIAPPSRI_SEQNBR";
                                    UPDCOMCIAPPSR.Conditions.Add("ISS_ID", Row["ISS_ID"]);
                                    UPDCOMCIAPPSR.Conditions.Add("USR_ID", Row["USR_ID"]);
                                    UPDCOMCIAPPSR.Conditions.Add("CI_ID", Row["CI_ID"]);
                                    UPDCOMCIAPPSR.Conditions.Add("APP_ID", Row["APP_ID"]);
                                    UPDCOMCIAPPSR.Conditions.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                                    UPDCOMCIAPPSR.Conditions.Add("CIAPPSRI_SEQNBR", Row["CIAPPSRI_SEQNBR"]);
                                    UPDCOMCIAPPSR.Execute(EXTransaction);

                                    // The card info row is matched by the same info sequence
                                    // number, and only while its status is "A" or "T".
                                    UPDCOMCRDAPPSR = new UpdateCommand("CARDSXAPPSXSCHEDRESTRINFO");
                                    // Card status "T" marks the card info row "I" with no update
                                    // status. Any other card status puts "C" in both columns.
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_UPDATESTATUS", CRD_STATUS == "T" ? (string)null : "C");
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_STATUS", CRD_STATUS == "T" ? "I" : "C");
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGDATE", DateTime.Now);
                                    UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGUSER", pREGUSER);
                                    UPDCOMCRDAPPSR.Condition = @"WHERE ISS_ID = <<ISS_ID AND 
															     USR_ID = <<USR_ID AND 
															     CI_ID  = <<CI_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CRDAPPSRI_SEQNBR = <<CRDAPPSRI_SEQNBR AND
                                                         CRDAPPSRI_STATUS IN ('A', 'T')";
                                    UPDCOMCRDAPPSR.Conditions.Add("ISS_ID", Row["ISS_ID"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("USR_ID", Row["USR_ID"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("CI_ID", Row["CI_ID"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("APP_ID", Row["APP_ID"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                                    UPDCOMCRDAPPSR.Conditions.Add("CRDAPPSRI_SEQNBR", Row["CIAPPSRI_SEQNBR"]);
                                    UPDCOMCRDAPPSR.Execute(EXTransaction);
                                }

                                #endregion
                            }
                        }
                    }
                    else
                    {
                        // Unchanged rows ("N") still refresh the weekday info values when the
                        // version is 2 or higher. Below that, only the card flag after the
                        // branches is written for them.
                        APPsRow = CARD_APPsTable.Select("APP_ID = " + Row["APP_ID"])[0];
                        CRD_STATUS = Convert.ToString(APPsRow["CRD_STATUS"]);
                        if (pScheduleRestrictionVersion >= 2)
                        {
                            // The card-level info row is left alone while the card status is "A".
                            // Otherwise its update status becomes null for "T" and "U" for any
                            // other status, and only info rows in status "A" or "T" match.
                            if (CRD_STATUS != "A")
                            {
                                #region UPDCOMCRDAPPSR
                                UPDCOMCRDAPPSR = new UpdateCommand("CARDSXAPPSXSCHEDRESTRINFO");
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"], ItemType.Decimal);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID1", Row["CIAPPSRI_LGID1"], ItemType.Decimal);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_LGID2", Row["CIAPPSRI_LGID2"], ItemType.Decimal);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_UPDATESTATUS", CRD_STATUS == "T" ? (string)null : "U", ItemType.String);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGDATE", DateTime.Now);
                                UPDCOMCRDAPPSR.Fields.Add("CRDAPPSRI_REGUSER", pREGUSER);
                                UPDCOMCRDAPPSR.Condition = @"WHERE USR_ID = <<USR_ID AND 
															     CI_ID = <<CI_ID AND 
															     ISS_ID  = <<ISS_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CRDAPPSRI_WEEKDAY = <<CRDAPPSRI_WEEKDAY AND
                                                     CRDAPPSRI_STATUS IN ('A', 'T')";
                                UPDCOMCRDAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                                UPDCOMCRDAPPSR.Conditions.Add("CI_ID", _Card.Image.CI_ID);
                                UPDCOMCRDAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                                UPDCOMCRDAPPSR.Conditions.Add("APP_ID", Row["APP_ID"]);
                                UPDCOMCRDAPPSR.Conditions.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                                UPDCOMCRDAPPSR.Conditions.Add("CRDAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                                UPDCOMCRDAPPSR.Execute(EXTransaction);
                                #endregion
                            }

                            #region UPDCOMCIAPPSR
                            // The image info row for the weekday is always rewritten with the
                            // row's values and set to 'A', whatever the card status is.
                            UPDCOMCIAPPSR = new UpdateCommand("CARDIMAGESXAPPSXSCHEDRESTRINFO");
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_USELIMIT", Row["CIAPPSRI_USELIMIT"], ItemType.Decimal);
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID1", Row["CIAPPSRI_LGID1"], ItemType.Decimal);
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_LGID2", Row["CIAPPSRI_LGID2"], ItemType.Decimal);
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_STATUS", 'A', ItemType.String);
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_REGDATE", DateTime.Now);
                            UPDCOMCIAPPSR.Fields.Add("CIAPPSRI_REGUSER", pREGUSER);
                            UPDCOMCIAPPSR.Condition = @"WHERE USR_ID = <<USR_ID AND 
															     CI_ID = <<CI_ID AND 
															     ISS_ID  = <<ISS_ID  AND 
															     APP_ID = <<APP_ID AND 
															     CIAPP_SEQNBR = <<CIAPP_SEQNBR AND 
															     CIAPPSRI_WEEKDAY = <<CIAPPSRI_WEEKDAY";
                            UPDCOMCIAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                            UPDCOMCIAPPSR.Conditions.Add("CI_ID", _Card.Image.CI_ID);
                            UPDCOMCIAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                            UPDCOMCIAPPSR.Conditions.Add("APP_ID", Row["APP_ID"]);
                            UPDCOMCIAPPSR.Conditions.Add("CIAPP_SEQNBR", Row["CIAPP_SEQNBR"]);
                            UPDCOMCIAPPSR.Conditions.Add("CIAPPSRI_WEEKDAY", Row["CIAPPSR_WEEKDAY"]);
                            UPDCOMCIAPPSR.Execute(EXTransaction);
                            #endregion
                        }
                    }

                    #region update nos cartões
                    // Runs once per input row, "N" rows included, and flags the card itself with
                    // update status "U" while it is in status "A" or "T". Running it several times
                    // leaves the same result as running it once.
                    UPDCOMCIAPPSR = new UpdateCommand("CARDS");
                    UPDCOMCIAPPSR.Fields.Add("CRD_UPDATESTATUS", "U");
                    UPDCOMCIAPPSR.Condition = @"WHERE ISS_ID  = <<ISS_ID AND 
												  CD_ID   = <<CD_ID AND 
												  CRD_SNR = <<CRD_SNR AND
                                    CRD_STATUS IN ('A', 'T')";
                    UPDCOMCIAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                    UPDCOMCIAPPSR.Conditions.Add("CD_ID", _Card.Design.CD_ID);
                    UPDCOMCIAPPSR.Conditions.Add("CRD_SNR", _Card.CRD_SNR);
                    UPDCOMCIAPPSR.Execute(EXTransaction);
                    #endregion

                }
                #region update na tabela CARDSXUSERSXAPPLICATIONS
                // Runs once after the loop, even for an empty input table. It flags the single
                // application link picked by the subquery's fixed filter, while that link is in
                // status "A" or "T".
                UPDCOMCIAPPSR = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                UPDCOMCIAPPSR.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U");
                UPDCOMCIAPPSR.Condition = @"WHERE ISS_ID  = <<ISS_ID AND 
												         CD_ID   = <<CD_ID AND 
												         CRD_SNR = <<CRD_SNR AND 
												         USR_ID  = <<USR_ID AND
                                         APP_ID  = (SELECT APP_ID FROM APPLICATIONS WHERE AF_ID = 36 AND APP_STATUS = 'A') AND
                                         CRDUSRAPP_STATUS IN ('A', 'T')";
                UPDCOMCIAPPSR.Conditions.Add("ISS_ID", _Card.Issuer.ISS_ID);
                UPDCOMCIAPPSR.Conditions.Add("CD_ID", _Card.Design.CD_ID);
                UPDCOMCIAPPSR.Conditions.Add("CRD_SNR", _Card.CRD_SNR);
                UPDCOMCIAPPSR.Conditions.Add("USR_ID", _Card.USR_ID);
                UPDCOMCIAPPSR.Execute(EXTransaction);
                #endregion

                // The commit covers every row and both flag updates; an exception before it rolls
                // all of them back.
                EXTransaction.Commit();
            }
            catch (Exception Ex)
            {
                // Same rollback guard as in Add: the rollback is skipped when the connection is
                // already broken or closed.
                if ((EXTransaction.InternalTransaction.Connection.State != ConnectionState.Broken)
                    && (EXTransaction.InternalTransaction.Connection.State != ConnectionState.Closed))
                {
                    EXTransaction.Rollback();
                }
                throw Ex;
            }
        }

        /// <summary>
        /// Copia as restrições de horário do cartão de origem para o cartão de destino
        /// </summary>
        /// <param name="pOrigCard"> Cartão de Origem para a cópia</param>
        /// <param name="pDestCard"> Cartão de Destino para a cópia</param>
        public static void Copy(Card pOrigCard, Card pDestCard)
        {
            // Passes no transaction, so the overload below opens one of its own and commits or
            // rolls it back itself.
            Copy(pOrigCard, pDestCard, null);
        }

        /// <summary>
        /// Copia as restrições de horário do cartão de origem para o cartão de destino
        /// </summary>
        /// <param name="pOrigCard"> Cartão de Origem para a cópia</param>
        /// <param name="pDestCard"> Cartão de Destino para a cópia</param>
        /// <param name="pTransaction"> Transação realizada pelo update</param>
        public static void Copy(Card pOrigCard, Card pDestCard, Transaction pTransaction)
        {
            IDataParameter pParameter;
            System.Collections.Generic.List<IDataParameter> pParameterList;
            SqlQuery lclsqlQuery = null;
            bool lblTransaction = true;

            try
            {
                // lblTransaction is true when the caller supplied a transaction. In that case the
                // caller alone decides on commit and rollback, and this method only takes part in
                // it.
                lblTransaction = pTransaction != null;
                if (!lblTransaction)
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                // The copy itself is done by the CRD_COPYSCHEDULERESTRICTION procedure. This
                // method only builds its parameters and checks the result.
                lclsqlQuery = new SqlQuery(pTransaction, "CRD_COPYSCHEDULERESTRICTION");
                pParameterList = new System.Collections.Generic.List<IDataParameter>();

                #region Parameters
                // Each parameter is cast to System.Data.OracleClient.OracleParameter to set its
                // type. The database must therefore create Oracle parameters; any other provider
                // makes the cast throw InvalidCastException.
                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_PROC_VERSION";
                pParameter.Direction = ParameterDirection.Input;
                // A fixed number passed to the procedure unchanged.
                pParameter.Value = 14001;
                pParameterList.Add(pParameter);

                // P_RESULT and P_RESULT_MSG are filled by the procedure and read after the call.
                // Their positions in the list matter for that check.
                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_RESULT";
                pParameter.Direction = ParameterDirection.Output;
                pParameterList.Add(pParameter);

                // The output message buffer holds up to 1000 characters.
                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)pParameter).Size = 1000;
                pParameter.ParameterName = "P_RESULT_MSG";
                pParameter.Direction = ParameterDirection.Output;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                // The origin and destination IDs are sent as InputOutput, but any values the
                // procedure writes back are not read here.
                pParameter.ParameterName = "P_ORIG_ISS_ID";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pOrigCard.Issuer.ISS_ID;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_ORIG_CD_ID";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pOrigCard.Design.CD_ID;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_ORIG_CRD_SNR";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pOrigCard.CRD_SNR;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_DEST_ISS_ID";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pDestCard.Issuer.ISS_ID;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_DEST_CD_ID";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pDestCard.Design.CD_ID;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                pParameter.ParameterName = "P_DEST_CRD_SNR";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pDestCard.CRD_SNR;
                pParameterList.Add(pParameter);

                pParameter = lclsqlQuery.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)pParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                // The registering user is taken from the destination card, not from the origin.
                pParameter.ParameterName = "P_REGUSER";
                pParameter.Direction = ParameterDirection.InputOutput;
                pParameter.Value = pDestCard.REGUSER;
                pParameterList.Add(pParameter);

                // Parameters are added in this order, so index 1 is P_RESULT and index 2 is
                // P_RESULT_MSG. Reordering the list changes which values the check below reads.
                lclsqlQuery.Parameters.AddRange(pParameterList);

                lclsqlQuery.ExecuteNonQueryProc();

                // Any result other than "0" counts as failure and is thrown with the procedure's
                // message. For example, a result of 1 raises an exception whose text is
                // P_RESULT_MSG, and an owned transaction is then rolled back in the catch.
                if (lclsqlQuery.Parameters[1].Value.ToString() != "0")
                    throw new Exception(lclsqlQuery.Parameters[2].Value.ToString());

                // Commits only a transaction opened here; a caller's transaction is left open for
                // the caller to commit.
                if (!lblTransaction)
                    pTransaction.Commit();
                #endregion
            }
            catch
            {
                // Rolls back only a transaction opened here. The bare throw then rethrows with the
                // original stack trace, and a caller's transaction is left for the caller to
                // handle.
                if (!lblTransaction)
                    pTransaction.Rollback();

                throw;
            }
        }

        #endregion

    }
}
