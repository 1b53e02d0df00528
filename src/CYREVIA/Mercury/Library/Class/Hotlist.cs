/*
 * Moves cards into or out of the hotlist by writing status changes across the CARDS, CARDSXUSERS,
 * CARDIMAGES, CREDITTRANSFER and HOTLISTSINGLE tables through the framework's command objects. The
 * static Block overloads all funnel into one of two bodies. One runs inside a transaction the
 * caller owns and never commits it. The other opens its own transaction, commits on success and
 * rolls back on failure. Unblock reverses a hotlist entry in its own transaction. UpdateHotListId
 * stamps a value onto the card image, ReturnHotListCard reads the active entry with its reason,
 * and BlockCardMultiple delegates the whole job to a stored procedure. Every path restores the
 * in-memory card status when a write fails.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Holds a reason with two dates as plain data. Instances carry no database state: every query
    /// and write below goes through static methods, or through BlockCardMultiple, which reads no
    /// instance field. Binary serialization also needs the HotlistReason field type to be
    /// serializable.
    /// </summary>
    [Serializable]
    public sealed class Hotlist
    {
        #region SQL Constants

        /// <summary>
        /// Checks whether a HOTLISTSINGLE row already exists for a card key, whatever its status.
        /// Block uses the row count to choose between INSERT and UPDATE. The placeholders are
        /// filled from the Fields entries of the same names.
        /// </summary>
        private const string SELECT_HOTLISTSINGLE = @"SELECT ISS_ID, CD_ID, CRD_SNR 
                                                        FROM HOTLISTSINGLE 
                                                       WHERE ISS_ID = >>ISS_ID
                                                         AND CD_ID = >>CD_ID
                                                         AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Returns an entry only when both the hotlist row and its reason row have status 'A',
        /// adding the reason id and description to the card key. An inactive entry, or an entry
        /// whose reason is inactive, yields no rows.
        /// </summary>
        private const string SELECT_HOTLISTSINGLE_CARD = @"SELECT HLR.HLR_ID,HLR.HLR_DESC,ISS_ID,CD_ID,CRD_SNR 
                                                        FROM HOTLISTSINGLE HLS
                                                        JOIN HOTLISTREASON HLR
                                                          ON HLS.HLR_ID = HLR.HLR_ID
                                                       WHERE HLS.HLS_STATUS = 'A'
                                                         AND HLR.HLR_STATUS = 'A'
                                                         AND ISS_ID = >>ISS_ID
                                                         AND CD_ID = >>CD_ID
                                                         AND CRD_SNR = >>CRD_SNR";
        #endregion

        #region Private Members

        /// <summary>
        /// Reason attached to this entry; it stays null when the parameterless constructor is used.
        /// </summary>
        private HotlistReason gHotListReason;
        /// <summary>
        /// Entry date, stored as given and never read or written by the methods in this class.
        /// </summary>
        private DateTime gDate;
        /// <summary>
        /// Detection date, kept only as instance data like the entry date.
        /// </summary>
        private DateTime gDetected;

        #endregion

        #region Constructor

        public Hotlist(HotlistReason pReason, DateTime pDate, DateTime pDetected)
        {
            this.gHotListReason = pReason;
            this.gDate = pDate;
            this.gDetected = pDetected;
        }

        /// <summary>
        /// Leaves Reason null and both dates at DateTime.MinValue until the properties are set.
        /// </summary>
        public Hotlist() { }


        #endregion

        #region Properties

        public HotlistReason Reason
        {
            get { return gHotListReason; }
            set { this.gHotListReason = value; }
        }

        public DateTime Date
        {
            get { return this.gDate; }
            set { this.gDate = value; }
        }

        public DateTime Detected
        {
            get { return this.gDetected; }
            set { this.gDetected = value; }
        }

        #endregion

        #region Carteiras Inválidas

        /// <summary>
        /// Runs the WADM_HOTLIST_CARDMULTIPLE procedure for one card key and reason, and reports
        /// failures through the returned OperationResult instead of throwing. A result with no
        /// error messages means the procedure returned zero in P_RESULT.
        /// </summary>
        public OperationResult BlockCardMultiple(Int32 p_IssID, Int32 p_CdID, Int32 p_Crd_Snr, Int32 pHlr_ID, String pUserLogin)
        {
            OperationResult result = new OperationResult();

            List<IDataParameter> lstParams = new List<IDataParameter>();
            IDataParameter param;

            SqlQuery sqlData = null;

            try
            {
                // A fresh database object is created for this call. The procedure therefore runs
                // outside any transaction a caller of Block may hold.
                sqlData = new SqlQuery(DataBase.Instance.CreateDatabase(), "WADM_HOTLIST_CARDMULTIPLE");

                // Procedure version sent as a fixed input; it must match what the procedure
                // expects.
                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = 13001;
                lstParams.Add(param);

                // Status code written by the procedure. Its position as the second parameter added
                // is what Parameters[1] reads below.
                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                lstParams.Add(param);

                // Message buffer for the procedure's error text, sized at 200 characters. Its
                // position as the third parameter is what Parameters[2] reads below.
                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 200;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = string.Empty;
                lstParams.Add(param);

                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_ISS_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = p_IssID;
                lstParams.Add(param);

                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_CD_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = p_CdID;
                lstParams.Add(param);

                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_CRD_SNR";
                param.Direction = ParameterDirection.Input;
                param.Value = p_Crd_Snr;
                lstParams.Add(param);

                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_HLR_ID";
                param.Direction = ParameterDirection.Input;
                param.Value = pHlr_ID;
                lstParams.Add(param);

                // Only this input is VarChar; the card key parts and the reason id are all sent as
                // UInt32.
                param = sqlData.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_USERLOGIN";
                param.Direction = ParameterDirection.Input;
                param.Value = pUserLogin;
                lstParams.Add(param);

                // The list order fixes the parameter indexes. Inserting or reordering a parameter
                // above P_RESULT_MSG would make the index reads below pick up the wrong values.
                sqlData.Parameters.AddRange(lstParams);
                sqlData.ExecuteNonQueryProc();

                // Any nonzero P_RESULT counts as failure; the procedure's own message is copied
                // into the result.
                if (sqlData.Parameters[1].Value.DBToDecimal() != 0)
                {
                    result.AddErrorMessage("Erro inserindo HotList. WADM_HOTLIST_CARDMULTIPLE: {0}", sqlData.Parameters[2].Value.ToString());
                    return result;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from parameter creation or execution become an error message, so
                // callers must check the result rather than catch.
                result.AddErrorMessage("Erro inserindo HotList. {0} ", ex.Message);
                return result;
            }
            return result;
        }

        #endregion 

        /// <summary>
        /// Bloqueia o cartão passado por parâmetro.
        /// </summary>
        /// <param name="pCard">Cartão</param>
        /// <param name="pReason">Motivo do cartão</param>
        public static void Block(Card pCard, HotlistReason pReason)
        {
            // Uses the self-committing overload with the fixed user "NO_LOGIN". The writes
            // therefore commit on their own transaction.
            Block(pCard, pReason, "NO_LOGIN");
        }

        /// <summary>
        /// Bloqueia o cartão passado por parâmetro.
        /// </summary>
        /// <param name="pCard">Cartão</param>
        /// <param name="pReason">Motivo do cartão</param>
        /// <param name="pTransaction">Transação que será utilizada para realizar os updates e inserts</param>
        public static void Block(Card pCard, HotlistReason pReason, Transaction pTransaction)
        {
            // Same as the overload above but joins the caller's transaction. The caller stays
            // responsible for Commit or Rollback.
            Block(pCard, pReason, "NO_LOGIN", pTransaction);
        }

        /// <summary>
        /// Blocks a card inside the caller's transaction and never commits or rolls it back. The
        /// card's current status picks the path. A card already InHotlist gets no writes. An
        /// Enabled card is hotlisted, and its HOTLISTSINGLE row is inserted or reactivated. Any
        /// other status turns the card Disabled with no hotlist row.
        /// </summary>
        public static void Block(Card pCard, HotlistReason pReason, string pREGUSER, Transaction pTransaction)
        {

            StatusType lastStatus;
            UpdateCommand update;
            SelectCommand select;
            DataTable dt;
            InsertCommand insert;

            try
            {
                // Saved so the in-memory status can be put back if a later write throws. The
                // database writes are left for the caller's transaction to undo.
                lastStatus = pCard.Status;

                // Blocking is skipped entirely for a card already in the hotlist, so a repeated
                // call writes nothing.
                if (pCard.Status != StatusType.InHotlist)
                {
                    try
                    {
                        // Only an Enabled card goes to the hotlist branch. For example, a card
                        // whose status is already Disabled takes this branch and just gets its
                        // rows marked 'I' again.
                        if (pCard.status != StatusType.Enabled)
                        {
                            // Only the in-memory status changes here. The rows below are written
                            // with the literal 'I' rather than with a code derived from this
                            // value.
                            pCard.Status = StatusType.Disabled;

                            #region CARDS status = 'I'
                            // Marks the card row itself inactive and stamps who changed it and
                            // when.
                            update = new UpdateCommand("CARDS");

                            update.Fields.Add("CRD_STATUS", "I", ItemType.String);
                            update.Fields.Add("CRD_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRD_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(pTransaction);
                            #endregion

                            #region CARDIMAGES status = 'I'
                            // The image row is keyed by user and image id, not by the card key, so
                            // it relies on pCard.USR_ID and pCard.Image being loaded.
                            update = new UpdateCommand("CARDIMAGES");

                            update.Fields.Add("CI_STATUS", "I", ItemType.String);
                            update.Fields.Add("CI_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CI_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE USR_ID = <<USR_ID AND CI_ID = <<CI_ID";
                            update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
                            update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

                            update.Execute(pTransaction);
                            #endregion

                            #region CARDSXUSERS status = 'I'
                            // The card-to-user link row shares the card key and receives the same
                            // 'I' status.
                            update = new UpdateCommand("CARDSXUSERS");

                            update.Fields.Add("CRDUSR_STATUS", "I", ItemType.String);
                            update.Fields.Add("CRDUSR_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRDUSR_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(pTransaction);
                            #endregion

                            #region CREDITTRANSFER
                            // Rows targeting this user and image that carry code 'W' are switched
                            // to 'C'. The fields are added without an ItemType, using the
                            // framework's two-argument overload.
                            update = new UpdateCommand("CREDITTRANSFER");

                            update.Fields.Add("CTS_CODE", "C");

                            update.Condition = "WHERE CTS_CODE = 'W' AND USR_ID_DST = >>USR_ID_DST AND CI_ID_DST = >>CI_ID_DST";
                            update.Conditions.Add("USR_ID_DST", pCard.USR_ID);
                            update.Conditions.Add("CI_ID_DST", pCard.Image.CI_ID);

                            update.Execute(pTransaction);
                            #endregion
                        }
                        else
                        {
                            // Must be set before the CARDS and CARDSXUSERS updates, because they
                            // write (char)pCard.Status as the status code.
                            pCard.Status = StatusType.InHotlist;

                            #region SELECT
                            // Runs first, inside the same transaction, so the later
                            // insert-or-update decision sees the state from before this call's
                            // writes.
                            select = new SelectCommand(SELECT_HOTLISTSINGLE);

                            select.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            select.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            select.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            // Only the row count of this table is used, at the HOTLISTSINGLE step
                            // at the end of this branch.
                            dt = select.ReturnData(pTransaction);
                            #endregion

                            #region CARDS status = 'H'
                            update = new UpdateCommand("CARDS");

                            // The enum value cast to char is the stored status code, so CRD_STATUS
                            // follows whatever character StatusType.InHotlist carries.
                            update.Fields.Add("CRD_STATUS", (char)pCard.Status, ItemType.String);
                            update.Fields.Add("CRD_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRD_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(pTransaction);
                            #endregion

                            #region CARDSXUSERS status = 'H'
                            update = new UpdateCommand("CARDSXUSERS");

                            update.Fields.Add("CRDUSR_STATUS", (char)pCard.Status, ItemType.String);
                            update.Fields.Add("CRDUSR_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRDUSR_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(pTransaction);
                            #endregion

                            #region CREDITTRANSFER
                            // Unlike the self-committing overload, this path always uses the
                            // direct table update and ignores the stored-procedure setting.
                            update = new UpdateCommand("CREDITTRANSFER");

                            update.Fields.Add("CTS_CODE", "C");

                            update.Condition = "WHERE CTS_CODE = 'W' AND USR_ID_DST = >>USR_ID_DST AND CI_ID_DST = >>CI_ID_DST";
                            update.Conditions.Add("USR_ID_DST", pCard.USR_ID);
                            update.Conditions.Add("CI_ID_DST", pCard.Image.CI_ID);

                            update.Execute(pTransaction);
                            #endregion

                            #region CARDIMAGES CI_STATUS = 'H'
                            // Unlike the two updates above, the image status is written as the
                            // literal "H" and not derived from pCard.Status.
                            update = new UpdateCommand("CARDIMAGES");

                            update.Fields.Add("CI_STATUS", "H", ItemType.String);
                            update.Fields.Add("CI_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CI_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE USR_ID = <<USR_ID AND CI_ID = <<CI_ID";
                            update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
                            update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

                            update.Execute(pTransaction);
                            #endregion
                            #region HOTLISTSINGLE
                            // No existing row means a new active entry is inserted. An existing
                            // row of any status is rewritten instead, which keeps one row per card
                            // key.
                            if (dt.Rows.Count == 0)
                            {
                                insert = new InsertCommand("HOTLISTSINGLE");

                                insert.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                                insert.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                                insert.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);
                                insert.Fields.Add("HLR_ID", pReason.HLR_ID, ItemType.Numeric);
                                insert.Fields.Add("HLS_DATE", System.DateTime.Now, ItemType.Date);
                                insert.Fields.Add("HLS_STATUS", "A", ItemType.String);
                                insert.Fields.Add("HLS_REGDATE", System.DateTime.Now, ItemType.Date);
                                insert.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);

                                insert.Execute(pTransaction);
                            }
                            else
                            {
                                // Reuses the existing row and reactivates it with the new reason
                                // and date. No reactivation date is written here, unlike the
                                // self-committing overload.
                                update = new UpdateCommand("HOTLISTSINGLE");
                                update.Fields.Add("HLR_ID", pReason.HLR_ID, ItemType.Numeric);
                                update.Fields.Add("HLS_STATUS", 'A', ItemType.String);
                                // Clears any previous detection date so the reactivated entry
                                // starts with none.
                                update.Fields.Add("HLS_DETECTDATE", DBNull.Value, ItemType.Date);
                                update.Fields.Add("HLS_DATE", System.DateTime.Now, ItemType.Date);
                                update.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);
                                update.Fields.Add("HLS_REGDATE", System.DateTime.Now, ItemType.Date);
                                update.Condition = " WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";

                                update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                                update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                                update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                                update.Execute(pTransaction);
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        // Restores the in-memory status that was changed before the failed write.
                        // The database writes stay pending in the caller's transaction until the
                        // caller decides.
                        pCard.Status = lastStatus;
                        throw new Exception("Erro ao bloquear um Cartão", ex);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, including the one already wrapped by the inner catch, is wrapped
                // again under the same message. The original error is therefore found two
                // InnerException levels down.
                throw new Exception("Erro ao bloquear um Cartão", ex);
            }
        }

        /// <summary>
        /// Bloqueia o cartão passado por parâmetro e realiza o commit no final.
        /// </summary>
        /// <param name="pCard">Cartão</param>
        /// <param name="pReason">Motivo do cartão</param>
        public static void Block(Card pCard, HotlistReason pReason, string pREGUSER)
        {
            // Same decision tree as the transactional overload, but it owns its transaction. It
            // commits after the last write and rolls back on failure, so all rows change together
            // or none do.
            StatusType lastStatus;
            Transaction tran;
            UpdateCommand update;
            SelectCommand select;
            DataTable dt;
            InsertCommand insert;

            try
            {
                lastStatus = pCard.Status;

                // The transaction is opened before the status check. When the card is already
                // InHotlist, no write, Commit or Rollback is issued on it.
                tran = new Transaction(DataBase.Instance.CreateDatabase());
                // A card already in the hotlist returns without touching the database.
                if (pCard.Status != StatusType.InHotlist)
                {
                    try
                    {
                        if (pCard.status != StatusType.Enabled)
                        {
                            pCard.Status = StatusType.Disabled;

                            #region CARDS status = 'I'
                            update = new UpdateCommand("CARDS");

                            update.Fields.Add("CRD_STATUS", "I", ItemType.String);
                            update.Fields.Add("CRD_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRD_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(tran);
                            #endregion

                            #region CARDIMAGES status = 'I'
                            update = new UpdateCommand("CARDIMAGES");

                            update.Fields.Add("CI_STATUS", "I", ItemType.String);
                            update.Fields.Add("CI_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CI_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE USR_ID = <<USR_ID AND CI_ID = <<CI_ID";
                            update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
                            update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

                            update.Execute(tran);
                            #endregion

                            #region CARDSXUSERS status = 'I'
                            update = new UpdateCommand("CARDSXUSERS");

                            update.Fields.Add("CRDUSR_STATUS", "I", ItemType.String);
                            update.Fields.Add("CRDUSR_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRDUSR_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(tran);
                            #endregion

                            #region CREDITTRANSFER
                            update = new UpdateCommand("CREDITTRANSFER");

                            update.Fields.Add("CTS_CODE", "C");

                            update.Condition = "WHERE CTS_CODE = 'W' AND USR_ID_DST = >>USR_ID_DST AND CI_ID_DST = >>CI_ID_DST";
                            update.Conditions.Add("USR_ID_DST", pCard.USR_ID);
                            update.Conditions.Add("CI_ID_DST", pCard.Image.CI_ID);

                            update.Execute(tran);
                            #endregion
                        }
                        else
                        {
                            // Set first because the CARDS and CARDSXUSERS status codes below are
                            // read back from pCard.Status.
                            pCard.Status = StatusType.InHotlist;

                            #region SELECT
                            // Reads inside the new transaction before any update, so the
                            // insert-or-update choice reflects the pre-call state.
                            select = new SelectCommand(SELECT_HOTLISTSINGLE);

                            select.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            select.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            select.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            dt = select.ReturnData(tran);
                            #endregion

                            #region CARDS status = 'H'
                            update = new UpdateCommand("CARDS");

                            update.Fields.Add("CRD_STATUS", (char)pCard.Status, ItemType.String);
                            update.Fields.Add("CRD_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRD_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(tran);
                            #endregion

                            #region CARDSXUSERS status = 'H'
                            update = new UpdateCommand("CARDSXUSERS");

                            update.Fields.Add("CRDUSR_STATUS", (char)pCard.Status, ItemType.String);
                            update.Fields.Add("CRDUSR_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CRDUSR_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                            update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                            update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                            update.Execute(tran);
                            #endregion

                            #region CREDITTRANSFER
                            // When the system parameter equals the string "1", the credit-transfer
                            // step is delegated to CardTransfer within this transaction. Any other
                            // value, including a different spelling, uses the direct
                            // CREDITTRANSFER update.
                            if (SystemParameters.CREDITTRANSFERBYPROC == "1")
                            {
                                CardTransfer clsCardTransfer = new CardTransfer();

                                // A failed result is turned into an exception. This sends control
                                // to the catch, which rolls back every write made so far in this
                                // method.
                                OperationResult osprResult = clsCardTransfer.CallCreditTransferByProc(tran, pCard);
                                if (!osprResult.IsValid)
                                    throw new Exception(osprResult.GetFullErrorMessages());
                            }
                            else
                            {
                                update = new UpdateCommand("CREDITTRANSFER");

                                update.Fields.Add("CTS_CODE", "C");

                                update.Condition = "WHERE CTS_CODE = 'W' AND USR_ID_DST = >>USR_ID_DST AND CI_ID_DST = >>CI_ID_DST";
                                update.Conditions.Add("USR_ID_DST", pCard.USR_ID);
                                update.Conditions.Add("CI_ID_DST", pCard.Image.CI_ID);

                                update.Execute(tran);
                            }
                            #endregion

                            #region CARDIMAGES CI_STATUS = 'H'
                            update = new UpdateCommand("CARDIMAGES");

                            update.Fields.Add("CI_STATUS", "H", ItemType.String);
                            update.Fields.Add("CI_REGDATE", System.DateTime.Now, ItemType.Date);
                            update.Fields.Add("CI_REGUSER", pREGUSER, ItemType.String);

                            update.Condition = "WHERE USR_ID = <<USR_ID AND CI_ID = <<CI_ID";
                            update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
                            update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

                            update.Execute(tran);
                            #endregion

                            #region HOTLISTSINGLE
                            if (dt.Rows.Count == 0)
                            {
                                insert = new InsertCommand("HOTLISTSINGLE");

                                insert.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                                insert.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                                insert.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);
                                insert.Fields.Add("HLR_ID", pReason.HLR_ID, ItemType.Numeric);
                                insert.Fields.Add("HLS_DATE", System.DateTime.Now, ItemType.Date);
                                insert.Fields.Add("HLS_STATUS", "A", ItemType.String);
                                insert.Fields.Add("HLS_REGDATE", System.DateTime.Now, ItemType.Date);
                                insert.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);
                                // Sets a reactivation date only when the reason has a positive day
                                // count. For example, 30 days gives now plus 30 days, while 0 or a
                                // negative count stores null. If the count is fractional,
                                // Convert.ToInt32 rounds it to the nearest integer, with halves
                                // going to the even number.
                                insert.Fields.Add("HLS_REACTIVATIONDATE", pReason.HLR_REACTIVATIONDAYQTY > 0 ? DateTime.Now.AddDays(Convert.ToInt32(pReason.HLR_REACTIVATIONDAYQTY)) : (DateTime?)null, ItemType.Date);

                                insert.Execute(tran);
                            }
                            else
                            {
                                update = new UpdateCommand("HOTLISTSINGLE");
                                update.Fields.Add("HLR_ID", pReason.HLR_ID, ItemType.Numeric);
                                update.Fields.Add("HLS_STATUS", 'A', ItemType.String);
                                update.Fields.Add("HLS_DATE", System.DateTime.Now, ItemType.Date);
                                update.Fields.Add("HLS_DETECTDATE", DBNull.Value, ItemType.Date);
                                update.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);
                                update.Fields.Add("HLS_REGDATE", System.DateTime.Now, ItemType.Date);
                                // Recomputed on reactivation by the same rule as the insert, so an
                                // existing row gets a fresh date, or null, from the new reason.
                                update.Fields.Add("HLS_REACTIVATIONDATE", pReason.HLR_REACTIVATIONDAYQTY > 0 ? DateTime.Now.AddDays(Convert.ToInt32(pReason.HLR_REACTIVATIONDAYQTY)) : (DateTime?)null, ItemType.Date);
                                update.Condition = " WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";

                                update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                                update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                                update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                                update.Execute(tran);
                            }
                            #endregion
                        }
                        // Commits only after every write of the chosen branch has succeeded. A
                        // throw anywhere above skips this and reaches the rollback.
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        pCard.Status = lastStatus;
                        // Undoes all writes of this call. The in-memory status was restored on the
                        // line above, so object and database agree again.
                        tran.Rollback();
                        throw new Exception("Erro ao bloquear um Cartão", ex);
                    }

                }
            }
            catch (Exception ex)
            {
                // Also catches failures from opening the transaction. Errors from the inner catch
                // arrive here already wrapped, so they gain a second wrapper with the same
                // message.
                throw new Exception("Erro ao bloquear um Cartão", ex);
            }
        }

        /// <summary>
        /// Writes the given value into CI_HLSID of the card's image row, matched by user, design
        /// and image id. The parameter is named like an image id, but it is stored in the CI_HLSID
        /// column.
        /// </summary>
        public static void UpdateHotListId(Card pCard, decimal pCI_ID)
        {
            UpdateCommand update = new UpdateCommand("CARDIMAGES");

            update.Fields.Add("CI_HLSID", pCI_ID, ItemType.Numeric);

            update.Condition = "WHERE USR_ID = <<USR_ID AND CD_ID = <<CD_ID AND CI_ID = <<CI_ID";
            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
            update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
            update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

            // Runs on a fresh database object, independent of any open transaction. A caller
            // inside a Block transaction should use the overload below instead.
            update.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Same update as above but joined to the caller's transaction, so it commits or rolls back
        /// with the rest of that work.
        /// </summary>
        public static void UpdateHotListId(Card pCard, decimal pCI_ID, Transaction pTransaction)
        {
            UpdateCommand update = new UpdateCommand("CARDIMAGES");

            update.Fields.Add("CI_HLSID", pCI_ID, ItemType.Numeric);

            update.Condition = "WHERE USR_ID = <<USR_ID AND CD_ID = <<CD_ID AND CI_ID = <<CI_ID";
            update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
            update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
            update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

            update.Execute(pTransaction);
        }

        /// <summary>
        /// Desbloqueia o cartão passado por parâmetro.
        /// </summary>
        /// <param name="pCard">Cartão</param>
        public static void Unblock(Card pCard, string pREGUSER)
        {
            // Reverses a hotlist entry in its own transaction. The card, link and image rows are
            // set back to 'A', and the HOTLISTSINGLE row is repointed to reason id 99. On failure
            // the in-memory status goes back to InHotlist.
            Transaction tran;
            UpdateCommand update;

            try
            {
                tran = new Transaction(DataBase.Instance.CreateDatabase());

                // The check reads cardStatusType, not the Status property that Block sets. Cards
                // not marked InHotlist there are left untouched, and no commit or rollback is
                // issued.
                if (pCard.cardStatusType == CardStatusType.InHotlist)
                {
                    try
                    {
                        // Set before the writes so the object reflects the target state. The catch
                        // below resets it to InHotlist if any write fails.
                        pCard.Status = StatusType.Enabled;

                        #region CARDS CRD_STATUS = 'A'
                        // These status resets write only the status column. Unlike Block, they do
                        // not stamp REGDATE or REGUSER on CARDS, CARDSXUSERS or CARDIMAGES.
                        update = new UpdateCommand("CARDS");

                        update.Fields.Add("CRD_STATUS", "A", ItemType.String);

                        update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                        update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                        update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                        update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                        update.Execute(tran);
                        #endregion

                        #region CARDSXUSERS CRDUSR_STATUS = 'A'
                        update = new UpdateCommand("CARDSXUSERS");

                        update.Fields.Add("CRDUSR_STATUS", "A", ItemType.String);

                        update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                        update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                        update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                        update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                        update.Execute(tran);
                        #endregion

                        #region CARDIMAGES CI_STATUS = 'A'
                        update = new UpdateCommand("CARDIMAGES");

                        update.Fields.Add("CI_STATUS", "A", ItemType.String);

                        update.Condition = "WHERE USR_ID = <<USR_ID AND CI_ID = <<CI_ID";
                        update.Conditions.Add("USR_ID", pCard.USR_ID, ItemType.Numeric);
                        update.Conditions.Add("CI_ID", pCard.Image.CI_ID, ItemType.Numeric);

                        update.Execute(tran);
                        #endregion

                        #region HOTLISTSINGLE HLR_ID = '99'
                        // The hotlist row is kept and updated rather than deleted. Its detection
                        // date is cleared and its date is restamped.
                        update = new UpdateCommand("HOTLISTSINGLE");

                        // The reason id is passed as the string "99" with a Numeric item type,
                        // leaving the conversion to the command layer.
                        update.Fields.Add("HLR_ID", "99", ItemType.Numeric);
                        update.Fields.Add("HLS_DETECTDATE", DBNull.Value, ItemType.Date);
                        update.Fields.Add("HLS_DATE", System.DateTime.Now, ItemType.Date);
                        // An empty or null user leaves HLS_REGUSER as it was. This is what happens
                        // through the Unblock overload that passes string.Empty.
                        if(!String.IsNullOrEmpty(pREGUSER)) update.Fields.Add("HLS_REGUSER", pREGUSER, ItemType.String);
                        update.Fields.Add("HLS_REGDATE", System.DateTime.Now, ItemType.Date);

                        update.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
                        update.Conditions.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Numeric);
                        update.Conditions.Add("CD_ID", pCard.Design.CD_ID, ItemType.Numeric);
                        update.Conditions.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Numeric);

                        update.Execute(tran);
                        #endregion

                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Resets to InHotlist rather than to the value held before the call,
                        // because this path only runs for cards found in the hotlist.
                        pCard.Status = StatusType.InHotlist;

                        // Rollback is attempted only while the connection is still usable. A
                        // broken or closed connection would make Rollback raise its own exception,
                        // and that would replace the original error.
                        if (tran.InternalTransaction.Connection.State != System.Data.ConnectionState.Broken &&
                            tran.InternalTransaction.Connection.State != System.Data.ConnectionState.Closed)
                        {
                            tran.Rollback();
                        }

                        // The original exception is kept as InnerException. The outer catch wraps
                        // it once more under the same message.
                        throw new Exception("Erro ao desbloquear um Cartão", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao desbloquear um Cartão", ex);
            }
        }

        /// <summary>
        /// Unblocks with an empty user, so the HOTLISTSINGLE update keeps its existing HLS_REGUSER
        /// value.
        /// </summary>
        public static void Unblock(Card pCard)
        {
            Unblock(pCard, string.Empty);
        }

        /// <summary>
        /// Returns the card's active hotlist entry, joined with its active reason, as a DataTable.
        /// A card that is not blocked, or whose reason is inactive, yields no rows.
        /// </summary>
        public static DataTable ReturnHotListCard(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            DataTable dt;
            SelectCommand select = new SelectCommand(SELECT_HOTLISTSINGLE_CARD);

            select.Fields.Add("ISS_ID", pISS_ID, ItemType.Numeric);
            select.Fields.Add("CD_ID", pCD_ID, ItemType.Numeric);
            select.Fields.Add("CRD_SNR", pCRD_SNR, ItemType.Numeric);

            // Reads through a fresh database object, outside any transaction. Uncommitted Block
            // writes made in another transaction may therefore not be visible here.
            dt = select.ReturnData(DataBase.Instance.CreateDatabase());

            return dt;
        }

        public DataTable ReturnHotListCardMultiple()
        {
            return null;
        }
    }
}
