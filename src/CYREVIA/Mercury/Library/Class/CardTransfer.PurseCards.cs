/*
 * Builds the list of purse entries for a card credit transfer and their total, and offers a static
 * call to a balance stored procedure. Unless the transfer is recharge-only, PopulePurseCards first
 * gathers the nonzero A and B purse values from the card's balance rows, or, when there are none,
 * from the purse rows attached to each card usage. It then merges in card account rows, replacing
 * a matching entry unless that entry has the higher transaction sequence number. Pending credits
 * that were used but not released are appended next, read through an Oracle stored procedure or a
 * plain query depending on the database type. If nothing was found, each card application gets a
 * zero entry, and every entry's value is then added into TransferTotalValue.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class CardTransfer
    {
        /// <summary>
        /// Appends to PurseCards and adds to TransferTotalValue without clearing either, so both
        /// build on whatever the instance already holds. The destination pair (pAppIdDest,
        /// pAppIssIdDest) replaces the row's own application only when both are greater than zero;
        /// for example, pAppIssIdDest = 5 with pAppIdDest = 0 leaves each entry pointing back at
        /// its origin application. pAppIssIdOrig is used only in the Oracle stored procedure call.
        /// </summary>
        public void PopulePurseCards(Card card, CreditTransferType pCreditTransferType, int pAppIssIdOrig, int pAppIdOrig, int pAppIssIdDest, int pAppIdDest)
        {
            DataTable dtCardBalance, dtCardUsage, dtAttachedPurses, dtCardUsedButNotReleased;
            SelectCommand queryCardBalance;
            SelectCommand queryCardUsage;
            FindPurseCard findPurseCard;
            // This one connection object serves every SelectCommand in the method; the Oracle
            // branch further down creates its own database instances instead.
            CYREVIA.Framework.DataBase.DataBase dbase = DataBase.Instance.CreateDatabase();
            // OriginCard is set before any query runs, so it is assigned even when the method
            // later throws.
            this.OriginCard = card;
            // Balance, usage and account rows are skipped for recharge-only transfers; pending
            // credits and the zero fallback below still apply.
            if (pCreditTransferType != CreditTransferType.OnlyRecharge)
            {
                queryCardBalance = new SelectCommand(QUERY_CARDBALANCE);
                queryCardBalance.Fields.Add("ISS_ID", card.Issuer.ISS_ID.ToString());
                queryCardBalance.Fields.Add("CD_ID", card.Design.CD_ID.ToString());
                queryCardBalance.Fields.Add("CRD_SNR", card.CRD_SNR.ToString());
                queryCardBalance.Fields.Add("APP_ID", pAppIdOrig);
                dtCardBalance = queryCardBalance.ReturnData(dbase);
                // Usage rows are queried only when the card has no balance rows at all, so the two
                // sources never both feed the list in one call.
                if (dtCardBalance.Rows.Count > 0)
                {
                    foreach (DataRow cbRow in dtCardBalance.Rows)
                    {
                        // Each row can yield up to two entries, one per purse, and a purse whose
                        // value is zero yields none. Convert.ToDecimal throws InvalidCastException
                        // on DBNull, so these value columns must not be null here. The TSN stored
                        // is the row's CB_LASTTSN.
                        if (Convert.ToDecimal(cbRow["CAC_PURSEAVALUE"]) != 0)
                        {
                            if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(cbRow["CAC_PURSEAVALUE"]), ProcessNullDate(cbRow["CAC_PURSEADATE"]), Convert.ToDecimal(cbRow["APP_ID"]), Convert.ToDecimal(cbRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(cbRow["CB_LASTTSN"]), Convert.ToDecimal(this.ProcessDbNull(cbRow["CAC_PURSEASERIE"]))));
                            else
                                PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(cbRow["CAC_PURSEAVALUE"]), ProcessNullDate(cbRow["CAC_PURSEADATE"]), Convert.ToDecimal(cbRow["APP_ID"]), Convert.ToDecimal(cbRow["APP_ISS_ID"]), Convert.ToDecimal(cbRow["APP_ID"]), Convert.ToDecimal(cbRow["APP_ISS_ID"]), Convert.ToDecimal(cbRow["CB_LASTTSN"]), Convert.ToDecimal(this.ProcessDbNull(cbRow["CAC_PURSEASERIE"]))));
                        }
                        if (Convert.ToDecimal(cbRow["CAC_PURSEBVALUE"]) != 0)
                        {
                            if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(cbRow["CAC_PURSEBVALUE"]), ProcessNullDate(cbRow["CAC_PURSEBDATE"]), Convert.ToDecimal(cbRow["APP_ID"]), Convert.ToDecimal(cbRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(cbRow["CB_LASTTSN"]), Convert.ToDecimal(this.ProcessDbNull(cbRow["CAC_PURSEBSERIE"]))));
                            else
                                PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(cbRow["CAC_PURSEBVALUE"]), ProcessNullDate(cbRow["CAC_PURSEBDATE"]), Convert.ToDecimal(cbRow["APP_ID"]), Convert.ToDecimal(cbRow["APP_ISS_ID"]), Convert.ToDecimal(cbRow["APP_ID"]), Convert.ToDecimal(cbRow["APP_ISS_ID"]), Convert.ToDecimal(cbRow["CB_LASTTSN"]), Convert.ToDecimal(this.ProcessDbNull(cbRow["CAC_PURSEBSERIE"]))));
                        }
                    }
                }
                else
                {
                    // A setting value of exactly "1" selects the WITHCHECKRSN variant of the usage
                    // query; any other value picks the plain one.
                    if (Settings.ReturnSPValue("DISABLECHKRSNTRANSF", "VTWEB") != "1")
                        queryCardUsage = new SelectCommand(QUERY_CARDUSAGE);
                    else
                        queryCardUsage = new SelectCommand(QUERY_CARDUSAGE_WITHCHECKRSN);

                    queryCardUsage.Fields.Add("ISS_ID", card.Issuer.ISS_ID.ToString());
                    queryCardUsage.Fields.Add("CD_ID", card.Design.CD_ID.ToString());
                    queryCardUsage.Fields.Add("CRD_SNR", card.CRD_SNR.ToString());
                    queryCardUsage.Fields.Add("APP_ID", pAppIdOrig);
                    dtCardUsage = queryCardUsage.ReturnData(dbase);
                    // The per-usage query text is chosen once by database type, and the same
                    // command object is then reused for every usage row.
                    if (dbase.DataBaseType == DataBaseType.Oracle)
                        queryCardUsage = new SelectCommand(QUERY_CARDUSAGE_ORACLEONLY);
                    else
                        queryCardUsage = new SelectCommand(QUERY_CARDUSAGE_SQLONLY);
                    foreach (DataRow cuRow in dtCardUsage.Rows)
                    {
                        // The fields are reset for each usage row before the six keys are added
                        // again, so a row's lookup carries only its own application and CU_TSN.
                        queryCardUsage.ClearFields_And_Conditions();
                        queryCardUsage.Fields.Add("ISS_ID", card.Issuer.ISS_ID.ToString());
                        queryCardUsage.Fields.Add("CD_ID", card.Design.CD_ID.ToString());
                        queryCardUsage.Fields.Add("CRD_SNR", card.CRD_SNR.ToString());
                        queryCardUsage.Fields.Add("APP_ISS_ID", cuRow["APP_ISS_ID"]);
                        queryCardUsage.Fields.Add("APP_ID", cuRow["APP_ID"]);
                        queryCardUsage.Fields.Add("CU_TSN", cuRow["CU_TSN"]);
                        dtAttachedPurses = queryCardUsage.ReturnData(dbase);
                        if (dtAttachedPurses.Rows.Count > 0)
                        {
                            foreach (DataRow dtRow in dtAttachedPurses.Rows)
                            {
                                if (Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]) != 0)
                                {
                                    // Entries from this path take their origin application and
                                    // their TSN from the usage row (CU_TSN), while value, date and
                                    // serie come from the attached purse row.
                                    if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                        PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]), ProcessNullDate(dtRow["CAC_PURSEADATE"]), Convert.ToDecimal(cuRow["APP_ID"]), Convert.ToDecimal(cuRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(cuRow["CU_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]))));
                                    else
                                        PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]), ProcessNullDate(dtRow["CAC_PURSEADATE"]), Convert.ToDecimal(cuRow["APP_ID"]), Convert.ToDecimal(cuRow["APP_ISS_ID"]), Convert.ToDecimal(cuRow["APP_ID"]), Convert.ToDecimal(cuRow["APP_ISS_ID"]), Convert.ToDecimal(cuRow["CU_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]))));
                                }
                                if (Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]) != 0)
                                {
                                    if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                        PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]), ProcessNullDate(dtRow["CAC_PURSEBDATE"]), Convert.ToDecimal(cuRow["APP_ID"]), Convert.ToDecimal(cuRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(cuRow["CU_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]))));
                                    else
                                        PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]), ProcessNullDate(dtRow["CAC_PURSEBDATE"]), Convert.ToDecimal(cuRow["APP_ID"]), Convert.ToDecimal(cuRow["APP_ISS_ID"]), Convert.ToDecimal(cuRow["APP_ID"]), Convert.ToDecimal(cuRow["APP_ISS_ID"]), Convert.ToDecimal(cuRow["CU_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]))));
                                }
                            }
                        }
                    }
                }
                // Account rows are merged after the balance and usage passes so they can override
                // those entries. Unlike the queries above, these fields are passed as raw values
                // rather than strings.
                queryCardUsage = new SelectCommand(QUERY_CARDACCOUNT);
                queryCardUsage.Fields.Add("ISS_ID", card.Issuer.ISS_ID);
                queryCardUsage.Fields.Add("CD_ID", card.Design.CD_ID);
                queryCardUsage.Fields.Add("CRD_SNR", card.CRD_SNR);
                queryCardUsage.Fields.Add("APP_ID", pAppIdOrig);

                dtCardUsage = queryCardUsage.ReturnData(dbase);
                if (dtCardUsage.Rows.Count > 0)
                {
                    foreach (DataRow dtRow in dtCardUsage.Rows)
                    {
                        // The DBNull check comes first because Convert.ToDecimal would throw on a
                        // null value, and the && short-circuit skips the conversion when the
                        // column is null.
                        if (dtRow["CAC_PURSEAVALUE"] != DBNull.Value && Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]) != 0)
                        {
                            findPurseCard = new FindPurseCard();
                            findPurseCard.AppID = Convert.ToDecimal(dtRow["APP_ID"]);
                            findPurseCard.ISS_ID = Convert.ToDecimal(dtRow["APP_ISS_ID"]);
                            findPurseCard.PurseType = PurseType.A;
                            findPurseCard.CRS_ID = Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]));
                            PurseCard brd;
                            // Looks for an existing entry using the application, issuer, purse
                            // type A and serie taken from this account row.
                            brd = PurseCards.Find(findPurseCard.CardValues);
                            // For example, an existing entry with TSN 40 and CAC_TSN 42 is
                            // replaced by the account values with TSN 42, and an equal TSN is also
                            // replaced. With CAC_TSN 38 the existing entry stays and nothing is
                            // added for this purse.
                            if (brd != null && brd.TSN <= Convert.ToDecimal(dtRow["CAC_TSN"]))
                            {
                                // The found entry is removed only when its purse type is A, but
                                // the account entry is added either way, so a non-A match would
                                // remain alongside it.
                                if (brd.PURSE == PurseType.A)
                                    PurseCards.Remove(brd);
                                if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                    PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]), ProcessNullDate(dtRow["CAC_PURSEADATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]))));
                                else
                                    PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]), ProcessNullDate(dtRow["CAC_PURSEADATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]))));
                            }
                            else if (brd == null)
                            {
                                if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                    PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]), ProcessNullDate(dtRow["CAC_PURSEADATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]))));
                                else
                                    PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_PURSEAVALUE"]), ProcessNullDate(dtRow["CAC_PURSEADATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEASERIE"]))));
                            }
                        }
                        if (dtRow["CAC_PURSEBVALUE"] != DBNull.Value && Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]) != 0)
                        {
                            findPurseCard = new FindPurseCard();
                            findPurseCard.AppID = Convert.ToDecimal(dtRow["APP_ID"]);
                            findPurseCard.ISS_ID = Convert.ToDecimal(dtRow["APP_ISS_ID"]);
                            findPurseCard.PurseType = PurseType.B;
                            findPurseCard.CRS_ID = Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]));
                            PurseCard brd;
                            brd = PurseCards.Find(findPurseCard.CardValues);
                            // Same merge rule as purse A: replace when the existing TSN is not
                            // greater than CAC_TSN, add when nothing matches, and otherwise keep
                            // the existing entry.
                            if (brd != null && brd.TSN <= Convert.ToDecimal(dtRow["CAC_TSN"]))
                            {
                                if (brd.PURSE == PurseType.B)
                                {
                                    PurseCards.Remove(brd);
                                }
                                if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                    PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]), ProcessNullDate(dtRow["CAC_PURSEBDATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]))));
                                else
                                    PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]), ProcessNullDate(dtRow["CAC_PURSEBDATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]))));
                            }
                            else if (brd == null)
                            {
                                if (pAppIssIdDest > 0 && pAppIdDest > 0)
                                    PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]), ProcessNullDate(dtRow["CAC_PURSEBDATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]))));
                                else
                                    PurseCards.Add(new PurseCard(PurseType.B, Convert.ToDecimal(dtRow["CAC_PURSEBVALUE"]), ProcessNullDate(dtRow["CAC_PURSEBDATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["CAC_TSN"]), Convert.ToDecimal(this.ProcessDbNull(dtRow["CAC_PURSEBSERIE"]))));
                            }
                        }
                    }
                }
            }

            // This step runs for every transfer type, including recharge-only.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
            {
                List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
                SqlQuery sq;

                // The parameters are added in a fixed order; the result checks below read them by
                // position, so inserting or reordering parameters before P_RESULT_MSG would break
                // those lookups.
                sq = new SqlQuery(DataBase.Instance.CreateDatabase(), "WADM_RETURNRECHARGEPENDING");
                IDataParameter parameter;


                parameter = sq.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // P_PROC_VERSION is sent as a fixed input value.
                parameter.Value = "10001";
                parameters.Add(parameter);

                parameter = sq.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                parameter.ParameterName = "P_RESULT";
                // P_RESULT is an output status. Only the value "1" counts as success when it is
                // checked after the call.
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;
                parameters.Add(parameter);

                parameter = sq.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)parameter).Size = 200;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = string.Empty;
                parameters.Add(parameter);


                parameter = sq.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "p_ISS_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = card.Issuer.ISS_ID;
                parameters.Add(parameter);

                parameter = sq.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "p_CD_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = card.Design.CD_ID;
                parameters.Add(parameter);

                parameter = sq.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "p_CRD_SNR";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = card.CRD_SNR;
                parameters.Add(parameter);

                // The output cursor parameter supplies the rows that ExecuteDataTableProc returns
                // as the pending-credit table.
                parameter = sq.DataBase.CreateParameter();
                parameter.DbType = DbType.Object;
                parameter.ParameterName = "p_Cursor";
                parameter.Direction = ParameterDirection.Output;
                ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
                parameters.Add(parameter);

                parameter = sq.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "p_APP_ID";
                parameter.Direction = ParameterDirection.Input;
                // A value of -1 is passed as SQL NULL for p_APP_ID, and the same rule applies to
                // the issuer id below. The SelectCommand queries above pass -1 through unchanged.
                if (pAppIdOrig != -1)
                    parameter.Value = pAppIdOrig;
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = sq.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "p_APP_ISS_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pAppIssIdOrig != -1)
                    parameter.Value = pAppIssIdOrig;
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                sq.Parameters.AddRange(parameters);
                dtCardUsedButNotReleased = sq.ExecuteDataTableProc();
                // Parameters[1] is P_RESULT and Parameters[2] is P_RESULT_MSG because of the
                // AddRange order. Any status other than "1" throws, and the rows just read are
                // then discarded, with PurseCards keeping the entries already added.
                if (sq.Parameters[1].Value.ToString() != "1")
                {
                    throw new Exception("Erro WADM_RETURNRECHARGEPENDING:" + sq.Parameters[2].Value.ToString());
                }

            }
            else
            {
                // Outside Oracle, pending credits come from a query filtered by card and APP_ID
                // only, without the origin issuer.
                queryCardUsage = new SelectCommand(QUERY_UNRELEASED_CREDITS);
                queryCardUsage.Fields.Add("ISS_ID", card.Issuer.ISS_ID.ToString());
                queryCardUsage.Fields.Add("CD_ID", card.Design.CD_ID.ToString());
                queryCardUsage.Fields.Add("CRD_SNR", card.CRD_SNR.ToString());
                queryCardUsage.Fields.Add("APP_ID", pAppIdOrig);
                dtCardUsedButNotReleased = queryCardUsage.ReturnData(dbase);
            }

            #region Valor de NPV pendente de utilização (usado mas não liberado)
            // Each pending credit becomes a purse A entry carrying its order keys, expiration date
            // and rdtId. No zero-value check or merge is done, so these entries are appended even
            // when a matching purse already exists.
            if (dtCardUsedButNotReleased.Rows.Count > 0)
            {
                int rdtId = 0;
                DateTime Vencimento = DateTime.MinValue;
                foreach (DataRow dtRow in dtCardUsedButNotReleased.Rows)
                {
                    // Vencimento and rdtId are looked up anew for every row from the order keys
                    // (PRV_ID, ROM_TRANID, ROM_SEQNBR, plus ROD_SEQNBR for rdtId), so a value from
                    // one row never carries over to the next.
                    Vencimento = GetOrderExpirationDate(Convert.ToInt32(ProcessDbNull(dtRow["PRV_ID"])), Convert.ToInt32(ProcessDbNull(dtRow["ROM_TRANID"])), Convert.ToInt32(ProcessDbNull(dtRow["ROM_SEQNBR"])));
                    rdtId = GetOrderRdtId(Convert.ToInt32(ProcessDbNull(dtRow["PRV_ID"])), Convert.ToInt32(ProcessDbNull(dtRow["ROM_TRANID"])), Convert.ToInt32(ProcessDbNull(dtRow["ROM_SEQNBR"])), Convert.ToInt32(ProcessDbNull(dtRow["ROD_SEQNBR"])));
                    if (pAppIssIdDest > 0 && pAppIdDest > 0)
                    {
                        // The TSN and serie are passed as 0 because these entries come from orders
                        // rather than card balance rows, and the value is CAC_TRANVALUE.
                        PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_TRANVALUE"]), ProcessNullDate(dtRow["CAC_TRANDATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), pAppIdDest, pAppIssIdDest, 0, 0, Convert.ToDecimal(ProcessDbNull(dtRow["PRV_ID"])), Convert.ToDecimal(ProcessDbNull(dtRow["ROM_TRANID"])), Convert.ToDecimal(ProcessDbNull(dtRow["ROM_SEQNBR"])), Convert.ToDecimal(ProcessDbNull(dtRow["ROD_SEQNBR"])), Vencimento, rdtId));                        
                    }
                    else
                    {
                        PurseCards.Add(new PurseCard(PurseType.A, Convert.ToDecimal(dtRow["CAC_TRANVALUE"]), ProcessNullDate(dtRow["CAC_TRANDATE"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), Convert.ToDecimal(dtRow["APP_ID"]), Convert.ToDecimal(dtRow["APP_ISS_ID"]), 0, 0, Convert.ToDecimal(ProcessDbNull(dtRow["PRV_ID"])), Convert.ToDecimal(ProcessDbNull(dtRow["ROM_TRANID"])), Convert.ToDecimal(ProcessDbNull(dtRow["ROM_SEQNBR"])), Convert.ToDecimal(ProcessDbNull(dtRow["ROD_SEQNBR"])), Vencimento, rdtId));
                    }
                }
            }
            #endregion

            // The check counts every entry already in the list, including ones added before this
            // call. For example, a card with two applications and an empty list gets two A entries
            // of value 0, dated now, each pointing at the destination override or back at itself.
            if (PurseCards.Count == 0)
            {
                foreach (CardApplication cardApp in card.CardApplications)
                {
                    if (pAppIssIdDest > 0 && pAppIdDest > 0)
                        PurseCards.Add(new PurseCard(PurseType.A, 0, DateTime.Now, cardApp.APP_ID, cardApp.ISS_ID, pAppIdDest, pAppIssIdDest, 0, 0));
                    else
                        PurseCards.Add(new PurseCard(PurseType.A, 0, DateTime.Now, cardApp.APP_ID, cardApp.ISS_ID, cardApp.APP_ID, cardApp.ISS_ID, 0, 0));
                }
            }

            // The total sums VALUE over every entry now in the list, so the zero fallback entries
            // add nothing.
            foreach (PurseCard pc in PurseCards)
                TransferTotalValue += pc.VALUE;
        }
        /// <summary>
        /// Runs the GET_LAST_BALANCE_FROM_SPARK stored procedure for one card, identified by
        /// issuer, design and serial number, as three decimal inputs. It reads no output and
        /// returns nothing, so any effect happens only on the database side; it runs on a freshly
        /// created database instance.
        /// </summary>
        public static void LastBalance(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            SqlQuery sq = new SqlQuery(DataBase.Instance.CreateDatabase(), "GET_LAST_BALANCE_FROM_SPARK");

            System.Data.IDataParameter ISS_ID = sq.DataBase.CreateParameter();
            ISS_ID.DbType = System.Data.DbType.Decimal;
            ISS_ID.ParameterName = "ISS_ID";
            ISS_ID.Direction = System.Data.ParameterDirection.Input;
            ISS_ID.Value = pISS_ID;

            System.Data.IDataParameter CD_ID = sq.DataBase.CreateParameter();
            CD_ID.DbType = System.Data.DbType.Decimal;
            CD_ID.ParameterName = "CD_ID";
            CD_ID.Direction = System.Data.ParameterDirection.Input;
            CD_ID.Value = pCD_ID;

            System.Data.IDataParameter CRD_SNR = sq.DataBase.CreateParameter();
            CRD_SNR.DbType = System.Data.DbType.Decimal;
            CRD_SNR.ParameterName = "CRD_SNR";
            CRD_SNR.Direction = System.Data.ParameterDirection.Input;
            CRD_SNR.Value = pCRD_SNR;

            // The three parameters are added in issuer, design and serial order, each bound by
            // name.
            sq.Parameters.Add(ISS_ID);
            sq.Parameters.Add(CD_ID);
            sq.Parameters.Add(CRD_SNR);

            sq.ExecuteNonQueryProc();
        }
    }
}
