/*
 * Registers a new card for a user inside one database transaction and returns its formatted card
 * number. The card image row goes in first, then the card row, then the card-user link. Next, for
 * each requested application, it writes an application row on the image side, a matching row on
 * the card side, and optionally a row tied to the holder type, plus its line-master and line-group
 * links. Settings from a card template are merged with the caller's values, and sentinel values (0
 * or -1) mean "not supplied". The method commits or rolls back only a transaction it created
 * itself; a transaction passed in is left for the caller to finish.
 */
using System;
using System.Data;
using System.Web;
using System.Drawing.Drawing2D;
using System.Web.UI;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.Framework.DataBase;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace CYREVIA.Mercury.Library.Class
{
	public partial class Card : CYREVIA.Mercury.Library.Base.Object
	{             
        /// <summary>
        /// Inserts one card and all its per-application rows, returning "ISS.CD.SERIAL-CHECK". The
        /// caller may pass a transaction, in which case every insert joins it and the caller
        /// decides commit or rollback; with null a new one is created and finished here.
        /// paramCRD_SNR of -1 asks for a sequence-generated serial; any other value is used as the
        /// serial. TYPEUSERID of -1 makes each holder-type branch look its id up by USR_ID instead.
        /// Every failure, including a nested one, surfaces as a CYREVIAException.
        /// </summary>
        public static string Add(int pHLR_ID, InsertCardType typeCard, decimal USR_ID, string REGUSER, decimal CD_ID, decimal CTY_ID, CardApplication[] cardApplications, decimal TYPEUSERID, Transaction pTransaction, double paramCRD_SNR)
        {
                // Taken once so that every row written by this call carries the same registration
                // timestamp. The validity-start defaults further down use a fresh DateTime.Now
                // instead, so they can differ slightly from this value.
                System.DateTime REGDATE = System.DateTime.Now;
                // The flag ends up false only when this method built the transaction itself. Both
                // the commit and the rollback below are guarded by !usePrivateTransaction, so a
                // caller-supplied transaction is never committed or rolled back here.
                bool usePrivateTransaction = true;
                if (pTransaction == null)
                {
                    // A null transaction means nothing is open yet, so one is opened on a fresh
                    // database from DataBase.Instance. That is why this method must also close it
                    // with Commit or Rollback.
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                    usePrivateTransaction = false;
                }

                // The whole sequence of inserts sits in one try block so that a failure at any
                // step reaches the single catch below. There an owned transaction is rolled back
                // and the error is wrapped.
                try
                {
                    // USR_ID is passed as a filter parameter to Max.NextValue, so the next CI_ID
                    // is requested for this user's rows of CARDIMAGES. It runs inside the same
                    // transaction as the insert that follows.
                    System.Collections.Generic.List<DBItem> sqlMaxParams = new System.Collections.Generic.List<DBItem>();
                    sqlMaxParams.Add(new DBItem("USR_ID", USR_ID, ItemType.Integer));
                    decimal CI_ID = Max.NextValue("CARDIMAGES", "CI_ID", pTransaction, sqlMaxParams);

                    // The image row is created first because CI_ID links it to the CARDSXUSERS
                    // row, the per-application rows and the line rows written later. pHLR_ID is
                    // stored as CI_HLSID.
                    InsertCommand command = new InsertCommand("CARDIMAGES");
                    command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                    command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                    command.Fields.Add("CD_ID", CD_ID, ItemType.Integer);
                    command.Fields.Add("CTY_ID", CTY_ID, ItemType.Integer);
                    command.Fields.Add("CI_STATUS", "A", ItemType.String);
                    command.Fields.Add("CI_REGDATE", REGDATE, ItemType.Date);
                    command.Fields.Add("CI_REGUSER", REGUSER, ItemType.String);
                    command.Fields.Add("CI_HLSID", pHLR_ID, ItemType.Integer);
                    // Each Execute runs against pTransaction, so nothing is visible outside the
                    // transaction until the final commit. With a caller-supplied transaction, it
                    // stays invisible until the caller commits.
                    command.Execute(pTransaction);

                    //Generate CRD_SNR

                    decimal ISS_ID = System.Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));

                    // The serial sequence is chosen per card design, e.g. CD_ID 7 gives the
                    // sequence name "SEQ_CRDSNR_7". ISS_ID, read from the GENERAL setting just
                    // above, is the issuer part of the card key and of the returned number.
                    string sequenceCtrl = "SEQ_CRDSNR_" + CD_ID;
                    decimal CRD_SNR = new decimal(0);

					// -1 is the sentinel for "generate a serial". Any other value is taken as the
					// serial as given.
					if (paramCRD_SNR == -1)
					{
						try
						{
							// A failure in SequenceControl.NextValue is wrapped here with its own
							// message. The outer catch wraps it a second time, so callers see it
							// as the inner exception of the general card-insert error.
							CRD_SNR = SequenceControl.NextValue(sequenceCtrl);
						}
						catch (System.Exception e)
						{
							throw new CYREVIAException("Erro ao retornar a sequence do cartão", e);
						}
					}
					else
					{
						// With a caller-supplied serial, updateCardStosk is also called with that
						// serial and CD_ID. The generated-serial path does not make this call.
						CRD_SNR = System.Convert.ToDecimal(paramCRD_SNR);                        
						updateCardStosk(Convert.ToDouble(CRD_SNR), CD_ID);
					}	

                    //Insert into CARDS
                    int CRD_CHKDG = Module11.Execute("947" + String.Format("{0:00}{1:00}{2:00000000}", ISS_ID, CD_ID, CRD_SNR));
                    // Before this insert, CRD_CHKDG is computed by Module11.Execute over "947"
                    // followed by ISS_ID as two digits, CD_ID as two digits and CRD_SNR as eight
                    // digits. For example, ISS_ID 3, CD_ID 7 and serial 125 give the input
                    // "9470307" + "00000125". These formats set minimum widths only, so longer
                    // values are not cut off.
                    command = new InsertCommand("CARDS");
                    command.Fields.Add("ISS_ID", ISS_ID, ItemType.Integer);
                    command.Fields.Add("CD_ID", CD_ID, ItemType.Integer);
                    command.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Integer);
                    command.Fields.Add("CTY_ID", CTY_ID, ItemType.Integer);
                    command.Fields.Add("CRD_CHKDG", CRD_CHKDG, ItemType.Integer);
                    command.Fields.Add("CRD_CERTIFICATE", 0, ItemType.Integer);
                    // The card key is ISS_ID, CD_ID and CRD_SNR. The same three values are
                    // repeated in CARDSXUSERS, CARDSXUSERSXAPPLICATIONS and the card-side line
                    // tables so those rows point back to this one.
                    command.Fields.Add("CRD_STATUS", "T", ItemType.String); //Teste                    
                    command.Fields.Add("CRD_REGDATE", REGDATE, ItemType.Date);
                    command.Fields.Add("CRD_REGUSER", REGUSER, ItemType.String);
                    command.Execute(pTransaction);

                    //Generate CRDJOBNBRs                        
                    System.DateTime dt0 = new System.DateTime(2002, 12, 31);
                    // dateBase is a fixed day number, and currentDate below is today's day number.
                    // Their difference is a day count since that base, used as the trailing part
                    // of a job number.
                    int dateBase = System.Convert.ToInt32(dt0.ToOADate());

                    System.DateTime dt = System.DateTime.Now;
                    // The time of day is dropped so that ToOADate returns a whole day number.
                    // Convert.ToInt32 then has no fraction to round.
                    dt = new System.DateTime(dt.Year, dt.Month, dt.Day);
                    int currentDate = System.Convert.ToInt32(dt.ToOADate());

                    // The string "0" is the "no job number" marker. It is checked before the
                    // CARDSXUSERS insert, where the column is left out entirely.
                    string CRDUSR_JOBNBR = "0";
                    // PRV_ID stays -1 unless the Elders lookup below succeeds. The -1 later keeps
                    // PRV_ID out of the CARDSXUSERSXAPPLICATIONS rows.
                    decimal PRV_ID = new decimal(-1);

                    if (typeCard == InsertCardType.Elders)
                    {
                        try //Put inside try because in a hypothetical (but very possible) situation where field PRV_ID is not filled, card registration will fail
                        {
                            // The query is parameterised with USR_ID as a decimal parameter. It
                            // runs inside the current transaction.
                            CYREVIA.Framework.DataBase.SqlQuery commandSql = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "SELECT PRV_ID FROM ELDERLIES WHERE USR_ID = >>USR_ID");

                            IDataParameter parameter = commandSql.DataBase.CreateParameter();
                            parameter.DbType = DbType.Decimal;
                            parameter.ParameterName = "USR_ID";
                            parameter.Value = USR_ID;
                            commandSql.Parameters.Add(parameter);
                            commandSql.ParseQuery();

                            // ExecuteScalar yields null when no row comes back, and
                            // Convert.ToDecimal(null) returns 0, so a missing elderly record still
                            // produces a job number built from PRV_ID 0. A DBNull value instead
                            // throws, and the empty catch then leaves PRV_ID at -1 and the job
                            // number at "0".
                            object elderlyCardJobNbr = commandSql.ExecuteScalar();
                            PRV_ID = System.Convert.ToDecimal(elderlyCardJobNbr);
                            // The job number is PRV_ID + 900000 padded to six digits, followed by
                            // the day count padded to four. For example, PRV_ID 12 and a day count
                            // of 1500 give "900012" + "1500" = "9000121500". Widths are minimums,
                            // so a day count above 9999 adds digits.
                            CRDUSR_JOBNBR = String.Format("{0:000000}{1:0000}", PRV_ID + 900000, currentDate - dateBase);
                        }
                        catch { }
                    }
                    // This test runs after the Elders block, so when isSecondCard holds, its job
                    // number replaces any Elders value. The format is TPS_ID + 70000 in at least
                    // five digits followed by the four-digit day count. PRV_ID keeps whatever the
                    // Elders block set.
                    if (isSecondCard)
                    {
                        CRDUSR_JOBNBR = String.Format("{0:00000}{1:0000}", TPS_ID + 70000, currentDate - dateBase);
                    }

                    command = new InsertCommand("CARDSXUSERS");
                    command.Fields.Add("ISS_ID", ISS_ID, ItemType.Integer);
                    command.Fields.Add("CD_ID", CD_ID, ItemType.Integer);
                    command.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Integer);
                    command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                    command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                    // The job number string is turned back into a decimal for an integer column.
                    // It is only written when one of the two branches above produced it.
                    if (CRDUSR_JOBNBR != "0")
                        command.Fields.Add("CRDUSR_JOBNBR", Convert.ToDecimal(CRDUSR_JOBNBR), ItemType.Integer);
                    command.Fields.Add("CRDUSR_STATUS", "T", ItemType.String);
                    command.Fields.Add("CRDUSR_REGDATE", REGDATE, ItemType.Date);
                    command.Fields.Add("CRDUSR_REGUSER", REGUSER, ItemType.String);
                    command.Fields.Add("CRDUSR_PRNSTATUS", "N", ItemType.String);
                    command.Execute(pTransaction);

                    //Insert into CARDIMAGESXAPPLICATIONS and CARDSXUSRxAPPLICATIONS + Additional Tables for extra info
                    int SEQIMGAPP = 1;
                    int SEQCRDAPP = 1;
                    // APPISSID is read from the same GENERAL setting as ISS_ID. It is used only as
                    // APP_ISS_ID in the card-side line tables, whereas the image-side and main
                    // application rows use ISSUEPOINTID.
                    decimal APPISSID = System.Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL")); //New APPISSID = General Setting

                    // An empty array still writes the card, image and card-user rows but no
                    // application rows. A null array throws at the foreach, and that exception
                    // goes to the outer catch.
                    foreach (CardApplication cardApplication in cardApplications)
                    {
                        // These start from the caller's application and are overwritten only if
                        // the template row is read successfully.
                        decimal ISSUEPOINTID = cardApplication.ISS_ID;
                        decimal APP_ID = cardApplication.APP_ID;

                        decimal VP_ID = new decimal(0);

                        // DBNull in these holders means "do not write this column". dailylimit
                        // starts at 0 instead, so even without a template it is written to the
                        // card-side row.
                        object put_uid = System.DBNull.Value;
                        object transationgroup = System.DBNull.Value;
                        object validitytype = System.DBNull.Value;                        
                        object dailylimit = 0;
                        object CTA_PERUSELIMIT = System.DBNull.Value;
                        object CTA_VALDATEQTY = System.DBNull.Value;
                        // The template lookup may fail in any way, such as a missing or malformed
                        // row. The catch then rebuilds the six optional values from the caller's
                        // data alone. ISSUEPOINTID, APP_ID or VP_ID may already hold template
                        // values if the failure happened after they were assigned.
                        try
                        {
                            //Treat for white wcards and replace by the Cards Templates values
                            String SQLQryCardSettings = QUERYCARDTEMPLATESXAPPLICATIONS;
                            
                            // Without a template id, the base query is filtered only by APP_ID.
                            // With one, CTE_ID narrows it further, and its parameter is bound
                            // under the same condition on the line after next.
                            if(cardApplication.CTE_ID != 0)
                                SQLQryCardSettings += " AND CTE_ID = >>CTE_ID ";


                            SelectCommand cardSettingsCommand = new SelectCommand(SQLQryCardSettings);
                            cardSettingsCommand.Fields.Add("APP_ID", APP_ID, ItemType.Integer);
                            if (cardApplication.CTE_ID != 0) cardSettingsCommand.Fields.Add("CTE_ID", cardApplication.CTE_ID, ItemType.Integer);
                            DataRow cardConf = cardSettingsCommand.ReturnDataRow(pTransaction);

                            // Going through ToString means a DBNull column becomes an empty
                            // string. Convert.ToDecimal then throws a FormatException, which sends
                            // control to the catch path.
                            ISSUEPOINTID = System.Convert.ToDecimal(cardConf["ISS_ID"].ToString());
                            APP_ID = System.Convert.ToDecimal(cardConf["APP_ID"].ToString());
                            VP_ID = new decimal(0);

                            // A template without VP_ID marks the application with VP_ID -1. That
                            // value later suppresses the CRDUSRAPP validity dates. A template with
                            // VP_ID, or a failed lookup that leaves VP_ID at 0, lets those dates
                            // be written.
                            object haveSubsidy = cardConf["VP_ID"];
                            if (haveSubsidy == System.DBNull.Value)
                            {
                                //Combo
                                VP_ID = new decimal(-1);
                            }
                            else
                            {
                                VP_ID = Convert.ToDecimal(haveSubsidy);
                            }

                            // Caller values win unless they hold the "unset" sentinel, in which
                            // case the template column is used. TG_ID, VT_ID, PERUSELIMIT and
                            // VALDATEQTY treat 0 as unset; PUT_ID and DS_ID treat -1 as unset.
                            // Template columns may themselves be DBNull, which then suppresses the
                            // column in the inserts.
                            transationgroup = cardApplication.TG_ID == new decimal(0) ? cardConf["TG_ID"] : cardApplication.TG_ID;
                            put_uid = cardApplication.PUT_ID == new decimal(-1) ? cardConf["PUT_ID"] : cardApplication.PUT_ID;                            
                            validitytype = cardApplication.VT_ID == new decimal(0) ? cardConf["VT_ID"] : cardApplication.VT_ID;
                            dailylimit = cardApplication.DS_ID == new decimal(-1) ? cardConf["DS_ID"] : cardApplication.DS_ID;
                            CTA_PERUSELIMIT = cardApplication.PERUSELIMIT == new decimal(0) ? cardConf["CTA_PERUSELIMIT"] : cardApplication.PERUSELIMIT;
                            CTA_VALDATEQTY = cardApplication.VALDATEQTY == new decimal(0) ? cardConf["CTA_VALDATEQTY"] : cardApplication.VALDATEQTY;
                        }
                        catch (Exception x)
                        {
                            // The same sentinel rules apply with no template to fall back on.
                            // Unset values become DBNull, except an unset DS_ID, which becomes 0.
                            transationgroup = cardApplication.TG_ID == new decimal(0) ? System.DBNull.Value : (object)cardApplication.TG_ID;
                            put_uid = cardApplication.PUT_ID == new decimal(-1) ? System.DBNull.Value : (object)cardApplication.PUT_ID;
                            validitytype = cardApplication.VT_ID == new decimal(0) ? System.DBNull.Value : (object)cardApplication.VT_ID;                            
                            dailylimit = cardApplication.DS_ID == new decimal(-1) ? (object)0 : cardApplication.DS_ID;
                            CTA_PERUSELIMIT = cardApplication.PERUSELIMIT == new decimal(0) ? System.DBNull.Value : (object)cardApplication.PERUSELIMIT;
                            CTA_VALDATEQTY = cardApplication.VALDATEQTY == new decimal(0) ? System.DBNull.Value : (object)cardApplication.VALDATEQTY;
                        }

                        // The image-side application row is keyed by USR_ID, CI_ID, ISSUEPOINTID,
                        // APP_ID and CIAPP_SEQNBR. The holder-type and line tables below repeat
                        // that key.
                        command = new InsertCommand("CARDIMAGESXAPPLICATIONS");
                        command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                        command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                        command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                        command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                                              
                        command.Fields.Add("CIAPP_SEQNBR", SEQCRDAPP, ItemType.Integer);
                        // Here a value is written only if it is neither DBNull nor its "unset"
                        // sentinel. A template that itself stores 0 for TG_ID or -1 for PUT_ID
                        // therefore leaves the column empty on this row. The card-side row below
                        // writes it anyway.
                        if (transationgroup != System.DBNull.Value && System.Convert.ToDecimal(transationgroup) != new decimal(0))
                            command.Fields.Add("TG_ID", transationgroup, ItemType.Integer);
                        if (put_uid != System.DBNull.Value && System.Convert.ToDecimal(put_uid) != new decimal(-1))
                            command.Fields.Add("PUT_ID", put_uid, ItemType.Integer);
                        if (validitytype != System.DBNull.Value && System.Convert.ToDecimal(validitytype) != new decimal(0))
                            command.Fields.Add("VT_ID", validitytype, ItemType.Integer);
                        if (dailylimit != System.DBNull.Value && System.Convert.ToDecimal(dailylimit) != new decimal(-1))
                                command.Fields.Add("DS_ID", dailylimit, ItemType.Integer);
                        
                        // The four branches cover every combination of the two dates, with
                        // DateTime.MinValue meaning "not given". With neither date, the start is
                        // set to now and no end is written. With only one date, only that column
                        // is written. With both, both are written.
                        if (cardApplication.dtBegin == System.DateTime.MinValue && cardApplication.dtEnd == System.DateTime.MinValue)
                                    command.Fields.Add("CIAPP_VALSTADATE", System.DateTime.Now, ItemType.Date);
                        else if (cardApplication.dtBegin != System.DateTime.MinValue && cardApplication.dtEnd == System.DateTime.MinValue)
                        {
                                    command.Fields.Add("CIAPP_VALSTADATE", cardApplication.dtBegin, ItemType.Date);
                        }
                        else if (cardApplication.dtBegin == System.DateTime.MinValue && cardApplication.dtEnd != System.DateTime.MinValue)
                        {
                                    command.Fields.Add("CIAPP_VALENDDATE", cardApplication.dtEnd, ItemType.Date);
                        }
                        else if (cardApplication.dtBegin != System.DateTime.MinValue && cardApplication.dtEnd != System.DateTime.MinValue)
                        {
                            command.Fields.Add("CIAPP_VALSTADATE", cardApplication.dtBegin, ItemType.Date);
                            command.Fields.Add("CIAPP_VALENDDATE", cardApplication.dtEnd, ItemType.Date);
                        }
                                


                        // Limits are written whenever a value exists, with no sentinel comparison
                        // on this row.
                        if (CTA_PERUSELIMIT != System.DBNull.Value)
                            command.Fields.Add("CIAPP_PERUSELIMIT", CTA_PERUSELIMIT, ItemType.Integer);
                        if (CTA_VALDATEQTY != System.DBNull.Value)
                            command.Fields.Add("CIAPP_VALDATEQTY", CTA_VALDATEQTY, ItemType.Integer);
                        command.Fields.Add("CIAPP_STATUS", "A", ItemType.String);
                        command.Fields.Add("CIAPP_REGDATE", REGDATE, ItemType.Date);
                        command.Fields.Add("CIAPP_REGUSER", REGUSER, ItemType.String);
                        command.Execute(pTransaction);

                        // The card-side application row repeats the card key plus the image key.
                        // APP_ISS_ID carries ISSUEPOINTID, so the two rows line up per
                        // application.
                        command = new InsertCommand("CARDSXUSERSXAPPLICATIONS");
                        command.Fields.Add("ISS_ID", ISS_ID, ItemType.Integer);
                        command.Fields.Add("CD_ID", CD_ID, ItemType.Integer);
                        command.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Integer);
                        command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                        command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                        command.Fields.Add("APP_ISS_ID", ISSUEPOINTID, ItemType.Integer);
                        command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);
                        command.Fields.Add("CIAPP_SEQNBR", SEQCRDAPP, ItemType.Integer);
                        // Only DBNull is filtered here, so a sentinel value coming from the
                        // template is still written. Likewise dailylimit 0 from the catch path is
                        // written as DS_ID.
                        if (transationgroup != System.DBNull.Value)
                            command.Fields.Add("TG_ID", transationgroup, ItemType.Integer);
                        if (put_uid != System.DBNull.Value)
                            command.Fields.Add("PUT_ID", put_uid, ItemType.Integer);
                        if (validitytype != System.DBNull.Value)
                            command.Fields.Add("VT_ID", validitytype, ItemType.Integer);
                        if (dailylimit != System.DBNull.Value)
                            command.Fields.Add("DS_ID", dailylimit, ItemType.Integer);
                        if (CTA_PERUSELIMIT != System.DBNull.Value)
                            command.Fields.Add("CRDUSRAPP_PERUSELIMIT", CTA_PERUSELIMIT, ItemType.Integer);
                        if (CTA_VALDATEQTY != System.DBNull.Value)
                            command.Fields.Add("CRDUSRAPP_VALDATEQTY", CTA_VALDATEQTY, ItemType.Integer);
                        // PRV_ID reaches this row only when the Elders lookup succeeded. Because
                        // typeCard has a single value, this and the Student branch below never
                        // both add PRV_ID.
                        if (PRV_ID != new decimal(-1))
                            command.Fields.Add("PRV_ID", PRV_ID, ItemType.Integer);
                        if (typeCard == InsertCardType.Personnel)
                        {
                            object personnelId = 0;
                            // With TYPEUSERID -1, the personnel id is looked up by USR_ID among
                            // rows with PRS_STATUS 'A'. A null result is converted to 0 and passed
                            // to the Personnel constructor.
                            if (TYPEUSERID == new decimal(-1))
                            {
                                SqlQuery queryTypeUser = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "SELECT PRS_ID FROM PERSONNEL WHERE USR_ID = >>USR_ID AND PRS_STATUS = 'A'");
                                IDataParameter parameter = queryTypeUser.DataBase.CreateParameter();
                                parameter.DbType = DbType.Decimal;
                                parameter.ParameterName = "USR_ID";
                                parameter.Value = USR_ID;
                                queryTypeUser.Parameters.Add(parameter);
                                queryTypeUser.ParseQuery();
                                personnelId = queryTypeUser.ExecuteScalar();                                
                            }
                            else
                            {
                                personnelId = TYPEUSERID;
                            }
                            
                            // The Personnel object supplies TP_ID, PRS_ID and PRS_HRID for this
                            // row, so its constructor runs once per application.
                            Personnel personnel = new Personnel(Convert.ToDecimal(personnelId));

                            command.Fields.Add("TP_ID", personnel.TP_ID, ItemType.Integer);
                            command.Fields.Add("PRS_ID", personnel.PRS_ID, ItemType.Integer);
                            command.Fields.Add("PRS_HRID", personnel.PRS_HRID, ItemType.String);

                            // Get Personnel position from most power function
                            SelectCommand selectCommand = new SelectCommand("SELECT PRST_ID FROM PERSONNELFUNCTIONS WHERE PF_ID IN (SELECT PF_ID FROM PERSONNELXPRSFCTS WHERE PRS_ID = >>PRS_ID)");
                            // The query takes PRST_ID from the functions linked to this person,
                            // and its scalar result is stored as PRST_ID. A null result converts
                            // to 0.
                            selectCommand.Fields.Add("PRS_ID", personnel.PRS_ID, ItemType.Integer);
                            decimal PRST_ID = System.Convert.ToDecimal(selectCommand.ReturnScalar(pTransaction));
                            command.Fields.Add("PRST_ID", PRST_ID, ItemType.Integer);
                        }
                        if (typeCard == InsertCardType.Student)
                        {
                            object studentId = 0;
                            // Students are looked up only among STU_STATUS 'A' rows when no id is
                            // given. The Students object then provides PRV_ID for this row.
                            if (TYPEUSERID == new decimal(-1))
                            {
                                CYREVIA.Framework.DataBase.SqlQuery queryTypeUser = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, "SELECT STU_ID FROM STUDENTS WHERE USR_ID = >>USR_ID AND STU_STATUS = 'A'");
                                IDataParameter parameter = queryTypeUser.DataBase.CreateParameter();
                                parameter.DbType = DbType.Decimal;
                                parameter.ParameterName = "USR_ID";
                                parameter.Value = USR_ID;
                                queryTypeUser.Parameters.Add(parameter);
                                queryTypeUser.ParseQuery();
                                studentId = queryTypeUser.ExecuteScalar();
                            }
                            else
                            {
                                studentId = TYPEUSERID;
                            }

                            Students student = new Students(Convert.ToDecimal(studentId));

                            command.Fields.Add("PRV_ID", student.PRV_ID, ItemType.Integer);
                        }
                        // Validity dates on the card-side row follow the same four-way rule as on
                        // the image-side row. They are skipped entirely when the template had no
                        // VP_ID.
                        if (VP_ID != new decimal(-1))
                        {
                            if (cardApplication.dtBegin == System.DateTime.MinValue && cardApplication.dtEnd == System.DateTime.MinValue)
                                command.Fields.Add("CRDUSRAPP_VALSTADATE", System.DateTime.Now, ItemType.Date);
                            else if (cardApplication.dtBegin != System.DateTime.MinValue && cardApplication.dtEnd == System.DateTime.MinValue)
                            {
                                command.Fields.Add("CRDUSRAPP_VALSTADATE", cardApplication.dtBegin, ItemType.Date);
                            }
                            else if (cardApplication.dtBegin == System.DateTime.MinValue && cardApplication.dtEnd != System.DateTime.MinValue)
                            {
                                command.Fields.Add("CRDUSRAPP_VALENDDATE", cardApplication.dtEnd, ItemType.Date);
                            }
                            else if (cardApplication.dtBegin != System.DateTime.MinValue && cardApplication.dtEnd != System.DateTime.MinValue)
                            {
                                command.Fields.Add("CRDUSRAPP_VALSTADATE", cardApplication.dtBegin, ItemType.Date);
                                command.Fields.Add("CRDUSRAPP_VALENDDATE", cardApplication.dtEnd, ItemType.Date);
                            }
                            
                        }
                        command.Fields.Add("CRDUSRAPP_STATUS", "T", ItemType.String);
                        command.Fields.Add("CRDUSRAPP_REGDATE", REGDATE, ItemType.Date);
                        command.Fields.Add("CRDUSRAPP_REGUSER", REGUSER, ItemType.String);
                        command.Execute(pTransaction);

                        // After the card-side row, at most one extra holder-type row is written,
                        // chosen by typeCard. Card types not listed here get none. Each of these
                        // rows uses CIAPP_SEQNBR 1, which matches the value SEQCRDAPP keeps.
                        if (typeCard == InsertCardType.Elders)
                        {
                            object elderlyId = 0;
                            if (TYPEUSERID == new decimal(-1))
                            {
                                // A ReturnScalar result is inserted as EY_ID unchanged, without
                                // conversion.
                                SelectCommand selectCommand = new SelectCommand("SELECT EY_ID FROM ELDERLIES WHERE USR_ID = >>USR_ID");
                                selectCommand.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                elderlyId = selectCommand.ReturnScalar(pTransaction);
                            }
                            else
                            {
                                elderlyId = TYPEUSERID;
                            }

                            command = new InsertCommand("CARDIMAGESXAPPSXELDERLIES");
                            command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                            command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                            command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                            command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                            
                            command.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                            command.Fields.Add("EY_ID", elderlyId, ItemType.Integer);
                            command.Fields.Add("CIAPPEY_STATUS", "A", ItemType.String);
                            command.Fields.Add("CIAPPEY_REGDATE", REGDATE, ItemType.Date);
                            command.Fields.Add("CIAPPEY_REGUSER", REGUSER, ItemType.String);
                            command.Execute(pTransaction);
                        }
                        else if (typeCard == InsertCardType.Handicapped)
                        {
                            object handicappedId = 0;
                            if (TYPEUSERID == new decimal(-1))
                            {
                                // Same pattern as the Elders branch: a given TYPEUSERID is used
                                // directly, otherwise HC_ID is looked up by USR_ID.
                                SelectCommand selectCommand = new SelectCommand("SELECT HC_ID FROM HANDICAPPED WHERE USR_ID = >>USR_ID");
                                selectCommand.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                handicappedId = selectCommand.ReturnScalar(pTransaction);
                            }
                            else
                            {
                                handicappedId = TYPEUSERID;
                            }

                            command = new InsertCommand("CARDIMAGESXAPPSXHANDICAPPED");
                            command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                            command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                            command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                            command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                            
                            command.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                            command.Fields.Add("HC_ID", handicappedId, ItemType.Integer);
                            command.Fields.Add("CIAPPHC_STATUS", "A", ItemType.String);
                            command.Fields.Add("CIAPPHC_REGDATE", REGDATE, ItemType.Date);
                            command.Fields.Add("CIAPPHC_REGUSER", REGUSER, ItemType.String);
                            command.Execute(pTransaction);
                        }
                        else if (typeCard == InsertCardType.RechargeInfo)
                        {
                            object rechargeInfoId = 0;
                            if (TYPEUSERID == new decimal(-1))
                            {
                                // RI_ID is taken from RECHARGEINFO for this user unless TYPEUSERID
                                // supplies it.
                                SelectCommand selectCommand = new SelectCommand("SELECT RI_ID FROM RECHARGEINFO WHERE USR_ID = >>USR_ID");
                                selectCommand.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                rechargeInfoId = selectCommand.ReturnScalar(pTransaction);
                            }
                            else
                            {
                                rechargeInfoId = TYPEUSERID;
                            }

                            command = new InsertCommand("CARDIMAGESXAPPSXRECHARGEINFO");
                            command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                            command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                            command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                            command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);
                            command.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                            command.Fields.Add("RI_ID", rechargeInfoId, ItemType.Integer);
                            command.Fields.Add("CIAPPRI_STATUS", "A", ItemType.String);
                            command.Fields.Add("CIAPPRI_REGDATE", REGDATE, ItemType.Date);
                            command.Fields.Add("CIAPPRI_REGUSER", REGUSER, ItemType.String);
                            command.Execute(pTransaction);
                        }
                        else if (typeCard == InsertCardType.Student || typeCard == InsertCardType.Professor)
                        {
                            // Student and Professor cards share this table and both take STU_ID.
                            // Unlike the earlier Student lookup, this query has no status filter.
                            object studentId = 0;
                            if (TYPEUSERID == new decimal(-1))
                            {
                                SelectCommand selectCommand = new SelectCommand("SELECT STU_ID FROM STUDENTS WHERE USR_ID = >>USR_ID");
                                selectCommand.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                studentId = selectCommand.ReturnScalar(pTransaction);
                            }
                            else
                            {
                                studentId = TYPEUSERID;
                            }

                            command = new InsertCommand("CARDIMAGESXAPPSXSTUDENTS");
                            command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                            command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                            command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                            command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                            
                            command.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                            command.Fields.Add("STU_ID", studentId, ItemType.Integer);
                            command.Fields.Add("CIAPPSTU_STATUS", "A", ItemType.String);
                            command.Fields.Add("CIAPPSTU_REGDATE", REGDATE, ItemType.Date);
                            command.Fields.Add("CIAPPSTU_REGUSER", REGUSER, ItemType.String);
                            command.Execute(pTransaction);
                        }
                        else if (typeCard == InsertCardType.Personnel)
                        {
                            object personnelId = 0;
                            if (TYPEUSERID == new decimal(-1))
                            {
                                // Unlike the earlier personnel lookup, this query has no
                                // PRS_STATUS filter.
                                SelectCommand selectCommand = new SelectCommand("SELECT PRS_ID FROM PERSONNEL WHERE USR_ID = >>USR_ID");
                                selectCommand.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                personnelId = selectCommand.ReturnScalar(pTransaction);
                            }
                            else
                            {
                                personnelId = TYPEUSERID;
                            }

                            command = new InsertCommand("CARDIMAGESXAPPSXPERSONNEL");
                            command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                            command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                            command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                            command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                            
                            command.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                            command.Fields.Add("PRS_ID", personnelId, ItemType.Integer);
                            command.Fields.Add("CIAPPPRS_STATUS", "A", ItemType.String);
                            command.Fields.Add("CIAPPPRS_REGDATE", REGDATE, ItemType.Date);
                            command.Fields.Add("CIAPPPRS_REGUSER", REGUSER, ItemType.String);
                            command.Execute(pTransaction);
                        }                        
                        else if (typeCard == InsertCardType.SystemUser)
                        {
                            object systemUserId = 0;
                            if (TYPEUSERID == new decimal(-1))
                            {
                                // SU_ID comes from SYSTEMUSERS for this user unless TYPEUSERID
                                // supplies it.
                                SelectCommand selectCommand = new SelectCommand("SELECT SU_ID FROM SYSTEMUSERS WHERE USR_ID = >>USR_ID");
                                selectCommand.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                systemUserId = selectCommand.ReturnScalar(pTransaction);
                            }
                            else
                            {
                                systemUserId = TYPEUSERID;
                            }

                            command = new InsertCommand("CARDIMAGESXAPPSXSYSTEMUSERS");
                            command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                            command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                            command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                            command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                            
                            command.Fields.Add("CIAPP_SEQNBR", 1, ItemType.Integer);
                            command.Fields.Add("SU_ID", systemUserId, ItemType.Integer);
                            command.Fields.Add("CIAPPSU_STATUS", "A", ItemType.String);
                            command.Fields.Add("CIAPPSU_REGDATE", REGDATE, ItemType.Date);
                            command.Fields.Add("CIAPPSU_REGUSER", REGUSER, ItemType.String);
                            command.Execute(pTransaction);
                        }

                        #region LINEM
                        // A null list skips the block. Each line master writes one card-side and
                        // one image-side link row.
                        if (cardApplication.lineMasters != null)
                        {
                            foreach (LineMaster cardAppLineM in cardApplication.lineMasters)
                            {
                                command = new InsertCommand("CARDSXAPPSXLINEMT");
                                command.Fields.Add("ISS_ID", ISS_ID, ItemType.Integer);
                                command.Fields.Add("CD_ID", CD_ID, ItemType.Integer);
                                command.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Integer);
                                command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                                command.Fields.Add("APP_ISS_ID", APPISSID, ItemType.Integer);
                                command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);
                                command.Fields.Add("CIAPP_SEQNBR", SEQCRDAPP, ItemType.Integer);
                                command.Fields.Add("LM_ID", cardAppLineM.LM_ID, ItemType.Integer);
                                // The card-side sequence is the running SEQIMGAPP. On the first
                                // application with two line masters, it gives 1 then 2, and later
                                // applications continue from the current value. The image-side row
                                // always uses 1.
                                command.Fields.Add("CRDAPPLM_SEQNBR", SEQIMGAPP, ItemType.Integer);
                                command.Fields.Add("CRDAPPLM_STATUS", "T", ItemType.String);
                                command.Fields.Add("CRDAPPLM_REGDATE", REGDATE, ItemType.Date);
                                command.Fields.Add("CRDAPPLM_REGUSER", REGUSER, ItemType.String);
                                command.Execute(pTransaction);

                                // The image-side line row uses ISSUEPOINTID, whereas the card-side
                                // row above uses APPISSID.
                                command = new InsertCommand("CARDIMAGESXAPPSXLINEMT");
                                command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                                command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                                command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                                
                                command.Fields.Add("CIAPP_SEQNBR", SEQCRDAPP, ItemType.Integer);
                                command.Fields.Add("LM_ID", cardAppLineM.LM_ID, ItemType.Integer);
                                command.Fields.Add("CIAPPLM_SEQNBR", 1, ItemType.Integer);
                                command.Fields.Add("CIAPPLM_STATUS", "T", ItemType.String);
                                command.Fields.Add("CIAPPLM_REGDATE", REGDATE, ItemType.Date);
                                command.Fields.Add("CIAPPLM_REGUSER", REGUSER, ItemType.String);
                                command.Execute(pTransaction);

                                SEQIMGAPP++;
                            }
                        }
                        #endregion

                        #region LINEG
                        // When line groups exist, SEQIMGAPP is reset to 0, so groups are numbered
                        // 0, 1, 2 and so on. Any line masters on later applications continue from
                        // where the groups stopped.
                        if (cardApplication.lineGroups != null)
                        {
                            SEQIMGAPP = 0;

                            foreach (LineGroups cardAppLineG in cardApplication.lineGroups)
                            {
                                command = new InsertCommand("CARDSXAPPSXLINEGROUPS");
                                command.Fields.Add("ISS_ID", ISS_ID, ItemType.Integer);
                                command.Fields.Add("CD_ID", CD_ID, ItemType.Integer);
                                command.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Integer);
                                command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                                command.Fields.Add("APP_ISS_ID", APPISSID, ItemType.Integer);
                                command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);
                                command.Fields.Add("CIAPP_SEQNBR", SEQCRDAPP, ItemType.Integer);
                                command.Fields.Add("LG_ID", cardAppLineG.LG_ID, ItemType.Integer);
                                command.Fields.Add("CRDAPPLG_SEQNBR", SEQIMGAPP, ItemType.Integer);
                                command.Fields.Add("CRDAPPLG_STATUS", "T", ItemType.String);
                                command.Fields.Add("CRDAPPLG_REGDATE", REGDATE, ItemType.Date);
                                command.Fields.Add("CRDAPPLG_REGUSER", REGUSER, ItemType.String);
                                command.Execute(pTransaction);

                                // As with line masters, the image-side group row always gets
                                // CIAPPLG_SEQNBR 1.
                                command = new InsertCommand("CARDIMAGESXAPPSXLINEGROUPS");
                                command.Fields.Add("USR_ID", USR_ID, ItemType.Integer);
                                command.Fields.Add("CI_ID", CI_ID, ItemType.Integer);
                                command.Fields.Add("ISS_ID", ISSUEPOINTID, ItemType.Integer);
                                command.Fields.Add("APP_ID", APP_ID, ItemType.Integer);                                
                                command.Fields.Add("CIAPP_SEQNBR", SEQCRDAPP, ItemType.Integer);
                                command.Fields.Add("LG_ID", cardAppLineG.LG_ID, ItemType.Integer);
                                command.Fields.Add("CIAPPLG_SEQNBR", 1, ItemType.Integer);
                                command.Fields.Add("CIAPPLG_STATUS", "T", ItemType.String);
                                command.Fields.Add("CIAPPLG_REGDATE", REGDATE, ItemType.Date);
                                command.Fields.Add("CIAPPLG_REGUSER", REGUSER, ItemType.String);
                                command.Execute(pTransaction);

                                SEQIMGAPP++;
                            }
                        }                        
                        #endregion
                    }

                    // Only a transaction opened by this method is committed. A caller's
                    // transaction stays open with all inserts pending.
                    if (!usePrivateTransaction)
                    {
                        pTransaction.Commit();
                    }

                    // For example, ISS_ID 3, CD_ID 7, serial 125 and check value 4 give
                    // "03.07.00000125-4". The widths are minimums, so larger values lengthen their
                    // field.
                    return String.Format("{0:00}.{1:00}.{2:00000000}-{3:0}", ISS_ID, CD_ID, CRD_SNR, CRD_CHKDG);
                }
                catch (Exception x)
                {
                    // The rollback mirrors the commit: only an owned transaction is undone. With a
                    // caller's transaction, the caller must roll back after catching this
                    // exception.
                    if (!usePrivateTransaction)
                        pTransaction.Rollback();

                    // Every failure, including the one already wrapped at the sequence step, is
                    // rethrown as a CYREVIAException with the original as its inner exception.
                    throw new CYREVIAException("Erro ao inserir um Cartão", x);
                }
        }

    }
}
