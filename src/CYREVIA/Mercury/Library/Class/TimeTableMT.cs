/*
 * Maps rows of the TIMETABLEMT table onto an object and writes them back, together with
 * TimeTableDT details and their TimeTableDTxPersonnel and TimeTableDTxItinerary links. Each row is
 * keyed by TTBMT_ID together with TP_ID and carries an external number. An instance is filled
 * either by a constructor that selects one row and hands it to ReflectRow, or through Build. The
 * write methods open their own Transaction when given null and run a COUNT query that rejects a
 * clashing external number. They then write the master row and, for each detail, add personnel and
 * itineraries moved onto that detail's day. Rows are retired by setting a status column to 'I',
 * not by deleting them.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Sealed entity for one TIMETABLEMT row. The private backing fields near the end hold its
    /// column values, and the attributes on each property describe that column.
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para TIMETABLEMT ")]
    public sealed class TimeTableMT : CYREVIA.Mercury.Library.Base.Object
    {
        #region Construtores

        /// <summary>
        /// Construtor
        /// </summary>
        public TimeTableMT()
            : base()
        {
        }
        /// <summary>
        /// Construtor para obter os dados existentes
        /// </summary>
        public TimeTableMT(decimal pTtbmt_extnbr, decimal pTp_id, bool pExternalnumber)
            : base()
        {
            // Loads the row whose external number and TP_ID match. The two Fields names fill the
            // >>TTBMT_EXTNBR and >>TP_ID markers of QUERYSELECTTIMETABLEMT. pExternalnumber is
            // never read; it only gives this constructor a signature distinct from the (id, type)
            // constructor, which would otherwise also take two decimals.
            SelectCommand lCommand = new SelectCommand(QUERYSELECTTIMETABLEMT);
            lCommand.Fields.Add("TTBMT_EXTNBR", pTtbmt_extnbr, ItemType.Number);
            lCommand.Fields.Add("TP_ID", pTp_id, ItemType.Number);
            // A fresh database from Library.DataBase.Instance is created for this single read, so
            // the load runs outside any caller transaction.
            DataRow lrReturn = lCommand.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            ReflectRow(lrReturn);
        }
        /// <summary>
        /// Loads by the full key, TTBMT_ID plus TP_ID, through QUERYSELECTTIMETABLEMT1, then copies
        /// the returned row into the properties via ReflectRow.
        /// </summary>
        public TimeTableMT(decimal pTtbmt_id, decimal pTp_id)
            : base()
        {
            SelectCommand lCommand = new SelectCommand(QUERYSELECTTIMETABLEMT1);
            lCommand.Fields.Add("TTBMT_ID", pTtbmt_id, ItemType.Number);
            lCommand.Fields.Add("TP_ID", pTp_id, ItemType.Number);
            DataRow lrReturn = lCommand.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            ReflectRow(lrReturn);
        }
        /// <summary>
        /// Builds an instance from values already in hand, with no database round trip. pTtbmt_desc
        /// is typed object so that a DBNull read straight from a DataRow can be passed.
        /// </summary>
        public TimeTableMT(decimal pTtbmt_id, decimal pTp_id, decimal pTtbmt_extnbr, object pTtbmt_desc, string pTtbmt_status, DateTime pTtbmt_regdate, string pTtbmt_reguser)
            :
                base()
        {
            Build(pTtbmt_id, pTp_id, pTtbmt_extnbr, pTtbmt_desc, pTtbmt_status, pTtbmt_regdate, pTtbmt_reguser);
        }
        #endregion
        #region Metodos
        /// <summary>
        /// Método que monta a classe
        /// </summary>
        public void Build(decimal pTtbmt_id, decimal pTtp_id, decimal pTtbmt_extnbr, object pTtbmt_desc, string pTtbmt_status, DateTime pTtbmt_regdate, string pTtbmt_reguser)
        {
            TTBMT_ID = pTtbmt_id;
            TP_ID = pTtp_id;
            TTBMT_EXTNBR = pTtbmt_extnbr;
            // DBNull becomes an empty string, and any other value is stored through ToString.
            // Callers must therefore pass either DBNull or a real object, not a null reference.
            TTBMT_DESC = pTtbmt_desc == DBNull.Value ? "" : pTtbmt_desc.ToString();
            TTBMT_STATUS = pTtbmt_status;
            TTBMT_REGDATE = pTtbmt_regdate;
            TTBMT_REGUSER = pTtbmt_reguser;
            // BuildRow receives the raw arguments in column order. For an empty description, Row
            // therefore keeps DBNull while the TTBMT_DESC property holds "".
            BuildRow(Row, new object[] { pTtbmt_id, pTtp_id, pTtbmt_extnbr, pTtbmt_desc, pTtbmt_status, pTtbmt_regdate, pTtbmt_reguser });
        }
        /// <summary>
        /// Método que atualiza a classe
        /// </summary>
        public void Update(Transaction pTransaction, object[] pDts, TimeTableDTxPersonnel[] pPersonel, TimeTableDTxItinerary[] pDtitineraries, decimal pTTBDT_ID)  
        {
            // Saves the master and rewrites the given details. When pTransaction is null, the
            // method creates, commits and owns its own transaction; when one is passed in,
            // committing is left to the caller. Every element of pDts is cast to TimeTableDT.
            // pTTBDT_ID names the detail whose personnel and itinerary links are retired and then
            // recreated.
            bool lbTransactionControl = !(pTransaction == null);
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());
            try
            {
                // Consistência para o número externo
                if (this.TTBMT_ID == -1 || this.TTBMT_ID == 0)
                {
                    // A TTBMT_ID of 0 or -1 means the master is not yet known, so it is read from
                    // the TTBMT_ID column of the TIMETABLEDT row with pTTBDT_ID. For example, an
                    // instance with TTBMT_ID -1 and pTTBDT_ID 12 takes the master that detail row
                    // 12 points to.
                    SqlQuery lqueryTimeTableDT = new SqlQuery(pTransaction, QUERYSELECTTIMETABLEDT);
                    System.Data.IDataParameter paramTTBDT_ID = lqueryTimeTableDT.DataBase.CreateParameter();

                    paramTTBDT_ID.DbType = System.Data.DbType.Decimal;
                    paramTTBDT_ID.ParameterName = "TTBDT_ID";
                    paramTTBDT_ID.Value = pTTBDT_ID;

                    lqueryTimeTableDT.Parameters.Add(paramTTBDT_ID);
                    lqueryTimeTableDT.ParseQuery();
                    this.TTBMT_ID = Convert.ToDecimal(lqueryTimeTableDT.ExecuteScalar());
                }
                // Counts other active masters (TTBMT_STATUS 'A') of the same TP_ID that have this
                // external number, excluding this TTBMT_ID. Any hit aborts the update. All three
                // parameters are built by hand as Decimal.
                SqlQuery lqueryTimeTableMT = new SqlQuery(pTransaction, QUERYSELECTTIMETABLEMT2);
                System.Data.IDataParameter paramTTBMT_EXTNBR = lqueryTimeTableMT.DataBase.CreateParameter();
                System.Data.IDataParameter paramTP_ID = lqueryTimeTableMT.DataBase.CreateParameter();
                System.Data.IDataParameter paramTTBMT_ID = lqueryTimeTableMT.DataBase.CreateParameter();

                paramTTBMT_EXTNBR.DbType = System.Data.DbType.Decimal;
                paramTTBMT_EXTNBR.ParameterName = "TTBMT_EXTNBR";
                paramTTBMT_EXTNBR.Value = this.TTBMT_EXTNBR;

                paramTP_ID.DbType = System.Data.DbType.Decimal;
                paramTP_ID.ParameterName = "TP_ID";
                paramTP_ID.Value = this.TP_ID;

                paramTTBMT_ID.DbType = System.Data.DbType.Decimal;
                paramTTBMT_ID.ParameterName = "TTBMT_ID";
                paramTTBMT_ID.Value = this.TTBMT_ID;

                lqueryTimeTableMT.Parameters.Add(paramTTBMT_EXTNBR);
                lqueryTimeTableMT.Parameters.Add(paramTP_ID);
                lqueryTimeTableMT.Parameters.Add(paramTTBMT_ID);
                lqueryTimeTableMT.ParseQuery();
                int lnCount = Convert.ToInt32(lqueryTimeTableMT.ExecuteScalar());
                if (lnCount > 0)
                {
                    // The caller does not see "err_external" as the top-level message. The catch
                    // below wraps it as the inner exception of an Exception whose message is
                    // "TIMETABLEMT".
                    throw new Exception("err_external");
                }
                UpdateCommand lCommand = new UpdateCommand("TIMETABLEMT");
                lCommand.Fields.Add("TTBMT_EXTNBR", TTBMT_EXTNBR, ItemType.Number);
                lCommand.Fields.Add("TTBMT_DESC", TTBMT_DESC, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_STATUS", TTBMT_STATUS, ItemType.Varchar);
                // The stored TTBMT_REGDATE is the current time, but the property keeps its old
                // value, so the instance and the row can differ after this call.
                lCommand.Fields.Add("TTBMT_REGDATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("TTBMT_REGUSER", TTBMT_REGUSER, ItemType.Varchar);

                // Both key columns are matched, so a row with the same TTBMT_ID under another
                // TP_ID is left untouched.
                lCommand.Condition = "WHERE TTBMT_ID = <<TTBMT_ID AND TP_ID = <<TP_ID";
                lCommand.Conditions.Add("TTBMT_ID", TTBMT_ID, ItemType.Number);
                lCommand.Conditions.Add("TP_ID", TP_ID, ItemType.Number);

                lCommand.Execute(pTransaction);

                // A null pDts skips all detail work; the master update above still stands.
                if (pDts != null)
                {
                    for (int i = 0; i < pDts.Length; i++)
                    {
                        ((TimeTableDT)pDts[i]).TTBMT_ID = TTBMT_ID;

                        // A detail with no ID (0 or -1) takes pTTBDT_ID, so its Update call below
                        // targets the detail row named by that argument.
                        if (((TimeTableDT)pDts[i]).TTBDT_ID == 0 || ((TimeTableDT)pDts[i]).TTBDT_ID == -1)
                        {
                            ((TimeTableDT)pDts[i]).TTBDT_ID = pTTBDT_ID;
                        }

                        ((TimeTableDT)pDts[i]).Update(pTransaction);

                        // Inativa os funcionários da Tabela de Horário
                        UpdateCommand lupdateTimeTableDTxPersonnel = new UpdateCommand("TIMETABLEDTxPERSONNEL");
                        // Retires the existing personnel links by setting TTBDTPRS_STATUS to 'I'
                        // for pTTBDT_ID; the loop below inserts fresh links instead of editing old
                        // ones. This runs once per element of pDts, and always uses pTTBDT_ID, not
                        // the element's own TTBDT_ID.
                        lupdateTimeTableDTxPersonnel.Fields.Add("TTBDTPRS_STATUS", "I");
                        lupdateTimeTableDTxPersonnel.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                        lupdateTimeTableDTxPersonnel.Conditions.Add("TTBDT_ID", pTTBDT_ID, ItemType.Number);
                        lupdateTimeTableDTxPersonnel.Execute(pTransaction);

                        // Inativa os Itinerários da Tabela de Horário
                        UpdateCommand lupdateTimeTableDTxItinerary = new UpdateCommand("TIMETABLEDTxITINERARY");
                        // Retires the itinerary links of pTTBDT_ID in the same way, before new
                        // ones are inserted further down.
                        lupdateTimeTableDTxItinerary.Fields.Add("TTBDTITI_STATUS", "I");
                        lupdateTimeTableDTxItinerary.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                        lupdateTimeTableDTxItinerary.Conditions.Add("TTBDT_ID", pTTBDT_ID, ItemType.Number);
                        lupdateTimeTableDTxItinerary.Execute(pTransaction);

                        if (pPersonel != null)
                        {
                            //Inclusão do Registro
                            for (int x = 0; x < pPersonel.Length; x++)
                            {
                                // Entries whose PRS_ID is -1 are skipped. The same personnel
                                // objects are re-pointed and added again for every detail, so
                                // three details and two people give six inserts.
                                if (pPersonel[x].PRS_ID != -1)
                                {
                                    pPersonel[x].TTBDT_ID = ((TimeTableDT)pDts[i]).TTBDT_ID;
                                    pPersonel[x].Add(pTransaction);
                                }
                            }
                        }

                        // The detail's date supplies the year, month and day for every itinerary
                        // time set below.
                        DateTime ldtData = ((TimeTableDT)pDts[i]).TTBDT_DATE;
                        if (pDtitineraries != null)
                        {
                            //Inclusão do Registro
                            for (int x = 0; x < pDtitineraries.Length; x++)
                            {
                                pDtitineraries[x].TTBDT_ID = ((TimeTableDT)pDts[i]).TTBDT_ID;
                                // Only the hour and minute are kept from the stored time; the
                                // seconds and the old date are dropped. For example, a PROGTIME of
                                // 07:45:30 becomes 07:45:00 on the detail's date. PROGENDTIME is
                                // moved the same way onto the same day, so an end time earlier
                                // than the start does not roll over to the next day.
                                pDtitineraries[x].TTBDTITI_PROGTIME = new DateTime(ldtData.Year, ldtData.Month, ldtData.Day, pDtitineraries[x].TTBDTITI_PROGTIME.Hour, pDtitineraries[x].TTBDTITI_PROGTIME.Minute, 0);
                                pDtitineraries[x].TTBDTITI_PROGENDTIME = new DateTime(ldtData.Year, ldtData.Month, ldtData.Day, pDtitineraries[x].TTBDTITI_PROGENDTIME.Hour, pDtitineraries[x].TTBDTITI_PROGENDTIME.Minute, 0);
                                // VALSEQUENCE is the 1-based position in pDtitineraries. The array
                                // order therefore fixes the itinerary order, and the numbering
                                // restarts at 1 for every detail.
                                pDtitineraries[x].TTBDTITI_VALSEQUENCE = x + 1;

                                List<DBItem> lKeys = new List<DBItem>();
                                lKeys.Add(new DBItem("TTBDT_ID", pDtitineraries[x].TTBDT_ID));

                                // SEQNBR is the next TTBDTITI_SEQNBR among rows sharing this
                                // TTBDT_ID. It is read through the same transaction immediately
                                // before each insert.
                                pDtitineraries[x].TTBDTITI_SEQNBR = Library.DataBase.Max.NextValue("TIMETABLEDTXITINERARY", "TTBDTITI_SEQNBR", pTransaction, lKeys);
                                pDtitineraries[x].Add(pTransaction);
                            }
                        }
                    }
                }

                // Only a transaction created at the top of this method is committed here.
                if (!lbTransactionControl) pTransaction.Commit();
            }
            catch (Exception e)
            {
                // Rolls back in every case, including a transaction supplied by the caller. It
                // then rethrows an Exception with message "TIMETABLEMT" and the original error as
                // the inner exception.
                pTransaction.Rollback();
                throw new Exception("TIMETABLEMT", e);
            }
        }
        /// <summary>
        /// Creates a new master with a generated ID and adds the given details, personnel and
        /// itineraries under it. A nonzero pInvalidatedt first retires that existing detail and its
        /// links, so an old detail can be replaced within the same transaction. Transaction
        /// ownership and the unconditional rollback work as in the Update above.
        /// </summary>
        public void Add(Transaction pTransaction, object[] pDts, TimeTableDTxPersonnel[] pPersonel, TimeTableDTxItinerary[] pDtitineraries, decimal pInvalidatedt)
        {
            bool lbTransactionControl = !(pTransaction == null);
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());
            try
            {
                // Consistência para o número externo
                SqlQuery lquery = new SqlQuery(pTransaction, QUERYSELECTTIMETABLEMT3);
                // Rejects the insert when an active master of the same TP_ID already has this
                // external number. There is no ID to exclude, because the new ID has not been
                // generated yet.
                lquery.AddParameter("TTBMT_EXTNBR", TTBMT_EXTNBR);
                lquery.AddParameter("TP_ID", TP_ID);
                int lnCount = Convert.ToInt32(lquery.ExecuteScalar());
                if (lnCount > 0)
                {
                    throw new Exception("err_external");
                }

                // Zero means nothing is retired. The three updates set status 'I' on the detail
                // row, its personnel links and its itinerary links, all matched by TTBDT_ID.
                if (pInvalidatedt != 0)
                {
                    // Inativa os Detalhes da Tabela de Horário
                    UpdateCommand lupdateTimeTableDT = new UpdateCommand("TIMETABLEDT");
                    lupdateTimeTableDT.Fields.Add("TTBDT_STATUS", "I");
                    lupdateTimeTableDT.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                    lupdateTimeTableDT.Conditions.Add("TTBDT_ID", pInvalidatedt, ItemType.Number);
                    lupdateTimeTableDT.Execute(pTransaction);

                    // Inativa os funcionários da Tabela de Horário
                    UpdateCommand lupdateTimeTableDTxPersonnel = new UpdateCommand("TIMETABLEDTxPERSONNEL");
                    lupdateTimeTableDTxPersonnel.Fields.Add("TTBDTPRS_STATUS", "I");
                    lupdateTimeTableDTxPersonnel.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                    lupdateTimeTableDTxPersonnel.Conditions.Add("TTBDT_ID", pInvalidatedt, ItemType.Number);
                    lupdateTimeTableDTxPersonnel.Execute(pTransaction);

                    // Inativa os Itinerários da Tabela de Horário
                    UpdateCommand lupdateTimeTableDTxItinerary = new UpdateCommand("TIMETABLEDTxITINERARY");
                    lupdateTimeTableDTxItinerary.Fields.Add("TTBDTITI_STATUS", "I");
                    lupdateTimeTableDTxItinerary.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                    lupdateTimeTableDTxItinerary.Conditions.Add("TTBDT_ID", pInvalidatedt, ItemType.Number);
                    lupdateTimeTableDTxItinerary.Execute(pTransaction);
                }

                // Max.NextValue is given TP_ID as its key, so the new TTBMT_ID is computed within
                // that type and inside the transaction.
                List<DBItem> lKeys = new List<DBItem>();
                lKeys.Add(new DBItem("TP_ID", TP_ID));

                TTBMT_ID = Library.DataBase.Max.NextValue("TIMETABLEMT", "TTBMT_ID", pTransaction, lKeys);
                // The registration time is set on the instance before the insert, so here the
                // property and the stored row agree.
                TTBMT_REGDATE = DateTime.Now;
                InsertCommand lCommand = new InsertCommand("TIMETABLEMT");
                lCommand.Fields.Add("TTBMT_ID", TTBMT_ID, ItemType.Number);
                lCommand.Fields.Add("TP_ID", TP_ID, ItemType.Number);
                lCommand.Fields.Add("TTBMT_EXTNBR", TTBMT_EXTNBR, ItemType.Number);
                lCommand.Fields.Add("TTBMT_DESC", TTBMT_DESC, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_STATUS", TTBMT_STATUS, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_REGDATE", TTBMT_REGDATE, ItemType.Date);
                lCommand.Fields.Add("TTBMT_REGUSER", TTBMT_REGUSER, ItemType.Varchar);
                lCommand.Execute(pTransaction);

                // Each detail gets the new TTBMT_ID before its own Add. Personnel and itineraries
                // then use whatever TTBDT_ID the detail holds after Add returns.
                if (pDts != null)
                {
                    for (int i = 0; i < pDts.Length; i++)
                    {
                        ((TimeTableDT)pDts[i]).TTBMT_ID = TTBMT_ID;
                        ((TimeTableDT)pDts[i]).Add(pTransaction);

                        if (pPersonel != null)
                        {
                            //Inclusão do Registro
                            for (int x = 0; x < pPersonel.Length; x++)
                            {
                                // Entries whose PRS_ID is -1 are skipped. The rest are re-pointed
                                // at the current detail and inserted once per detail.
                                if (pPersonel[x].PRS_ID != -1)
                                {
                                    pPersonel[x].TTBDT_ID = ((TimeTableDT)pDts[i]).TTBDT_ID;
                                    pPersonel[x].Add(pTransaction);
                                }
                            }
                        }

                        // The itineraries are moved onto this detail's date and numbered exactly
                        // as in Update: hour and minute only, with VALSEQUENCE taken from the
                        // array position.
                        DateTime ldtData = ((TimeTableDT)pDts[i]).TTBDT_DATE;
                        if (pDtitineraries != null)
                        {
                            //Inclusão do Registro
                            for (int x = 0; x < pDtitineraries.Length; x++)
                            {
                                pDtitineraries[x].TTBDT_ID = ((TimeTableDT)pDts[i]).TTBDT_ID;
                                pDtitineraries[x].TTBDTITI_PROGTIME = new DateTime(ldtData.Year, ldtData.Month, ldtData.Day, pDtitineraries[x].TTBDTITI_PROGTIME.Hour, pDtitineraries[x].TTBDTITI_PROGTIME.Minute, 0);
                                pDtitineraries[x].TTBDTITI_PROGENDTIME = new DateTime(ldtData.Year, ldtData.Month, ldtData.Day, pDtitineraries[x].TTBDTITI_PROGENDTIME.Hour, pDtitineraries[x].TTBDTITI_PROGENDTIME.Minute, 0);
                                pDtitineraries[x].TTBDTITI_VALSEQUENCE = x + 1;

                                // lKeys is rebuilt with only the TTBDT_ID key, so the itinerary
                                // sequence is counted per detail rather than per type.
                                lKeys = new List<DBItem>();
                                lKeys.Add(new DBItem("TTBDT_ID", pDtitineraries[x].TTBDT_ID));

                                pDtitineraries[x].TTBDTITI_SEQNBR = Library.DataBase.Max.NextValue("TIMETABLEDTXITINERARY", "TTBDTITI_SEQNBR", pTransaction, lKeys);
                                pDtitineraries[x].Add(pTransaction);
                            }
                        }
                    }
                }
                // Commits only a transaction this method created; a caller's transaction stays
                // open for the caller.
                if (!lbTransactionControl) pTransaction.Commit();
            }
            catch (Exception e)
            {
                pTransaction.Rollback();
                throw new Exception("TIMETABLEMT", e);
            }
        }
        /// <summary>
        /// Adds details to an existing master, pTTBMT_ID, without inserting a master row. The clash
        /// check uses QUERYTIMETABLEMT, which has no status filter, so inactive masters with the
        /// same external number also block. Its ID exclusion uses the instance's TTBMT_ID as it
        /// stands before pTTBMT_ID is assigned further down.
        /// </summary>
        public void Add(Transaction pTransaction, object[] pDts, TimeTableDTxPersonnel[] pPersonel, TimeTableDTxItinerary[] pDtitineraries, decimal pInvalidatedt , decimal pTTBMT_ID)
        {
            bool lbTransactionControl = !(pTransaction == null);
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());
            try
            {
                // Consistência para o número externo
                SelectCommand lqueryTimeTableMT = new SelectCommand(QUERYTIMETABLEMT);
                lqueryTimeTableMT.Fields.Add("TTBMT_EXTNBR", TTBMT_EXTNBR);
                lqueryTimeTableMT.Fields.Add("TTBMT_ID", TTBMT_ID);
                lqueryTimeTableMT.Fields.Add("TP_ID", TP_ID);
                int lnCount = Convert.ToInt32(lqueryTimeTableMT.ReturnScalar(pTransaction));
                if (lnCount > 0)
                {
                    throw new Exception("err_external");
                }

                // Performs the same optional retirement of one detail and its links as the other
                // Add. Here Conditions.Add is called without an ItemType.
                if (pInvalidatedt != 0)
                {
                    // Inativa os Detalhes da Tabela de Horário
                    UpdateCommand lupdateTimeTableDT = new UpdateCommand("TIMETABLEDT");
                    lupdateTimeTableDT.Fields.Add("TTBDT_STATUS", "I");
                    lupdateTimeTableDT.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                    lupdateTimeTableDT.Conditions.Add("TTBDT_ID", pInvalidatedt);
                    lupdateTimeTableDT.Execute(pTransaction);

                    // Inativa os funcionários da Tabela de Horário
                    UpdateCommand lupdateTimeTableDTxPersonnel = new UpdateCommand("TIMETABLEDTxPERSONNEL");
                    lupdateTimeTableDTxPersonnel.Fields.Add("TTBDTPRS_STATUS", "I");
                    lupdateTimeTableDTxPersonnel.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                    lupdateTimeTableDTxPersonnel.Conditions.Add("TTBDT_ID", pInvalidatedt);
                    lupdateTimeTableDTxPersonnel.Execute(pTransaction);

                    // Inativa os Itinerários da Tabela de Horário
                    UpdateCommand lupdateTimeTableDTxItinerary = new UpdateCommand("TIMETABLEDTxITINERARY");
                    lupdateTimeTableDTxItinerary.Fields.Add("TTBDTITI_STATUS", "I");
                    lupdateTimeTableDTxItinerary.Condition = "WHERE TTBDT_ID = <<TTBDT_ID";
                    lupdateTimeTableDTxItinerary.Conditions.Add("TTBDT_ID", pInvalidatedt);
                    lupdateTimeTableDTxItinerary.Execute(pTransaction);
                }

                // From here on the instance carries pTTBMT_ID. TTBMT_REGDATE is set, but this
                // method writes no master row.
                TTBMT_ID = pTTBMT_ID;
                TTBMT_REGDATE = DateTime.Now;
                if (pDts != null)
                {
                    for (int i = 0; i < pDts.Length; i++)
                    {
                        // Before each detail insert, counts active details of this master and type
                        // on the same date. A hit aborts with "err_date|" followed by the date in
                        // dd/MM/yyyy form, which reaches the caller as the inner exception of the
                        // "TIMETABLEMT" wrapper.
                        lqueryTimeTableMT   = new SelectCommand(QUERYTIMETABLEDT);
                        lqueryTimeTableMT.Fields.Add("TP_ID", TP_ID);
                        lqueryTimeTableMT.Fields.Add("TTBMT_ID", TTBMT_ID);
                        lqueryTimeTableMT.Fields.Add("TTBDT_DATE", ((TimeTableDT)pDts[i]).TTBDT_DATE);
                        lnCount = Convert.ToInt32(lqueryTimeTableMT.ReturnScalar(pTransaction));
                        if (lnCount > 0)
                        {
                            throw new Exception("err_date|" + ((TimeTableDT)pDts[i]).TTBDT_DATE.ToString("dd/MM/yyyy"));
                        }

                        ((TimeTableDT)pDts[i]).TTBMT_ID = TTBMT_ID;
                        ((TimeTableDT)pDts[i]).Add(pTransaction);

                        if (pPersonel != null)
                        {
                            //Inclusão do Registro
                            for (int x = 0; x < pPersonel.Length; x++)
                            {
                                // Entries whose PRS_ID is -1 are skipped. Every other entry is
                                // linked to the detail just added.
                                if (pPersonel[x].PRS_ID != -1)
                                {
                                    pPersonel[x].TTBDT_ID = ((TimeTableDT)pDts[i]).TTBDT_ID;
                                    pPersonel[x].Add(pTransaction);
                                }
                            }
                        }

                        DateTime ldtData = ((TimeTableDT)pDts[i]).TTBDT_DATE;
                        if (pDtitineraries != null)
                        {
                            //Inclusão do Registro
                            for (int x = 0; x < pDtitineraries.Length; x++)
                            {
                                pDtitineraries[x].TTBDT_ID = ((TimeTableDT)pDts[i]).TTBDT_ID;
                                // Both PROGTIME and PROGENDTIME are moved onto the detail's
                                // date here.
                                pDtitineraries[x].TTBDTITI_PROGTIME = new DateTime(ldtData.Year, ldtData.Month, ldtData.Day, pDtitineraries[x].TTBDTITI_PROGTIME.Hour, pDtitineraries[x].TTBDTITI_PROGTIME.Minute, 0);
                                pDtitineraries[x].TTBDTITI_PROGENDTIME = new DateTime(ldtData.Year, ldtData.Month, ldtData.Day, pDtitineraries[x].TTBDTITI_PROGENDTIME.Hour, pDtitineraries[x].TTBDTITI_PROGENDTIME.Minute, 0);
                                // VALSEQUENCE again follows array position from 1 and restarts for
                                // every detail.
                                pDtitineraries[x].TTBDTITI_VALSEQUENCE = x + 1;

                                List<DBItem> lKeys = new List<DBItem>();
                                lKeys.Add(new DBItem("TTBDT_ID", pDtitineraries[x].TTBDT_ID));

                                // Like the other overloads, SEQNBR is drawn per TTBDT_ID through
                                // the open transaction just before each insert.
                                pDtitineraries[x].TTBDTITI_SEQNBR = Library.DataBase.Max.NextValue("TIMETABLEDTXITINERARY", "TTBDTITI_SEQNBR", pTransaction, lKeys);
                                pDtitineraries[x].Add(pTransaction);
                            }
                        }

                    }
                }

                // Commits only when this method owns the transaction.
                if (!lbTransactionControl) pTransaction.Commit();
            }
            catch (Exception e)
            {
                // Rolls back even a caller-supplied transaction before wrapping the error.
                pTransaction.Rollback();
                throw new Exception("TIMETABLEMT", e);
            }
        }
        public void Add(Transaction pTransaction)
        {
            // Inserts only the master row. Unlike the other Add overloads, its catch rolls back
            // only a transaction this method created, and the error becomes a CYREVIAException.
            bool lbTransactionControl = !(pTransaction == null);
            List<DBItem> lKeys = new List<DBItem>();
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());
            // The TP_ID key for Max.NextValue is prepared before the try, typed as a number, so
            // the generated ID is counted within that type.
            lKeys.Add(new DBItem("TP_ID", TP_ID, ItemType.Number));
            try
            {
                // Consistência para Código
                SelectCommand lconsistencyCode = new SelectCommand(SELECT_TIMETABLEMT);

                lconsistencyCode.Fields.Add("TTBMT_EXTNBR", TTBMT_EXTNBR, ItemType.Number);
                lconsistencyCode.Fields.Add("TP_ID", TP_ID, ItemType.Number);
                // Status is passed as the char 'A' to fill >>TTBMT_STATUS, so only active masters
                // with the same number and type count as clashes.
                lconsistencyCode.Fields.Add("TTBMT_STATUS", 'A', ItemType.Varchar);

                // This count runs on a newly created database, not on pTransaction. Rows inserted
                // earlier in the caller's transaction are read through that separate database.
                int lnEventCode = Convert.ToInt32(lconsistencyCode.ReturnScalar(Library.DataBase.Instance.CreateDatabase()));
                if (lnEventCode > 0)
                {
                    throw new Exception("err_external");
                }

                // The new ID is generated inside pTransaction and assigned to the instance before
                // the insert uses it.
                TTBMT_ID = Library.DataBase.Max.NextValue("TIMETABLEMT", "TTBMT_ID", pTransaction, lKeys);
                TTBMT_REGDATE = DateTime.Now;
                InsertCommand lCommand = new InsertCommand("TIMETABLEMT");
                lCommand.Fields.Add("TTBMT_ID", TTBMT_ID, ItemType.Number);
                lCommand.Fields.Add("TP_ID", TP_ID, ItemType.Number);
                lCommand.Fields.Add("TTBMT_EXTNBR", TTBMT_EXTNBR, ItemType.Number);
                lCommand.Fields.Add("TTBMT_DESC", TTBMT_DESC, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_STATUS", TTBMT_STATUS, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_REGDATE", TTBMT_REGDATE, ItemType.Date);
                lCommand.Fields.Add("TTBMT_REGUSER", TTBMT_REGUSER, ItemType.Varchar);
                lCommand.Execute(pTransaction);
                if (!lbTransactionControl) pTransaction.Commit();

            }
            catch (Exception e)
            {
                if (!lbTransactionControl) pTransaction.Rollback();
                // The message is "Erro ao incluir TIMETABLEMT" with e.Message appended directly,
                // with no separator.
                throw new CYREVIAException("Erro ao incluir TIMETABLEMT" + e.Message, e);
            }
        }
        /// <summary>
        /// Método que atualiza a classe
        /// </summary>
        public void Update(Transaction pTransaction)
        {
            // Writes the instance's current values to the row matched by TTBMT_ID and TP_ID. It
            // runs no clash check and does not touch details. Unlike the other Update,
            // TTBMT_REGDATE comes from the property. Any failure is wrapped in a CYREVIAException.
            bool lbTransactionControl = !(pTransaction == null);
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand lCommand = new UpdateCommand("TIMETABLEMT");
                lCommand.Fields.Add("TTBMT_EXTNBR", TTBMT_EXTNBR, ItemType.Number);
                lCommand.Fields.Add("TTBMT_DESC", TTBMT_DESC, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_STATUS", TTBMT_STATUS, ItemType.Varchar);
                lCommand.Fields.Add("TTBMT_REGDATE", TTBMT_REGDATE, ItemType.Date);
                lCommand.Fields.Add("TTBMT_REGUSER", TTBMT_REGUSER, ItemType.Varchar);

                lCommand.Condition = "WHERE TTBMT_ID = >>TTBMT_ID AND TP_ID = >>TP_ID";
                lCommand.Conditions.Add("TTBMT_ID", TTBMT_ID, ItemType.Number);
                lCommand.Conditions.Add("TP_ID", TP_ID, ItemType.Number);

                lCommand.Execute(pTransaction);
                // Commits only when the transaction was created above.
                if (!lbTransactionControl) pTransaction.Commit();
            }
            catch (Exception e)
            {
                throw new CYREVIAException("Erro ao atualizar TIMETABLEMT", e);
            }
        }

        /// <summary>
        /// Retires every TIMETABLEDT row of this master and type by setting TTBDT_STATUS to 'I'.
        /// Personnel and itinerary links are left unchanged.
        /// </summary>
        public void UpdateAllTimeTableDT(Transaction pTransaction)
        {
            // Consistência para null
            bool lbTransactionControl = !(pTransaction == null);
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());

            try
            {
                // Inativa os detalhes da Escala Master
                UpdateCommand lcommand = new UpdateCommand("TIMETABLEDT");
                lcommand.Fields.Add("TTBDT_STATUS", "I", ItemType.Varchar);
                lcommand.Condition = "WHERE TTBMT_ID = <<TTBMT_ID AND TP_ID = <<TP_ID";
                lcommand.Conditions.Add("TTBMT_ID", TTBMT_ID, ItemType.Number);
                lcommand.Conditions.Add("TP_ID", TP_ID, ItemType.Number);
                lcommand.Execute(pTransaction);

                if (!lbTransactionControl) pTransaction.Commit();
            }
            catch (Exception e)
            {
                // Rolls back only a transaction this method created, then wraps the error in a
                // CYREVIAException.
                if (!lbTransactionControl) pTransaction.Rollback();
                throw new CYREVIAException("Erro ao atualizar os detalhes da Escala Master", e);
            }
        }
        #endregion
        #region Propriedades
        /// <summary>
        /// The primary key. It is generated by Max.NextValue in two Add overloads or assigned from
        /// pTTBMT_ID in the third. Update treats 0 or -1 as not yet known.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey()]
        [Attributes.Hidden( false,false, true)]
        [Attributes.ReadOnly()]
        public decimal TTBMT_ID
        {
            get { return _TTBMT_ID; }
            set { _TTBMT_ID = value; }
        }
        /// <summary>
        /// TP_ID is the second half of the key in every query and condition in this class.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }
        /// <summary>
        /// External number. Each write method first checks it for clashes within the same TP_ID.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TTBMT_EXTNBR
        {
            get { return _TTBMT_EXTNBR; }
            set { _TTBMT_EXTNBR = value; }
        }
        /// <summary>
        /// Build turns a DBNull description into "", so a loaded instance holds a string here.
        /// </summary>
        [PropertyDetails("Descrição", VarType.String,50)]
        public string TTBMT_DESC
        {
            get { return _TTBMT_DESC; }
            set { _TTBMT_DESC = value; }
        }
        /// <summary>
        /// One-character status code. This class writes 'I' to retire rows, and its queries treat
        /// 'A' as active. The attribute binds a combo box to BaseStatusCollection using its DESC
        /// and CODE members.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC","CODE")]
        public string TTBMT_STATUS
        {
            get { return _TTBMT_STATUS; }
            set { _TTBMT_STATUS = value; }
        }
        /// <summary>
        /// The Add overloads overwrite this with DateTime.Now before inserting.
        /// </summary>
        [DefaultValue("REGDATE")]
        [Attributes.Hidden( false,true,true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime TTBMT_REGDATE
        {
            get { return _TTBMT_REGDATE; }
            set { _TTBMT_REGDATE = value; }
        }
        /// <summary>
        /// Written unchanged by every insert and update in this class.
        /// </summary>
        [Attributes.Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String,20)]
        public string TTBMT_REGUSER
        {
            get { return _TTBMT_REGUSER; }
            set { _TTBMT_REGUSER = value; }
        }
        #endregion
        #region variaveis Internas
        /// <summary>
        /// Backing fields for the properties above. The string fields stay null until assigned or
        /// filled from a row.
        /// </summary>
        private decimal _TTBMT_ID;
        private decimal _TP_ID;
        private decimal _TTBMT_EXTNBR;
        private string _TTBMT_DESC;
        private string _TTBMT_STATUS;
        private string _TTBMT_REGUSER;
        private DateTime _TTBMT_REGDATE;
        #endregion

        /// <summary>
        /// Public SELECT for a grid listing. The {0} slot sits before ORDER BY, so any text
        /// formatted into it becomes part of the statement; an empty string lists every row ordered
        /// by external number.
        /// </summary>
        public const string CONST_FillGrid = @"SELECT TTBMT_ID, TTBMT_EXTNBR, TTBMT_DESC, TP_ID
                                                FROM TIMETABLEMT 
                                               {0}
                                                ORDER BY TTBMT_EXTNBR";

        #region Querys
        /// <summary>
        /// Constructor lookup by external number and type. It returns the seven columns in the same
        /// order as Build's parameters.
        /// </summary>
        private const string QUERYSELECTTIMETABLEMT = @"SELECT TTBMT_ID,TP_ID,TTBMT_EXTNBR,TTBMT_DESC,TTBMT_STATUS,TTBMT_REGDATE,TTBMT_REGUSER FROM TIMETABLEMT WHERE TTBMT_EXTNBR = >>TTBMT_EXTNBR AND TP_ID = >>TP_ID";
        /// <summary>
        /// Constructor lookup by the full key, returning the same seven columns.
        /// </summary>
        private const string QUERYSELECTTIMETABLEMT1 = @"SELECT TTBMT_ID,TP_ID,TTBMT_EXTNBR,TTBMT_DESC,TTBMT_STATUS,TTBMT_REGDATE,TTBMT_REGUSER FROM TIMETABLEMT WHERE TTBMT_ID = >>TTBMT_ID AND TP_ID = >>TP_ID";
        /// <summary>
        /// Update's clash check: active rows with the same number and type but a different ID.
        /// </summary>
        private const string QUERYSELECTTIMETABLEMT2 = @"SELECT COUNT(1) FROM TIMETABLEMT WHERE TTBMT_EXTNBR = >>TTBMT_EXTNBR  AND TP_ID = >>TP_ID AND TTBMT_ID <> >>TTBMT_ID AND TTBMT_STATUS = 'A'";
        /// <summary>
        /// Clash check for the first Add overload, with no ID exclusion because the ID is not yet
        /// generated.
        /// </summary>
        private const string QUERYSELECTTIMETABLEMT3 = @"SELECT COUNT(1) FROM TIMETABLEMT WHERE TTBMT_EXTNBR = >>TTBMT_EXTNBR AND TP_ID = >>TP_ID AND TTBMT_STATUS = 'A'";
        /// <summary>
        /// Reads a detail's master ID; Update uses it when it has no TTBMT_ID.
        /// </summary>
        private const string QUERYSELECTTIMETABLEDT = @"SELECT TTBMT_ID FROM TIMETABLEDT WHERE TTBDT_ID = >>TTBDT_ID";
        #endregion

        #region Internos
        /// <summary>
        /// Clash check for Add(Transaction). The status comes from a parameter rather than a
        /// literal.
        /// </summary>
        private const string SELECT_TIMETABLEMT = @"SELECT COUNT(1) FROM TIMETABLEMT WHERE TTBMT_EXTNBR = >>TTBMT_EXTNBR AND  TP_ID = >>TP_ID AND TTBMT_STATUS = >>TTBMT_STATUS";
        /// <summary>
        /// Per-date duplicate check for details in the Add overload that attaches to an existing
        /// master.
        /// </summary>
        private const string QUERYTIMETABLEDT = @"SELECT COUNT(1) FROM TIMETABLEDT WHERE TP_ID = >>TP_ID AND TTBMT_ID = >>TTBMT_ID AND TTBDT_DATE = >>TTBDT_DATE AND TTBDT_STATUS = 'A'";
        /// <summary>
        /// Clash check for that same overload. It has no status filter and excludes one ID using !=
        /// rather than &lt;&gt;.
        /// </summary>
        private const string QUERYTIMETABLEMT = @"SELECT COUNT(1) FROM TIMETABLEMT WHERE TTBMT_EXTNBR = >>TTBMT_EXTNBR AND TP_ID = >>TP_ID AND TTBMT_ID != >>TTBMT_ID";
        #endregion
        #region Metodos Internos

        /// <summary>
        /// Método que atualiza todas as tabelas de horário na data da atual informada
        /// </summary>
        /// <param name="pCurrentMT_TTBMT_ID">ID da Escala Master</param>
        /// <param name="pCurrentMT_TP_ID">ID do Tipo de Programação da escala</param>
        /// <param name="pTTBDT_DATE">Data</param>
        /// <param name="pTransaction">Transacão</param>
        internal void UpdateAllTimeTableDT(decimal pCurrentMT_TTBMT_ID, decimal pCurrentMT_TP_ID, DateTime? pTTBDT_DATE,decimal pTTBDP_ID, Transaction pTransaction)
        {
            // Consistência para null
            bool lbTransactionControl = !(pTransaction == null);
            // Retires details of the master and type passed in, not the instance's own, optionally
            // narrowed to one date. A nonzero pTTBDP_ID restricts the update to that TTBDP_ID;
            // zero restricts it to rows where TTBDP_ID is NULL. Commit and rollback happen only
            // for a transaction created here.
            if (!lbTransactionControl) pTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());

            try
            {
                // Inativa os detalhes da Escala Master
                UpdateCommand lcommand = new UpdateCommand("TIMETABLEDT");
                lcommand.Fields.Add("TTBDT_STATUS", "I", ItemType.Varchar);
                // Extra spaces aside, a date plus pTTBDP_ID 5 gives "WHERE TTBMT_ID = <<TTBMT_ID
                // AND TP_ID = <<TP_ID AND TTBDT_DATE = <<TTBDT_DATE AND TTBDP_ID = <<TTBDP_ID". No
                // date and pTTBDP_ID 0 gives a condition ending in "AND TP_ID = <<TP_ID AND
                // TTBDP_ID IS NULL".
                lcommand.Condition = string.Format("WHERE TTBMT_ID = <<TTBMT_ID AND TP_ID = <<TP_ID {0} ", (pTTBDT_DATE.HasValue) ? " AND TTBDT_DATE = <<TTBDT_DATE " : "");
                lcommand.Conditions.Add("TTBMT_ID", pCurrentMT_TTBMT_ID, ItemType.Number);
                lcommand.Conditions.Add("TP_ID", pCurrentMT_TP_ID, ItemType.Number);

                // A TTBDP_ID condition is added only for a nonzero id, because the IS NULL branch
                // has no marker to fill.
                if (pTTBDP_ID != 0)
                {
                    lcommand.Condition += " AND TTBDP_ID = <<TTBDP_ID";
                    lcommand.Conditions.Add("TTBDP_ID", pTTBDP_ID, ItemType.Number);
                }
                else
                {
                    lcommand.Condition += " AND TTBDP_ID IS NULL";
                }

                // The date parameter is added only when the condition text above contains its
                // marker, which keeps the markers and the Conditions entries in step.
                if (pTTBDT_DATE.HasValue)
                    lcommand.Conditions.Add("TTBDT_DATE", pTTBDT_DATE.Value);

                lcommand.Execute(pTransaction);

                if (!lbTransactionControl) pTransaction.Commit();
            }
            catch (Exception e)
            {
                if (!lbTransactionControl) pTransaction.Rollback();
                throw new CYREVIAException("Erro ao atualizar os detalhes da Escala Master", e);
            }
        }

       

        #endregion
    }
}
