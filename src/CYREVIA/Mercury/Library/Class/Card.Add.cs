/*
 * Registers a new card for one user inside a single database transaction, reusing the caller's
 * transaction when one is passed and otherwise opening, committing and rolling back its own. Add
 * first creates a CARDIMAGES row, takes a card serial from a sequence or from the caller, and
 * inserts the CARDS and CARDSXUSERS rows. It then walks each CardApplication: it merges caller
 * values with the active card template, writes the image and card application rows, the user-type
 * row chosen by InsertCardType, and any line master and line group rows. At the end it may unlock
 * the card, depending on the CONFIRMRECEIVECARD setting, and returns the formatted card number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;

using System.Windows.Forms;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;

using CYREVIA.Mercury.Globalization;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.Math;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class Card : CYREVIA.Mercury.Library.Base.Object
    {
        #region Insert

        /// <summary>
        /// Returns the card number as "II.CC.SSSSSSSS-D" (issuer, card type, serial, check digit).
        /// A TYPEUSERID of -1 means each type-specific id is looked up by USR_ID; any other value
        /// is used directly as that id. A paramCRD_SNR of -1 means the serial comes from a
        /// sequence. Any failure is rethrown wrapped in a CYREVIAException, after rolling back only
        /// if this method opened the transaction.
        /// </summary>
        public static string Add(InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID,
                                 CardApplication[] cardApplications, decimal TYPEUSERID, Transaction pTransaction,
                                 double paramCRD_SNR)
        {
            // Captured once so that every REGDATE column written by this call holds the same
            // instant; the default validity start dates below read DateTime.Now again instead.
            DateTime now = DateTime.Now;
            // The flag is true when the caller supplied the transaction and false when one is
            // opened here. Only in the false case does this method commit or roll back, so a
            // caller's transaction is left for the caller to finish.
            bool CreatedTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                CreatedTransaction = false;
            }

            try
            {
                // The USR_ID key scopes the next CI_ID to this user's existing card images.
                List<DBItem> KeysList = new List<DBItem>();
                KeysList.Add(new DBItem("USR_ID", USR_ID));

                decimal CI_ID = Max.NextValue("CARDIMAGES", "CI_ID", pTransaction, KeysList);

                // The image row is inserted first because CI_ID is carried into CARDSXUSERS and
                // into every per-application row written later.
                var c = new InsertCommand("CARDIMAGES");
                c.Fields.Add("USR_ID", USR_ID);
                c.Fields.Add("CI_ID", CI_ID);
                c.Fields.Add("CD_ID", CD_ID);
                c.Fields.Add("CTY_ID", CTY_ID);
                c.Fields.Add("CI_STATUS", "A");
                c.Fields.Add("CI_REGDATE", now);
                c.Fields.Add("CI_REGUSER", REGUSER);
                c.Execute(pTransaction);
                // Both the CARDS key and the check digit use the ISS_ID read from the GENERAL
                // settings, not the issuer of any application.
                decimal ISS_ID = Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));

                //Pega a sequence
                string SequeceName = "SEQ_CRDSNR_" + CD_ID;
                // CRD_SNR is either drawn from the per-card-type sequence SEQ_CRDSNR_<CD_ID> or
                // taken from the caller. For example, CD_ID 3 uses SEQ_CRDSNR_3.
                decimal CRD_SNR = 0;
                if (paramCRD_SNR == -1)
                {
                    try
                    {
                        CRD_SNR = SequenceControl.NextValue(SequeceName, "CARDS", "CRD_SNR");
                    }
                    catch (Exception ex)
                    {
                        // A sequence failure is wrapped here, and the outer catch then wraps it
                        // again with the insertion message.
                        throw new CYREVIAException("Erro ao retornar a sequence do cartão", ex);
                    }
                }
                else
                {
                    // A serial supplied by the caller bypasses the sequence, and updateCardStosk
                    // is passed that serial and CD_ID instead.
                    CRD_SNR = Convert.ToDecimal(paramCRD_SNR);
                    updateCardStosk(Convert.ToDouble(CRD_SNR), CD_ID);
                }

                // The digit is computed over "947" followed by the zero-padded ISS_ID (2 digits),
                // CD_ID (2) and CRD_SNR (8). For ISS_ID 1, CD_ID 3 and serial 42, the input is
                // "9470103" + "00000042".
                int chkdgt = Module11.Execute("947" + string.Format("{0:00}{1:00}{2:00000000}", ISS_ID, CD_ID, CRD_SNR));
                c = new InsertCommand("CARDS");
                c.Fields.Add("ISS_ID", ISS_ID);
                c.Fields.Add("CD_ID", CD_ID);
                c.Fields.Add("CRD_SNR", CRD_SNR);
                c.Fields.Add("CTY_ID", CTY_ID);
                c.Fields.Add("CRD_CHKDG", chkdgt);
                c.Fields.Add("CRD_CERTIFICATE", 0);
                c.Fields.Add("CRD_STATUS", "T"); //Tratativo Receber
                c.Fields.Add("CRD_REGDATE", now);
                c.Fields.Add("CRD_REGUSER", REGUSER);

                c.Execute(pTransaction);
                // seqnbr is never incremented in this method, so every CIAPP_SEQNBR written from
                // it is 1. seqnbrlinems is declared outside the application loop, so line master
                // numbering carries over from one application to the next.
                int seqnbr = 1;
                int seqnbrlinems = 1;
                // This holds the same GENERAL ISS_ID as above and is written as APP_ISS_ID in the
                // card-side line master and line group rows.
                decimal ecsID = Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));

                // "0" means no job number. It stays "0" unless the Elders lookup succeeds or
                // isSecondCard is set. -1 in _PRVSNR means no PRV_ID, and CARDSXUSERSXAPPLICATIONS
                // then omits the column.
                string _PRNJBNBR = "0";
                decimal _PRVSNR = -1;
                int DiasDecorridos_Recarga;
                int DiasUteisHoje_Recarga;
                SqlQuery Query;

                // Converting both OLE Automation dates to int and subtracting gives whole days
                // elapsed since 2002-12-31. That difference is the four-digit tail of the job
                // number.
                DiasDecorridos_Recarga = Convert.ToInt32(new DateTime(2002, 12, 31).ToOADate());
                DiasUteisHoje_Recarga = Convert.ToInt32(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).ToOADate());

                // Builds the job number as PRV_ID + 900000 (six digits) followed by the day count
                // (four digits). For example, PRV_ID 12 on day 7000 gives "9000127000". Format
                // widths are minimums, so larger values print in full. Any error is swallowed, and
                // the job number and PRV_ID keep their defaults.
                if (typeCard == InsertCardType.Elders)
                {
                    try
                    {
                        Query = new SqlQuery(pTransaction, "SELECT PRV_ID FROM ELDERLIES WHERE USR_ID = >>USR_ID");
                        IDataParameter p = Query.DataBase.CreateParameter();
                        p.DbType = DbType.Decimal;
                        p.ParameterName = "USR_ID";
                        p.Value = USR_ID;
                        Query.Parameters.Add(p);
                        Query.ParseQuery();
                        object provc = Query.ExecuteScalar();

                        _PRVSNR = Convert.ToDecimal(provc);
                        _PRNJBNBR = string.Format("{0:000000}{1:0000}", _PRVSNR + 900000, (DiasUteisHoje_Recarga - DiasDecorridos_Recarga));
                    }
                    catch
                    {
                    }
                }

                // When set, this replaces any Elders job number with TPS_ID + 70000 (five digits)
                // followed by the same day count.
                if (isSecondCard)
                {
                    _PRNJBNBR = string.Format("{0:00000}{1:0000}", TPS_ID + 70000, (DiasUteisHoje_Recarga - DiasDecorridos_Recarga));
                }

                c = new InsertCommand("CARDSXUSERS");
                c.Fields.Add("ISS_ID", ISS_ID);
                c.Fields.Add("CD_ID", CD_ID);
                c.Fields.Add("CRD_SNR", CRD_SNR);
                c.Fields.Add("USR_ID", USR_ID);
                c.Fields.Add("CI_ID", CI_ID);

                // CRDUSR_JOBNBR is left out entirely when no job number was built, instead of
                // being written as 0.
                if (_PRNJBNBR != "0")
                    c.Fields.Add("CRDUSR_JOBNBR", Convert.ToDecimal(_PRNJBNBR));

                c.Fields.Add("CRDUSR_STATUS", "T"); //Tratativo Receber
                c.Fields.Add("CRDUSR_REGDATE", now);
                c.Fields.Add("CRDUSR_REGUSER", REGUSER);
                c.Fields.Add("CRDUSR_PRNSTATUS", "N");
                c.Execute(pTransaction);

                // Each application produces one image-application row, one card-user-application
                // row, and at most one user-type row. It also adds two rows per line master and
                // two per line group. An empty array produces none of these.
                foreach (CardApplication cardApplication in cardApplications)
                {
                    decimal APP_ID = cardApplication.APP_ID;
                    decimal APP_ISS_ID = cardApplication.ISS_ID;
                    // The defaults are the sentinels the later column filters test for: DBNull
                    // means "omit", 0 or -1 means "not given". VP_ID starts at 0, so if the
                    // template lookup fails, the validity dates are still written below.
                    object TG_ID = DBNull.Value;
                    decimal VP_ID = 0;
                    object PUT_ID = DBNull.Value;
                    object VT_ID = DBNull.Value;
                    object DS_ID = 0;
                    object PERUSELIMIT = DBNull.Value;
                    object VALDATEQTY = DBNull.Value;
                    decimal HCUSR_ID = cardApplication.HCUSR_ID;
                    
                    try
                    {
                        // Looks up the active template for this application, narrowed to one
                        // template when the caller gave a non-zero CTE_ID.
                        string querytxt = QUERYCARDTEMPLATESXAPPLICATIONS;
                        querytxt += " AND CTE_STATUS = >>CTE_STATUS";
                        if (cardApplication.CTE_ID != 0)
                            querytxt += " AND CARDTEMPLATES.CTE_ID = >>CTE_ID ";
                        var QCTA = new SelectCommand(querytxt);
                        QCTA.Fields.Add("APP_ID", APP_ID);
                        QCTA.Fields.Add("CTE_STATUS", "A");
                        if (cardApplication.CTE_ID != 0)
                            QCTA.Fields.Add("CTE_ID", cardApplication.CTE_ID);

                        // APP_ID and APP_ISS_ID are overwritten with the template's values, so the
                        // rows below use the template's issuer and application.
                        DataRow drCRD = QCTA.ReturnDataRow(pTransaction);
                        APP_ISS_ID = Convert.ToDecimal(drCRD["ISS_ID"].ToString());
                        APP_ID = Convert.ToDecimal(drCRD["APP_ID"].ToString());
                        object VP = drCRD["VP_ID"];
                        // A null VP_ID in the template becomes -1. That skips the CRDUSRAPP
                        // validity dates later.
                        VP_ID = (VP == DBNull.Value) ? -1 : Convert.ToDecimal(VP);
                        // Caller values win unless they hold their "not given" sentinel. That
                        // sentinel is 0 for TG_ID and VT_ID, -1 for PUT_ID and DS_ID, and either 0
                        // or -1 for the two limits, in which case the template column is used.
                        TG_ID = (cardApplication.TG_ID == 0) ? drCRD["TG_ID"] : cardApplication.TG_ID;
                        PUT_ID = (cardApplication.PUT_ID == -1) ? drCRD["PUT_ID"] : cardApplication.PUT_ID;
                        VT_ID = (cardApplication.VT_ID == 0) ? drCRD["VT_ID"] : cardApplication.VT_ID;
                        DS_ID = (cardApplication.DS_ID == -1) ? drCRD["DS_ID"] : cardApplication.DS_ID;

                        PERUSELIMIT =
                            (cardApplication.PERUSELIMIT == 0 || cardApplication.PERUSELIMIT == -1)
                                ? drCRD["CTA_PERUSELIMIT"]
                                : cardApplication.PERUSELIMIT;
                        VALDATEQTY = (cardApplication.VALDATEQTY == 0 || cardApplication.VALDATEQTY == -1)
                                         ? drCRD["CTA_VALDATEQTY"]
                                         : cardApplication.VALDATEQTY;
                    }
                    catch
                    {
                        // Any failure of the template lookup falls back to the caller's values
                        // alone, with sentinels mapped to DBNull. DS_ID is the exception: it falls
                        // back to 0.
                        TG_ID = (cardApplication.TG_ID == 0) ? DBNull.Value : (object)cardApplication.TG_ID;
                        PUT_ID = (cardApplication.PUT_ID == -1) ? DBNull.Value : (object)cardApplication.PUT_ID;
                        VT_ID = (cardApplication.VT_ID == 0) ? DBNull.Value : (object)cardApplication.VT_ID;
                        DS_ID = (cardApplication.DS_ID == -1) ? (object)0 : cardApplication.DS_ID;
                        PERUSELIMIT = (cardApplication.PERUSELIMIT == 0 || cardApplication.PERUSELIMIT == -1)
                                          ? DBNull.Value
                                          : (object)cardApplication.PERUSELIMIT;
                        VALDATEQTY = (cardApplication.VALDATEQTY == 0 || cardApplication.VALDATEQTY == -1)
                                         ? DBNull.Value
                                         : (object)cardApplication.VALDATEQTY;
                    }

                    #region CARDIMAGESXAPPLICATIONS

                    // The image-side row filters out both DBNull and the sentinel values, so a
                    // template value of 0 or -1 is not stored here.
                    c = new InsertCommand("CARDIMAGESXAPPLICATIONS");
                    c.Fields.Add("USR_ID", USR_ID);
                    c.Fields.Add("CI_ID", CI_ID);
                    c.Fields.Add("ISS_ID", APP_ISS_ID);
                    c.Fields.Add("APP_ID", APP_ID);
                    c.Fields.Add("CIAPP_SEQNBR", seqnbr);

                    if (TG_ID != DBNull.Value && Convert.ToDecimal(TG_ID) != 0)
                        c.Fields.Add("TG_ID", TG_ID);

                    if (PUT_ID != DBNull.Value && Convert.ToDecimal(PUT_ID) != -1)
                        c.Fields.Add("PUT_ID", PUT_ID);

                    if (VT_ID != DBNull.Value && Convert.ToDecimal(VT_ID) != 0)
                        c.Fields.Add("VT_ID", VT_ID);

                    if (DS_ID != DBNull.Value && Convert.ToDecimal(DS_ID) != -1)
                        c.Fields.Add("DS_ID", DS_ID);

                    // Validity dates cover four cases. With neither date given, the start is now.
                    // With only a begin date, only the start is set. With only an end date, only
                    // the end is set. With both, both are set. DateTime.MinValue marks a date as
                    // not given.
                    if (cardApplication.dtBegin == DateTime.MinValue && cardApplication.dtEnd == DateTime.MinValue)
                        c.Fields.Add("CIAPP_VALSTADATE", DateTime.Now);
                    else
                    {
                        if (cardApplication.dtBegin != DateTime.MinValue && cardApplication.dtEnd == DateTime.MinValue)
                            c.Fields.Add("CIAPP_VALSTADATE", cardApplication.dtBegin);
                        else if (cardApplication.dtBegin == DateTime.MinValue && cardApplication.dtEnd != DateTime.MinValue)
                            c.Fields.Add("CIAPP_VALENDDATE", cardApplication.dtEnd);
                        else if (cardApplication.dtBegin != DateTime.MinValue && cardApplication.dtEnd != DateTime.MinValue)
                        {
                            c.Fields.Add("CIAPP_VALSTADATE", cardApplication.dtBegin);
                            c.Fields.Add("CIAPP_VALENDDATE", cardApplication.dtEnd);
                        }
                    }

                    try
                    {
                        // The limit is compared as text, so a value of "0", "-1" or empty is left
                        // out whatever its underlying type.
                        if (PERUSELIMIT != DBNull.Value && PERUSELIMIT.ToString() != "0" && PERUSELIMIT.ToString() != "-1" &&
                            PERUSELIMIT.ToString() != string.Empty)
                            c.Fields.Add("CIAPP_PERUSELIMIT", PERUSELIMIT);
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (VALDATEQTY != DBNull.Value && VALDATEQTY.ToString() != "0" && VALDATEQTY.ToString() != "-1" &&
                            VALDATEQTY.ToString() != string.Empty)
                            c.Fields.Add("CIAPP_VALDATEQTY", VALDATEQTY);
                    }
                    catch
                    {
                    }

                    // The attendant user id is stored only when it is positive and
                    // Application.IsAttendant holds for the resolved application and issuer.
                    if (HCUSR_ID > 0 && Application.IsAttendant(APP_ID, APP_ISS_ID))
                    {
                        c.Fields.Add("HCUSR_ID", HCUSR_ID);
                    }

                    c.Fields.Add("CIAPP_STATUS", "A");
                    c.Fields.Add("CIAPP_REGDATE", now);
                    c.Fields.Add("CIAPP_REGUSER", REGUSER);
                    c.Execute(pTransaction);

                    #endregion CARDIMAGESXAPPLICATIONS

                    #region CARDSXUSERSXAPPLICATIONS

                    // Unlike the image-side row, this row only filters out DBNull for TG_ID,
                    // PUT_ID, VT_ID and DS_ID. A DS_ID of 0 from the fallback path is therefore
                    // written here.
                    c = new InsertCommand("CARDSXUSERSXAPPLICATIONS");
                    c.Fields.Add("ISS_ID", ISS_ID);
                    c.Fields.Add("CD_ID", CD_ID);
                    c.Fields.Add("CRD_SNR", CRD_SNR);
                    c.Fields.Add("USR_ID", USR_ID);
                    c.Fields.Add("CI_ID", CI_ID);
                    c.Fields.Add("APP_ISS_ID", APP_ISS_ID);
                    c.Fields.Add("APP_ID", APP_ID);
                    c.Fields.Add("CIAPP_SEQNBR", seqnbr);

                    if (TG_ID != DBNull.Value)
                        c.Fields.Add("TG_ID", TG_ID);

                    if (PUT_ID != DBNull.Value)
                        c.Fields.Add("PUT_ID", PUT_ID);

                    if (VT_ID != DBNull.Value)
                        c.Fields.Add("VT_ID", VT_ID);

                    if (DS_ID != DBNull.Value)
                        c.Fields.Add("DS_ID", DS_ID);

                    if (PERUSELIMIT != DBNull.Value && PERUSELIMIT.ToString() != "0" && PERUSELIMIT.ToString() != "-1" &&
                        PERUSELIMIT.ToString() != string.Empty)
                        c.Fields.Add("CRDUSRAPP_PERUSELIMIT", PERUSELIMIT);

                    if (VALDATEQTY != DBNull.Value && VALDATEQTY.ToString() != "0" && VALDATEQTY.ToString() != "-1" &&
                        VALDATEQTY.ToString() != string.Empty)
                        c.Fields.Add("CRDUSRAPP_VALDATEQTY", VALDATEQTY);

                    // PRV_ID is set only when the Elders lookup reached the assignment of _PRVSNR.
                    if (_PRVSNR != -1)
                        c.Fields.Add("PRV_ID", _PRVSNR);

                    if (HCUSR_ID > 0 && Application.IsAttendant(APP_ID, APP_ISS_ID))
                    {
                        c.Fields.Add("HCUSR_ID", HCUSR_ID);
                    }

                    // The AF_ID lookup uses the caller's APP_ID, not the one possibly replaced
                    // from the template. Personnel details are added only when that AF_ID is 4.
                    if (typeCard == InsertCardType.Personnel)
                    {
                        Query = new SqlQuery(pTransaction, "SELECT AF_ID FROM APPLICATIONS WHERE APP_ID = >>APP_ID");
                        Query.AddParameter("APP_ID", cardApplication.APP_ID);
                        decimal AFC_ID = Convert.ToDecimal(Query.ExecuteScalar());

                        if (AFC_ID == 4)
                        {
                            object PPF_ID = 0;
                            // The personnel id comes from the user's active PERSONNEL row when
                            // TYPEUSERID is -1.
                            if (TYPEUSERID == -1)
                            {
                                Query = new SqlQuery(pTransaction, "SELECT PRS_ID FROM PERSONNEL WHERE USR_ID = >>USR_ID AND PRS_STATUS = 'A'");
                                IDataParameter p = Query.DataBase.CreateParameter();
                                p.DbType = DbType.Decimal;
                                p.ParameterName = "USR_ID";
                                p.Value = USR_ID;
                                Query.Parameters.Add(p);
                                Query.ParseQuery();
                                PPF_ID = Query.ExecuteScalar();
                            }
                            else
                            {
                                PPF_ID = TYPEUSERID;
                            }

                            // The Personnel object supplies TP_ID, PRS_ID and PRS_HRID. Its PRS_ID
                            // then keys the lookup of the active function's PRST_ID.
                            Personnel _prs = new Personnel(Convert.ToDecimal(PPF_ID));
                            c.Fields.Add("TP_ID", _prs.TP_ID);
                            c.Fields.Add("PRS_ID", _prs.PRS_ID);
                            c.Fields.Add("PRS_HRID", _prs.PRS_HRID);

                            SelectCommand sql = new SelectCommand(
                                "SELECT PRST_ID FROM PERSONNELFUNCTIONS WHERE PF_ID IN (SELECT PF_ID FROM PERSONNELXPRSFCTS WHERE PRS_ID = >>PRS_ID AND PRSPF_STATUS = >>PRSPF_STATUS)");
                            sql.Fields.Add("PRS_ID", _prs.PRS_ID);
                            sql.Fields.Add("PRSPF_STATUS", "A");
                            var PRST_ID = Convert.ToDecimal(sql.ReturnScalar(pTransaction));

                            c.Fields.Add("PRST_ID", PRST_ID);
                        }
                    }

                    // For students, PRV_ID comes from the active STUDENTS row or from TYPEUSERID.
                    // This is the only PRV_ID written for a Student card, because _PRVSNR stays -1
                    // unless the card is Elders.
                    if (typeCard == InsertCardType.Student)
                    {
                        object PPF_ID = 0;
                        if (TYPEUSERID == -1)
                        {
                            Query = new SqlQuery(pTransaction, "SELECT STU_ID FROM STUDENTS WHERE USR_ID = >>USR_ID AND STU_STATUS = 'A'");
                            IDataParameter p = Query.DataBase.CreateParameter();
                            p.DbType = DbType.Decimal;
                            p.ParameterName = "USR_ID";
                            p.Value = USR_ID;
                            Query.Parameters.Add(p);
                            Query.ParseQuery();
                            PPF_ID = Query.ExecuteScalar();
                        }
                        else
                        {
                            PPF_ID = TYPEUSERID;
                        }

                        Students _stu = new Students(Convert.ToDecimal(PPF_ID));
                        c.Fields.Add("PRV_ID", _stu.PRV_ID);
                    }

                    // The CRDUSRAPP validity dates follow the same four cases as the image-side
                    // dates. They are skipped only when the template was found and had no VP_ID.
                    if (VP_ID != -1)
                    {
                        if (cardApplication.dtBegin == DateTime.MinValue && cardApplication.dtEnd == DateTime.MinValue)
                            c.Fields.Add("CRDUSRAPP_VALSTADATE", DateTime.Now);
                        else
                        {
                            if (cardApplication.dtBegin != DateTime.MinValue && cardApplication.dtEnd == DateTime.MinValue)
                                c.Fields.Add("CRDUSRAPP_VALSTADATE", cardApplication.dtBegin);
                            else if (cardApplication.dtBegin == DateTime.MinValue && cardApplication.dtEnd != DateTime.MinValue)
                                c.Fields.Add("CRDUSRAPP_VALENDDATE", cardApplication.dtEnd);
                            else if (cardApplication.dtBegin != DateTime.MinValue && cardApplication.dtEnd != DateTime.MinValue)
                            {
                                c.Fields.Add("CRDUSRAPP_VALSTADATE", cardApplication.dtBegin);
                                c.Fields.Add("CRDUSRAPP_VALENDDATE", cardApplication.dtEnd);
                            }
                        }
                    }

                    c.Fields.Add("CRDUSRAPP_STATUS", "T"); //Tratativo Receber
                    c.Fields.Add("CRDUSRAPP_REGDATE", now);
                    c.Fields.Add("CRDUSRAPP_REGUSER", REGUSER);
                    c.Execute(pTransaction);

                    #endregion CARDSXUSERSXAPPLICATIONS

                    #region CARDIMAGESXAPPSXSPECIFICUSERS

                    // At most one type-specific image row is written per application, chosen by
                    // typeCard. Card types not listed here write none.
                    if (typeCard == InsertCardType.Elders)
                    {
                        object EY_ID = 0;
                        // When TYPEUSERID is -1, the id comes from the first matching row for
                        // USR_ID. These lookups have no status filter.
                        if (TYPEUSERID == -1)
                        {
                            var sel = new SelectCommand("SELECT EY_ID FROM ELDERLIES WHERE USR_ID = >>USR_ID");
                            sel.Fields.Add("USR_ID", USR_ID);
                            EY_ID = sel.ReturnScalar(pTransaction);
                        }
                        else
                        {
                            EY_ID = TYPEUSERID;
                        }

                        c = new InsertCommand("CARDIMAGESXAPPSXELDERLIES");
                        c.Fields.Add("USR_ID", USR_ID);
                        c.Fields.Add("CI_ID", CI_ID);
                        c.Fields.Add("ISS_ID", APP_ISS_ID);
                        c.Fields.Add("APP_ID", APP_ID);
                        // The type-specific rows always use CIAPP_SEQNBR 1, while the main rows
                        // use seqnbr.
                        c.Fields.Add("CIAPP_SEQNBR", 1);
                        c.Fields.Add("EY_ID", EY_ID);
                        c.Fields.Add("CIAPPEY_STATUS", "A");
                        c.Fields.Add("CIAPPEY_REGDATE", now);
                        c.Fields.Add("CIAPPEY_REGUSER", REGUSER);
                        c.Execute(pTransaction);
                    }
                    else if (typeCard == InsertCardType.Handicapped)
                    {
                        object HC_ID = 0;
                        if (TYPEUSERID == -1)
                        {
                            var sel = new SelectCommand("SELECT HC_ID FROM HANDICAPPED WHERE USR_ID = >>USR_ID");
                            sel.Fields.Add("USR_ID", USR_ID);
                            HC_ID = sel.ReturnScalar(pTransaction);
                        }
                        else
                        {
                            HC_ID = TYPEUSERID;
                        }

                        c = new InsertCommand("CARDIMAGESXAPPSXHANDICAPPED");
                        c.Fields.Add("USR_ID", USR_ID);
                        c.Fields.Add("CI_ID", CI_ID);
                        c.Fields.Add("ISS_ID", APP_ISS_ID);
                        c.Fields.Add("APP_ID", APP_ID);
                        c.Fields.Add("CIAPP_SEQNBR", 1);
                        c.Fields.Add("HC_ID", HC_ID);
                        c.Fields.Add("CIAPPHC_STATUS", "A");
                        c.Fields.Add("CIAPPHC_REGDATE", now);
                        c.Fields.Add("CIAPPHC_REGUSER", REGUSER);
                        c.Execute(pTransaction);
                    }
                    else if (typeCard == InsertCardType.RechargeInfo)
                    {
                        object RI_ID = 0;
                        if (TYPEUSERID == -1)
                        {
                            var sel = new SelectCommand("SELECT RI_ID FROM RECHARGEINFO WHERE USR_ID = >>USR_ID");
                            sel.Fields.Add("USR_ID", USR_ID);
                            RI_ID = sel.ReturnScalar(pTransaction);
                        }
                        else
                        {
                            RI_ID = TYPEUSERID;
                        }

                        c = new InsertCommand("CARDIMAGESXAPPSXRECHARGEINFO");
                        c.Fields.Add("USR_ID", USR_ID);
                        c.Fields.Add("CI_ID", CI_ID);
                        c.Fields.Add("ISS_ID", APP_ISS_ID);
                        c.Fields.Add("APP_ID", APP_ID);
                        c.Fields.Add("CIAPP_SEQNBR", 1);
                        c.Fields.Add("RI_ID", RI_ID);
                        c.Fields.Add("CIAPPRI_STATUS", "A");
                        c.Fields.Add("CIAPPRI_REGDATE", now);
                        c.Fields.Add("CIAPPRI_REGUSER", REGUSER);
                        c.Execute(pTransaction);
                    }
                    else if ((typeCard == InsertCardType.Student) || (typeCard == InsertCardType.Professor))
                    {
                        // Student and Professor cards share the STUDENTS lookup and the
                        // CARDIMAGESXAPPSXSTUDENTS table.
                        object STU_ID = 0;
                        if (TYPEUSERID == -1)
                        {
                            var sel = new SelectCommand("SELECT STU_ID FROM STUDENTS WHERE USR_ID = >>USR_ID");
                            sel.Fields.Add("USR_ID", USR_ID);
                            STU_ID = sel.ReturnScalar(pTransaction);
                        }
                        else
                        {
                            STU_ID = TYPEUSERID;
                        }

                        c = new InsertCommand("CARDIMAGESXAPPSXSTUDENTS");
                        c.Fields.Add("USR_ID", USR_ID);
                        c.Fields.Add("CI_ID", CI_ID);
                        c.Fields.Add("ISS_ID", APP_ISS_ID);
                        c.Fields.Add("APP_ID", APP_ID);
                        c.Fields.Add("CIAPP_SEQNBR", 1);
                        c.Fields.Add("STU_ID", STU_ID);
                        c.Fields.Add("CIAPPSTU_STATUS", "A");
                        c.Fields.Add("CIAPPSTU_REGDATE", now);
                        c.Fields.Add("CIAPPSTU_REGUSER", REGUSER);
                        c.Execute(pTransaction);
                    }
                    else if (typeCard == InsertCardType.Personnel)
                    {
                        // This lookup takes any PERSONNEL row for the user, while the earlier
                        // AF_ID branch required PRS_STATUS 'A'.
                        object PRS_ID = 0;
                        if (TYPEUSERID == -1)
                        {
                            var sel = new SelectCommand("SELECT PRS_ID FROM PERSONNEL WHERE USR_ID = >>USR_ID");
                            sel.Fields.Add("USR_ID", USR_ID);
                            PRS_ID = sel.ReturnScalar(pTransaction);
                        }
                        else
                        {
                            PRS_ID = TYPEUSERID;
                        }

                        c = new InsertCommand("CARDIMAGESXAPPSXPERSONNEL");
                        c.Fields.Add("USR_ID", USR_ID);
                        c.Fields.Add("CI_ID", CI_ID);
                        c.Fields.Add("ISS_ID", APP_ISS_ID);
                        c.Fields.Add("APP_ID", APP_ID);
                        c.Fields.Add("CIAPP_SEQNBR", 1);
                        c.Fields.Add("PRS_ID", PRS_ID);
                        c.Fields.Add("CIAPPPRS_STATUS", "A");
                        c.Fields.Add("CIAPPPRS_REGDATE", now);
                        c.Fields.Add("CIAPPPRS_REGUSER", REGUSER);
                        c.Execute(pTransaction);
                    }
                    else if (typeCard == InsertCardType.SystemUser)
                    {
                        object SU_ID = 0;
                        if (TYPEUSERID == -1)
                        {
                            var sel = new SelectCommand("SELECT SU_ID FROM SYSTEMUSERS WHERE USR_ID = >>USR_ID");
                            sel.Fields.Add("USR_ID", USR_ID);
                            SU_ID = sel.ReturnScalar(pTransaction);
                        }
                        else
                        {
                            SU_ID = TYPEUSERID;
                        }

                        c = new InsertCommand("CARDIMAGESXAPPSXSYSTEMUSERS");
                        c.Fields.Add("USR_ID", USR_ID);
                        c.Fields.Add("CI_ID", CI_ID);
                        c.Fields.Add("ISS_ID", APP_ISS_ID);
                        c.Fields.Add("APP_ID", APP_ID);
                        c.Fields.Add("CIAPP_SEQNBR", 1);
                        c.Fields.Add("SU_ID", SU_ID);
                        c.Fields.Add("CIAPPSU_STATUS", "A");
                        c.Fields.Add("CIAPPSU_REGDATE", now);
                        c.Fields.Add("CIAPPSU_REGUSER", REGUSER);
                        c.Execute(pTransaction);
                    }

                    #endregion CARDIMAGESXAPPSXSPECIFICUSERS

                    #region CARDSXAPPSXLINEMASTER

                    // A null lineMasters list skips this section. Each line master adds one
                    // card-side row and one image-side row.
                    if (!(cardApplication.lineMasters == null))
                    {
                        foreach (LineMaster lm in cardApplication.lineMasters)
                        {
                            c = new InsertCommand("CARDSXAPPSXLINEMT");
                            c.Fields.Add("ISS_ID", ISS_ID);
                            c.Fields.Add("CD_ID", CD_ID);
                            c.Fields.Add("CRD_SNR", CRD_SNR);
                            c.Fields.Add("USR_ID", USR_ID);
                            c.Fields.Add("CI_ID", CI_ID);
                            // On the card side, APP_ISS_ID is the GENERAL ISS_ID, while the
                            // image-side row below uses the application's issuer.
                            c.Fields.Add("APP_ISS_ID", ecsID);
                            c.Fields.Add("APP_ID", APP_ID);
                            c.Fields.Add("CIAPP_SEQNBR", seqnbr);
                            c.Fields.Add("LM_ID", lm.LM_ID);
                            // Card-side line master numbers run from 1 and keep rising across
                            // applications and across any line groups written before them. The
                            // image-side CIAPPLM_SEQNBR is always 1.
                            c.Fields.Add("CRDAPPLM_SEQNBR", seqnbrlinems);
                            c.Fields.Add("CRDAPPLM_STATUS", "T"); //Tratativo Receber
                            c.Fields.Add("CRDAPPLM_REGDATE", now);
                            c.Fields.Add("CRDAPPLM_REGUSER", REGUSER);
                            c.Execute(pTransaction);

                            c = new InsertCommand("CARDIMAGESXAPPSXLINEMT");
                            c.Fields.Add("USR_ID", USR_ID);
                            c.Fields.Add("CI_ID", CI_ID);
                            c.Fields.Add("ISS_ID", APP_ISS_ID);
                            c.Fields.Add("APP_ID", APP_ID);
                            c.Fields.Add("CIAPP_SEQNBR", seqnbr);
                            c.Fields.Add("LM_ID", lm.LM_ID);
                            c.Fields.Add("CIAPPLM_SEQNBR", 1);
                            c.Fields.Add("CIAPPLM_STATUS", "A");
                            c.Fields.Add("CIAPPLM_REGDATE", now);
                            c.Fields.Add("CIAPPLM_REGUSER", REGUSER);
                            c.Execute(pTransaction);
                            seqnbrlinems++;
                        }
                    }

                    #endregion CARDSXAPPSXLINEMASTER

                    #region CARDSXAPPSXLINEGROUPS

                    if (!(cardApplication.lineGroups == null))
                    {
                        // Line group numbering restarts at 0 for each application that has line
                        // groups. Both the card-side and image-side rows share that number. Any
                        // later line masters continue from where the groups stopped.
                        seqnbrlinems = 0;
                        foreach (LineGroups lg in cardApplication.lineGroups)
                        {
                            c = new InsertCommand("CARDSXAPPSXLINEGROUPS");
                            c.Fields.Add("ISS_ID", ISS_ID);
                            c.Fields.Add("CD_ID", CD_ID);
                            c.Fields.Add("CRD_SNR", CRD_SNR);
                            c.Fields.Add("USR_ID", USR_ID);
                            c.Fields.Add("CI_ID", CI_ID);
                            c.Fields.Add("APP_ISS_ID", ecsID);
                            c.Fields.Add("APP_ID", APP_ID);
                            c.Fields.Add("CIAPP_SEQNBR", seqnbr);
                            c.Fields.Add("LG_ID", lg.LG_ID);
                            c.Fields.Add("CRDAPPLG_SEQNBR", seqnbrlinems);
                            c.Fields.Add("CRDAPPLG_STATUS", "T");
                            c.Fields.Add("CRDAPPLG_REGDATE", now);
                            c.Fields.Add("CRDAPPLG_REGUSER", REGUSER);
                            c.Execute(pTransaction);

                            c = new InsertCommand("CARDIMAGESXAPPSXLINEGROUPS");
                            c.Fields.Add("USR_ID", USR_ID);
                            c.Fields.Add("CI_ID", CI_ID);
                            c.Fields.Add("ISS_ID", APP_ISS_ID);
                            c.Fields.Add("APP_ID", APP_ID);
                            c.Fields.Add("CIAPP_SEQNBR", seqnbr);
                            c.Fields.Add("LG_ID", lg.LG_ID);
                            c.Fields.Add("CIAPPLG_SEQNBR", seqnbrlinems);
                            c.Fields.Add("CIAPPLG_STATUS", "A");
                            c.Fields.Add("CIAPPLG_REGDATE", now);
                            c.Fields.Add("CIAPPLG_REGUSER", REGUSER);
                            c.Execute(pTransaction);
                            seqnbrlinems++;
                        }
                    }

                    #endregion CARDSXAPPSXLINEGROUPS
                }

                // A value of "1" unlocks only cards where isSecondCard is set. A value of "2"
                // unlocks only cards where it is not set. Any other value leaves the card as
                // inserted.
                string confirmreceive = Settings.ReturnSPValue("CONFIRMRECEIVECARD");

                if (confirmreceive == "1")
                {
                    if (isSecondCard)
                    {
                        // The LockedCard is loaded by the new card's key within the same
                        // transaction, so the unlock is committed or rolled back with the insert.
                        LockedCard Locked = new LockedCard(ISS_ID, CD_ID, CRD_SNR, pTransaction);
                        Locked.Unlock(REGUSER, pTransaction);
                    }
                }

                if (confirmreceive == "2")
                {
                    if (!isSecondCard)
                    {
                        LockedCard Locked = new LockedCard(ISS_ID, CD_ID, CRD_SNR, pTransaction);
                        Locked.Unlock(REGUSER, pTransaction);
                    }
                }

                // Commits only when this method opened the transaction. A caller-supplied
                // transaction stays open for the caller.
                if (!CreatedTransaction)
                {
                    pTransaction.Commit();
                }

                // Uses the same padded widths as the check-digit input. For example, issuer 1,
                // card type 3, serial 42 and digit 7 give "01.03.00000042-7".
                return string.Format("{0:00}.{1:00}.{2:00000000}-{3:0}", ISS_ID, CD_ID, CRD_SNR, chkdgt);
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction opened here. Every error, including the already
                // wrapped sequence error, is rethrown inside a CYREVIAException.
                if (!CreatedTransaction)
                    pTransaction.Rollback();
                throw new CYREVIAException("Erro ao inserir um Cartão", ex);
            }
        }

        #endregion
    }
}
