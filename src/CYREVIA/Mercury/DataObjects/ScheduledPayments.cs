/*
 * Creates, renders and maintains scheduled-payment rows in SCHEDULEDPAYMENTS. SaveScheduledPayment
 * gathers an order, its cedente row, the next NossoNumero value and system parameters, computes
 * the amount and up to four participant shares, and inserts one row in a transaction; if a
 * status-A row already exists for the order, it returns that row's SP_ID instead. The three Create
 * methods reread the row through GetScheduledPayment, join order, cedente, address and document
 * data, and hand them to CobreBemX (HTML), BoletoNet (PDF bytes) or a CollectionBillet template
 * (HTML). The remaining methods query pending or registered rows and change status or file flags.
 * Most results travel in an OperationResult, with failures stored as OperationException rather
 * than thrown.
 */
using System;
using System.Data;
using System.Text;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CobreBemX;
using System.Collections.Generic;
using System.Globalization;


using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// The class has no fields apart from the query constant below, so calls share nothing except
    /// what they write to the database or pass as arguments.
    /// </summary>
    public static class ScheduledPayments
    {
        /// <summary>
        /// GetSprcId fills the &gt;&gt; parameters. A code stored with a null BK_ID matches every
        /// bank, so for one external code both a bank-specific row and a shared row can qualify.
        /// </summary>
        private const string gQUERYRETURN_ERRORRETURNCODE = "SELECT " +
            "    SPRC_ID" +
            ",   SPRC_EXTERNALCODE" +
            ",   SPRC_DESCRIPTION " +
            "FROM SCHEDULEDPAYMENTSRETURNCODES " +
            "WHERE SPRC_EXTERNALCODE = >>SPRC_EXTERNALCODE " +
            "AND (BK_ID = >>BK_ID OR BK_ID IS NULL)";

        /// <summary>
        /// Places the digits of pValue into the '#' slots of pMask, aligned from the right, and
        /// keeps the mask's literal characters between them; non-digits in pValue are dropped
        /// first. The result starts at the leftmost '#' that received a digit. A short value
        /// therefore yields a shortened mask, an empty value yields an empty string, and leading
        /// digits beyond the mask's '#' count are lost. With mask ###.###.###-##, 123.456.789-01
        /// gives 123.456.789-01, 12345 gives 123-45, and 13 digits lose their first two.
        /// </summary>
        public static string FormatDocument(string pValue, string pMask)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in pValue)
            {
                if (Char.IsNumber(c))
                    sb.Append(c);
            }

            int indexMask = pMask.Length;
            int indexNumber = sb.Length;

            // Walks the mask right to left, using up one digit per '#'. For 12345 and
            // ###.###.###-## it visits positions 13 down to 8 and stops with indexMask 8 and
            // indexNumber 0, because all five digits have been placed.
            while ((indexNumber > 0 && indexMask > 0))
                if (pMask[--indexMask] == '#')
                    indexNumber--;

            StringBuilder sbNumber = new StringBuilder();
            // Writes forward from where the walk stopped, putting the next digit into each '#' and
            // copying other mask characters. In the 12345 example, mask[8..13] (###-##) becomes
            // 123-45. The number of digits written equals the number of '#' counted during the
            // walk, so reading from sb never runs past its end.
            for (; indexMask < pMask.Length; indexMask++)
                sbNumber.Append(pMask[indexMask] == '#' ? sb[indexNumber++] : pMask[indexMask]);

            return sbNumber.ToString();
        }

        /// <summary>
        /// Runs qReturnScheduledPayments with pFieldScheduledPayment passed to AddParameter and
        /// returns the DataTable in ReturnObject. SaveScheduledPayment and the three Create methods
        /// depend on it, and the Create methods read Rows[0], so callers must pass fields that
        /// select the intended row. Exceptions, including connection failures, go into
        /// OperationException instead of being thrown.
        /// </summary>
        public static OperationResult GetScheduledPayment(DataFieldCollection pFieldScheduledPayment, ConnectionInfo pConnInfo)
        {
            SqlQuery mSqlQuery;
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);
                mSqlQuery = new SqlQuery(mDataBase, QueryDictionaries.ScheduledPaymentsQd.qReturnScheduledPayments);
                mSqlQuery.AddParameter(pFieldScheduledPayment);

                mOR.ReturnObject = mSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Builds and inserts one scheduled payment for the order in pFieldOrderMt, or returns the
        /// SP_ID of an existing status-A row for it. All reads run first through other helpers. A
        /// Transaction is opened only for the insert and the optional overdue processing, so a
        /// failure before that point leaves nothing to undo. On success ReturnObject holds the
        /// insert's result; otherwise the returned OperationResult carries the failure of the step
        /// that stopped it.
        /// </summary>
        public static OperationResult SaveScheduledPayment(DataFieldCollection pFieldOrderMt, DataFieldCollection pFieldWebProduct, DataFieldCollection pFieldCedente, string pSystemParamtersType, string pSchedulePaymentType, ConnectionInfo pConnInfo)
        {
            decimal mSP_ACTION = 0;
            decimal mPenaltyTypeResult = 0;
            decimal mInterestTypeResult = 0;
            object mOD_DATEResult = null;
            object mOD_LIBDATE = null;
            decimal mBalanceRechargeOrder = 0;
            decimal mBalanceCardOrder = 0;
            decimal mBalanceAdminTaxOrder = 0;
            decimal mCED_VALORBOLETO = 0;
            DataTable mDtVerifyScheduledPayment = new DataTable();
            DataTable mDtOrderMt = new DataTable();
            DataTable mDtCedente = new DataTable();
            Transaction mTransaction = null;
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();
            DataFieldCollection mDFNossoNumero = new DataFieldCollection();
            DataFieldCollection mDFData = new DataFieldCollection();
            DataFieldCollection mDFFieldScheduledPayments = new DataFieldCollection();
            DataFieldCollection mDFCondition = new DataFieldCollection();
            DataFieldCollection mDFValues = new DataFieldCollection();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);

                //verifica se a fatura já existe para não criar duplicado
                mDFFieldScheduledPayments.Add(ScheduledPaymentTd._OD_ID, pFieldOrderMt[OrderMtTd._OD_ID]);
                mDFFieldScheduledPayments.Add(ScheduledPaymentTd._SP_STATUS, "A");
                mOR = GetScheduledPayment(mDFFieldScheduledPayments, pConnInfo);
                if (mOR.IsValid)
                {
                    mDtVerifyScheduledPayment = (DataTable)mOR.ReturnObject;
                    if (mDtVerifyScheduledPayment.Rows.Count > 0)
                    {
                        // A repeated call for the same order returns the same id without
                        // inserting.
                        mOR.ReturnObject = Convert.ToDecimal(mDtVerifyScheduledPayment.Rows[0][ScheduledPaymentTd._SP_ID.Name]);
                        return mOR;
                    }
                }

                mOR = OrderMt.ReturnOrderMt(pFieldOrderMt, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtOrderMt = (DataTable)mOR.ReturnObject;

                // An order query that succeeds with no rows is turned into an error named
                // OrderMtNotFound, because every later step reads Rows[0] of this table.
                if (mDtOrderMt.Rows.Count == 0)
                {
                    mOR.OperationException = new SerializableException(new Exception("OrderMtNotFound"));
                    return mOR;
                }

                mOR = Cedente.ReturnCedente(pFieldCedente, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtCedente = (DataTable)mOR.ReturnObject;
                // The bank and cedente ids for the new row come from the caller's fields, not from
                // the row ReturnCedente loaded. The loaded row supplies only the fee, penalty,
                // interest and participant data.
                decimal mBankId = pFieldCedente[CedenteTd._BK_ID].DBToDecimal();
                decimal mCedenteId = pFieldCedente[CedenteTd._CED_ID].DBToDecimal();


                // Everything that builds and inserts the row is inside this branch. If the next
                // NossoNumero value cannot be obtained, the branch is skipped and that failed
                // result is returned, so neither a row nor a transaction is created.
                mOR = NossoNumero.ReturnNextNnSeqValue(pFieldCedente, pSystemParamtersType, pConnInfo);
                if (mOR.IsValid)
                {
                    mDFNossoNumero = (DataFieldCollection)mOR.ReturnObject;

                    // bolVencPrimVenc decides how SP_DTVCTO is set. Case 0 adds numVencPrimVenc
                    // days to OD_DATE: an order dated 10/03 with 5 days gets 15/03. Cases 1 and 2,
                    // and any other value, leave the date null, so the column is not sent. Case 3
                    // copies OD_LIBDATE as read; a DBNull there is not null, so it is still added
                    // below.
                    string mFirstOverdueDay = Select.SystemParameter(pSystemParamtersType, SystemParameterTd.Values.bolVencPrimVenc.ToString(), pConnInfo).ReturnObject.ToString();
                    
                    switch (mFirstOverdueDay)
                    {
                        case "0": //Corta na data de vencimento
                            mOD_DATEResult = Convert.ToDateTime(mDtOrderMt.Rows[0][OrderMtTd._OD_DATE.Name].ToString()).AddDays(Convert.ToDouble(Select.SystemParameter(pSystemParamtersType, SystemParameterTd.Values.numVencPrimVenc.ToString(), pConnInfo).ReturnObject));
                            break;
                        case "1": //Corta no dia da liberação do WebSales         
                            mOD_DATEResult = null;
                            break;
                        case "2": //Corta no dia da liberação do boleto                       
                            mOD_DATEResult = null;
                            break;
                        case "3": //Corta na data da data informada pelo cliente
                            mOD_DATEResult = mDtOrderMt.Rows[0][OrderMtTd._OD_LIBDATE.Name];
                            break;
                        default:
                            break;
                    }

                    // SP_NN takes the sequence value and NN_ID the NossoNumero row it came from.
                    // The billet renderers later read SP_NN back from the saved row.
                    mDFValues.Clear();
                    mDFValues.Add(ScheduledPaymentTd._BK_ID, mBankId);
                    mDFValues.Add(ScheduledPaymentTd._CED_ID, mCedenteId);
                    mDFValues.Add(ScheduledPaymentTd._NN_ID, mDFNossoNumero[NossoNumeroTd._NN_ID]);
                    mDFValues.Add(ScheduledPaymentTd._SP_NN, mDFNossoNumero[NossoNumeroTd._NN_SEQVALUE]);
                    if (mOD_DATEResult != null)
                        mDFValues.Add(ScheduledPaymentTd._SP_DTVCTO, mOD_DATEResult);
                    mDFValues.Add(ScheduledPaymentTd._OD_ID, mDtOrderMt.Rows[0][OrderMtTd._OD_ID.Name]);
                    mDFValues.Add(ScheduledPaymentTd._PRV_ID, mDtOrderMt.Rows[0][OrderMtTd._PRV_ID.Name]);

                    // SP_DTPROCESS is sent from OD_LIBDATE only when the order has one. The same
                    // field is added again further down with today's date as text.
                    mOD_LIBDATE = mDtOrderMt.Rows[0][OrderMtTd._OD_LIBDATE.Name];
                    if (mOD_LIBDATE != DBNull.Value && mOD_LIBDATE != null)
                        mDFValues.Add(ScheduledPaymentTd._SP_DTPROCESS, mOD_LIBDATE);

                    // A failed balance query leaves that balance at 0 rather than aborting. The
                    // admin tax read below is read without such a guard, and a DBNull there throws
                    // into the catch.
                    mOR = OrderMt.ReturnBalanceRechargeOrder(pFieldOrderMt, pConnInfo);
                    if (mOR.IsValid)
                        mBalanceRechargeOrder = Convert.ToDecimal(mOR.ReturnObject);

                    mOR = OrderMt.ReturnBalanceCardOrder(pFieldOrderMt, pConnInfo);
                    if (mOR.IsValid)
                        mBalanceCardOrder = Convert.ToDecimal(mOR.ReturnObject);

                    mBalanceAdminTaxOrder = Convert.ToDecimal(mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name]);

                    // A null or DBNull billet fee stays 0. The fee is kept apart from SP_VALUE and
                    // is added to it only when a billet is rendered.
                    if (mDtCedente.Rows[0][CedenteTd._CED_VALORBOLETO.Name] != DBNull.Value && mDtCedente.Rows[0][CedenteTd._CED_VALORBOLETO.Name] != null)
                        mCED_VALORBOLETO = Convert.ToDecimal(mDtCedente.Rows[0][CedenteTd._CED_VALORBOLETO.Name]);

                    // Penalty data is copied only when both type and value are set, and the
                    // interest block below follows the same rule. The renderers later treat a type
                    // above 0 as a percentage and any other type as an amount.
                    if (mDtCedente.Rows[0][CedenteTd._CED_PENALTYTYPE.Name] != DBNull.Value && mDtCedente.Rows[0][CedenteTd._CED_PENALTYVALUE.Name] != DBNull.Value)
                    {
                        mPenaltyTypeResult = mDtCedente.Rows[0][CedenteTd._CED_PENALTYTYPE.Name].DBToDecimal();
                        decimal mPenaltyValueResult = mDtCedente.Rows[0][CedenteTd._CED_PENALTYVALUE.Name].DBToDecimal();

                        mDFValues.Add(ScheduledPaymentTd._SP_PENALTYTYPE, mPenaltyTypeResult);
                        mDFValues.Add(ScheduledPaymentTd._SP_PENALTYAMNT, mPenaltyValueResult);
                    }

                    if (mDtCedente.Rows[0][CedenteTd._CED_INTERESTTYPE.Name] != DBNull.Value && mDtCedente.Rows[0][CedenteTd._CED_INTERESTVALUE.Name] != DBNull.Value)
                    {
                        mInterestTypeResult = mDtCedente.Rows[0][CedenteTd._CED_INTERESTTYPE.Name].DBToDecimal();
                        decimal mInterestValueResult = mDtCedente.Rows[0][CedenteTd._CED_INTERESTVALUE.Name].DBToDecimal();

                        mDFValues.Add(ScheduledPaymentTd._SP_INTERESTTYPE, mInterestTypeResult);
                        mDFValues.Add(ScheduledPaymentTd._SP_INTERESTAMNT, mInterestValueResult);
                    }

                    // SP_VALUE is recharge plus card plus admin tax, e.g. 100 + 20 + 5 = 125.
                    // mBalanceOrder repeats this sum and is the base for the participant shares.
                    mDFValues.Add(ScheduledPaymentTd._SP_VALUE, mBalanceRechargeOrder + mBalanceCardOrder + mBalanceAdminTaxOrder);

                    decimal mBalanceOrder = mBalanceRechargeOrder + mBalanceCardOrder + mBalanceAdminTaxOrder;

                    mDFValues.Add(ScheduledPaymentTd._SP_VALORBOLETO, mCED_VALORBOLETO);
                    mDFValues.Add(ScheduledPaymentTd._SP_TYPE, pSchedulePaymentType);

                    // The cast requires VerifyCondition to put a bool in ReturnObject for
                    // condition 10; anything else throws into the catch before any transaction
                    // exists. A true result stores SP_ACTION 1, otherwise 0.
                    bool mValidatePrecreditProduct = (bool)WebProductxWebProductCondition.VerifyCondition(pFieldWebProduct[WebProductTd._WPD_ID].DBToDecimal(), 10, pConnInfo).ReturnObject;

                    if (mValidatePrecreditProduct)
                        mSP_ACTION = 1;
                    else
                        mSP_ACTION = 0;
                    mDFValues.Add(ScheduledPaymentTd._SP_ACTION, mSP_ACTION);

                    mDFValues.Add(ScheduledPaymentTd._SP_STATUS, "A");
                    // SP_REGDATE gets the server's local time. The SP_DTPROCESS text that follows
                    // uses the dd/MM/yyyy pattern, in which .NET replaces '/' with the current
                    // culture's date separator.
                    mDFValues.Add(ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    mDFValues.Add(ScheduledPaymentTd._SP_DTPROCESS, DateTime.Now.ToString("dd/MM/yyyy"));

                    mDFValues.Add(ScheduledPaymentTd._SP_REGUSER, "VTWEB");

                    // SP_FILEGENERATED starts at 0. In this class, only UpdateFileGenerate and
                    // CancelBillet change it later.
                    mDFValues.Add(ScheduledPaymentTd._SP_FILEGENERATED, Convert.ToInt32(0));

                    // Participant shares are computed only when at least one of CED_CODPART1 to
                    // CED_CODPART4 is non-empty. Each participant with a code gets
                    // round(mBalanceOrder × percentage / 100, 2); participants without a code stay
                    // null and are not stored. When the rounded total is positive, the shares are
                    // then corrected so they add up exactly to mBalanceOrder.
                    if (!string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART1.Name].ToString()) || !string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART2.Name].ToString()) ||
                        !string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART3.Name].ToString()) || !string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART4.Name].ToString()))
                    {
                        Decimal TotalPercentParticipe = 0;
                        Decimal? Part1percentValue = null;
                        Decimal? Part2percentValue = null;
                        Decimal? Part3percentValue = null;
                        Decimal? Part4percentValue = null;

                        // Example: a 125.00 order with 60% and 40% gives 75.00 and 50.00, which
                        // already sum to the order and need no correction. Three shares of 33.33%
                        // on 100.00 give 33.33 each, for a total of 99.99.
                        if (!string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART1.Name].ToString()))
                            Part1percentValue = Math.Round((mBalanceOrder * (mDtCedente.Rows[0][CedenteTd._CED_PERCPART1.Name].DBToDecimal() / 100)), 2);
                        if (!string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART2.Name].ToString()))
                            Part2percentValue = Math.Round((mBalanceOrder * (mDtCedente.Rows[0][CedenteTd._CED_PERCPART2.Name].DBToDecimal() / 100)), 2);
                        if (!string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART3.Name].ToString()))
                            Part3percentValue = Math.Round((mBalanceOrder * (mDtCedente.Rows[0][CedenteTd._CED_PERCPART3.Name].DBToDecimal() / 100)), 2);
                        if (!string.IsNullOrEmpty(mDtCedente.Rows[0][CedenteTd._CED_CODPART4.Name].ToString()))
                            Part4percentValue = Math.Round((mBalanceOrder * (mDtCedente.Rows[0][CedenteTd._CED_PERCPART4.Name].DBToDecimal() / 100)), 2);


                        TotalPercentParticipe += (Part1percentValue ?? 0) + (Part2percentValue ?? 0) + (Part3percentValue ?? 0) + (Part4percentValue ?? 0);

                        // When the shares total less than the order, the whole gap goes to the
                        // smallest set share, or to the lowest-numbered one on a tie. With three
                        // shares of 33.33 on 100.00 the gap is 0.01, so part 1 becomes 33.34. The
                        // gap is not limited to rounding: a single participant at 50% of 100.00
                        // gets 50.00 plus the remaining 50.00, ending at 100.00.
                        if (TotalPercentParticipe > 0 && mBalanceOrder > TotalPercentParticipe)
                        {
                            // A share that is not set is ranked above every set share here, so the
                            // smallest value can only match a set share that is equal to it.
                            decimal cdblMinPercValue = Math.Min(Part1percentValue ?? decimal.MaxValue, Math.Min(Part2percentValue ?? decimal.MaxValue, Math.Min(Part3percentValue ?? decimal.MaxValue, Part4percentValue ?? decimal.MaxValue)));
                            if (Part1percentValue == cdblMinPercValue && Part1percentValue != null)
                                Part1percentValue += mBalanceOrder - TotalPercentParticipe;
                            else if (Part2percentValue == cdblMinPercValue && Part2percentValue != null)
                                Part2percentValue += mBalanceOrder - TotalPercentParticipe;
                            else if (Part3percentValue == cdblMinPercValue && Part3percentValue != null)
                                Part3percentValue += mBalanceOrder - TotalPercentParticipe;
                            else if (Part4percentValue == cdblMinPercValue && Part4percentValue != null)
                                Part4percentValue += mBalanceOrder - TotalPercentParticipe;
                        }
                        else if (TotalPercentParticipe > 0 && TotalPercentParticipe > mBalanceOrder)
                        {
                            // When the shares total more than the order, the excess is taken from
                            // the largest shares. Each pass finds the current maximum (unset
                            // shares count as -1 and never match). It then reduces, in part order,
                            // every share equal to that maximum until the excess is used up,
                            // zeroing a share when the excess is at least its size. Example: 10.00
                            // with three 90% shares gives 9, 9, 9 and an excess of 17. Part 1
                            // drops to 0, leaving 8; part 2 drops to 1; the result is 0, 1, 9.
                            Decimal? cdblDifference = TotalPercentParticipe - mBalanceOrder;
                            while (cdblDifference > 0)
                            {
                                Decimal cdblMaxPercValue = Math.Max(Part1percentValue ?? -1, Math.Max(Part2percentValue ?? -1, Math.Max(Part3percentValue ?? -1, Part4percentValue ?? -1)));
                                if (Part1percentValue == cdblMaxPercValue && cdblDifference > 0)
                                {
                                    if (cdblDifference < Part1percentValue)
                                    {
                                        Part1percentValue -= cdblDifference;
                                        cdblDifference = 0;
                                    }
                                    else if (cdblDifference == Part1percentValue)
                                    {
                                        cdblDifference = 0;
                                        Part1percentValue = 0;
                                    }
                                    else
                                    {
                                        cdblDifference -= Part1percentValue;
                                        Part1percentValue = 0;
                                    }
                                }

                                if (Part2percentValue == cdblMaxPercValue && cdblDifference > 0)
                                {
                                    if (cdblDifference < Part2percentValue)
                                    {
                                        Part2percentValue -= cdblDifference;
                                        cdblDifference = 0;
                                    }
                                    else if (cdblDifference == Part2percentValue)
                                    {
                                        cdblDifference = 0;
                                        Part2percentValue = 0;
                                    }
                                    else
                                    {
                                        cdblDifference -= Part2percentValue;
                                        Part2percentValue = 0;
                                    }
                                }

                                if (Part3percentValue == cdblMaxPercValue && cdblDifference > 0)
                                {
                                    if (cdblDifference < Part3percentValue)
                                    {
                                        Part3percentValue -= cdblDifference;
                                        cdblDifference = 0;
                                    }
                                    else if (cdblDifference == Part3percentValue)
                                    {
                                        cdblDifference = 0;
                                        Part3percentValue = 0;
                                    }
                                    else
                                    {
                                        cdblDifference -= Part3percentValue;
                                        Part3percentValue = 0;
                                    }
                                }

                                if (Part4percentValue == cdblMaxPercValue && cdblDifference > 0)
                                {
                                    if (cdblDifference < Part4percentValue)
                                    {
                                        Part4percentValue -= cdblDifference;
                                        cdblDifference = 0;
                                    }
                                    else if (cdblDifference == Part4percentValue)
                                    {
                                        cdblDifference = 0;
                                        Part4percentValue = 0;
                                    }
                                    else
                                    {
                                        cdblDifference -= Part4percentValue;
                                        Part4percentValue = 0;
                                    }
                                }
                            }
                        }


                        // Only computed shares go into the insert, so the SP_PARTnVALUE columns of
                        // participants without a code are not sent.
                        if (Part1percentValue != null) mDFValues.Add(ScheduledPaymentTd._SP_PART1VALUE, Part1percentValue);
                        if (Part2percentValue != null) mDFValues.Add(ScheduledPaymentTd._SP_PART2VALUE, Part2percentValue);
                        if (Part3percentValue != null) mDFValues.Add(ScheduledPaymentTd._SP_PART3VALUE, Part3percentValue);
                        if (Part4percentValue != null) mDFValues.Add(ScheduledPaymentTd._SP_PART4VALUE, Part4percentValue);
                    }

                    // The transaction starts only here; none of the reads above ran inside it.
                    mTransaction = new Transaction(mDataBase);
                    mOR = ScheduledPaymentDo.Insert(mDataBase, mTransaction, mDFValues);

                    // When condition 33 holds, ProcOverdueBillet receives the insert's
                    // ReturnObject as the new id, together with the same transaction. Its changes
                    // are therefore committed or rolled back along with the insert.
                    bool mValidateCorbanProduct = (bool)WebProductxWebProductCondition.VerifyCondition(pFieldWebProduct[WebProductTd._WPD_ID].DBToDecimal(), 33, pConnInfo).ReturnObject;
                    if (mValidateCorbanProduct)
                    {
                        CYREVIA.Mercury.Library.Class.ScheduledPaymentsOverdue mScheduledPaymentsOverdue = new CYREVIA.Mercury.Library.Class.ScheduledPaymentsOverdue();
                        mScheduledPaymentsOverdue.ProcOverdueBillet(Convert.ToDecimal(mOR.ReturnObject), mTransaction);
                    }

                    // The commit depends only on the insert result, and mOR, returned below, still
                    // holds that result.
                    if (mOR.IsValid)
                        mTransaction.Commit();
                    else
                        mTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // mTransaction is null when the failure happened before the insert step, in which
                // case there is nothing to roll back.
                if (mTransaction != null)
                    mTransaction.Rollback();

                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Renders the scheduled payment selected by pFieldScheduled as a CobreBemX HTML billet and
        /// returns the HTML string in ReturnObject. It chains lookups of the payment, its order,
        /// the status-A cedente, and the user's status-A addresses and documents, returning at the
        /// first failed lookup. pPathLicenseFile is joined to CED_ARQUIVOLICENCA by plain
        /// concatenation, so it must end with its own separator. pLogoImage and pURLBilletImages go
        /// to PadroesBoletoEmail, and pCultInfo formats the currency in the instruction texts.
        /// </summary>
        public static OperationResult CreateBilletCobreBemX(DataFieldCollection pFieldScheduled, ConnectionInfo pConnInfo, 
				string pPathLicenseFile, string pLogoImage, 
				string pURLBilletImages, System.Globalization.CultureInfo pCultInfo)
        {
            string mNumberOfSequencyBilletDigits = "0";
            string mCPFResult = string.Empty;
            DataRow mDRUserAddressDelivery = null;
            DataRow[] mDRsUserAddressDelivery = null;
            DataRow[] mDRUserDocuments = null;
            DataTable mDtOrderMt = new DataTable();
            DataTable mDtScheduledPayment = new DataTable();
            DataTable mDtCedente = new DataTable();
            DataTable mDtUserAdress = new DataTable();
            DataTable mDtUserDocument = new DataTable();
            string mNumberOfDocument = string.Empty;
            OperationResult mOR = new OperationResult();
            DataFieldCollection mDFConditionOrderMt = new DataFieldCollection();
            DataFieldCollection mDFConditionCedente = new DataFieldCollection();
            DataFieldCollection mDFConditionUserAddress = new DataFieldCollection();
            DataFieldCollection mDFUserDocuments = new DataFieldCollection();

            try
            {
                mOR = GetScheduledPayment(pFieldScheduled, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtScheduledPayment = (DataTable)mOR.ReturnObject;

                // Rows[0] is read without a count check, so an empty payment table throws and ends
                // in the catch.
                mDFConditionOrderMt.Add(OrderMtTd._OD_ID, mDtScheduledPayment.Rows[0][OrderMtTd._OD_ID.Name]);
                mOR = OrderMt.ReturnOrderMtToCreateScheduledPayments(mDFConditionOrderMt, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtOrderMt = (DataTable)mOR.ReturnObject;

                // NumeroDocumento defaults to the order id. When system parameter USEROMTOBILLET
                // is 1 and a recharge order exists for this order, its receipt number is used
                // instead; a failed or empty lookup keeps the order id.
                mNumberOfDocument = mDtOrderMt.Rows[0][OrderMtTd._OD_ID.Name].ToString();

                string mUserOrderOMPToBillet = Select.SystemParameter("VTPORTAL", "USEROMTOBILLET", pConnInfo).ReturnObject.ToString();
                if (mUserOrderOMPToBillet == "1")
                {
                    mOR = OrderMt.ReturnRechargeOrderByOrderMt(mDFConditionOrderMt, pConnInfo);
                    if (mOR.IsValid)
                        if (((DataTable)mOR.ReturnObject).Rows.Count > 0)
                            mNumberOfDocument = ((DataTable)mOR.ReturnObject).Rows[0][RechargeOrderMtTd._ROM_RECEIPTNBR.Name].ToString();
                }

                mDFConditionCedente.Add(CedenteTd._CED_ID, mDtScheduledPayment.Rows[0][CedenteTd._CED_ID.Name]);
                mDFConditionCedente.Add(CedenteTd._BK_ID, mDtScheduledPayment.Rows[0][CedenteTd._BK_ID.Name]);
                mDFConditionCedente.Add(CedenteTd._CED_STATUS, "A");
                mOR = Cedente.ReturnCedente(mDFConditionCedente, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtCedente = (DataTable)mOR.ReturnObject;

                mDFConditionUserAddress.Add(UserAddressesTd._USR_ID, mDtOrderMt.Rows[0][UserAddressesTd._USR_ID.Name]);
                mDFConditionUserAddress.Add(UserAddressesTd._USRADD_STATUS, "A");
                mOR = UserAddresses.ReturnUserAddresses(mDFConditionUserAddress, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtUserAdress = (DataTable)mOR.ReturnObject;

                // The first AddressesTypes.Type.Entrega address is used, or failing that, the
                // first status-A address of any type. If the user has none at all,
                // mDRUserAddressDelivery stays null and the payer address fields are left unset.
                mDRsUserAddressDelivery = mDtUserAdress.Select(UserAddressesTd._AT_ID.Name + " = " + Convert.ToDecimal(AddressesTypes.Type.Entrega));
                
                //caso não exista endereço de entrega
                if (mDRsUserAddressDelivery.Length == 0)
                    mDRsUserAddressDelivery = mDtUserAdress.Select();
                foreach (DataRow dr in mDRsUserAddressDelivery)
                {
                    mDRUserAddressDelivery = dr;
                    break;
                }

                mDFUserDocuments.Add(UserDocumentsTd._USR_ID, mDtOrderMt.Rows[0][UserDocumentsTd._USR_ID.Name]);
                mDFUserDocuments.Add(UserDocumentsTd._USRDOC_STATUS, "A");
                mOR = UserDocuments.ReturnUserDocuments(mDFUserDocuments, pConnInfo);
                if (!mOR.IsValid)
                    return mOR;
                mDtUserDocument = (DataTable)mOR.ReturnObject;

                // The payer document is chosen by priority CNPJ, then CPF, then RG, taking the
                // first matching row. If none exists, CPFSacado is an empty string.
                mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.CNPJ));
                if (mDRUserDocuments.Length > 0)
                {
                    mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                }
                else
                {
                    mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.CPF));
                    if (mDRUserDocuments.Length > 0)
                    {
                        mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                    }
                    else
                    {
                        mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.RG));
                        if (mDRUserDocuments.Length > 0)
                        {
                            mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                        }
                    }
                }
                CobreBemX.ContaCorrente mContaCorrente = new CobreBemX.ContaCorrenteClass();

                mContaCorrente.ArquivoLicenca = pPathLicenseFile + mDtCedente.Rows[0][CedenteTd._CED_ARQUIVOLICENCA.Name]; 
                mContaCorrente.CodigoAgencia = mDtCedente.Rows[0][CedenteTd._CED_AGENCY.Name].ToString();
                mContaCorrente.NumeroContaCorrente = mDtCedente.Rows[0][CedenteTd._CED_CC.Name].ToString();
                mContaCorrente.CodigoCedente = mDtCedente.Rows[0][CedenteTd._CED_CODCEDENTE.Name].ToString();
                string mNomeCedente = mContaCorrente.NomeCedente;

                if (mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name] != DBNull.Value && mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name].ToString() != string.Empty)
                    mContaCorrente.LocalPagamento = mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name].ToString();

                mContaCorrente.OutroDadoConfiguracao1 = mDtCedente.Rows[0][CedenteTd._CED_OBS01.Name].ToString();
                mContaCorrente.OutroDadoConfiguracao2 = mDtCedente.Rows[0][CedenteTd._CED_OBS02.Name].ToString();

                // InicioNossoNumero is "0" padded to the length of CED_FIMNOSSONUMERO, e.g. an end
                // of 9999999 gives a start of 0000000. ProximoNossoNumero is SP_NN minus one, e.g.
                // SP_NN 1234 gives 1233.
                mContaCorrente.InicioNossoNumero = mNumberOfSequencyBilletDigits.PadLeft(mDtCedente.Rows[0][CedenteTd._CED_FIMNOSSONUMERO.Name].ToString().Length, Convert.ToChar("0"));
                mContaCorrente.FimNossoNumero = mDtCedente.Rows[0][CedenteTd._CED_FIMNOSSONUMERO.Name].ToString();
                mContaCorrente.ProximoNossoNumero = (Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_NN.Name]) - 1).ToString();

                CobreBemX.IPadroesBoleto pPadroesBoleto = mContaCorrente.PadroesBoleto;
                CobreBemX.IPadroesBoletoEmail pPadroesBoletoEmail = pPadroesBoleto.PadroesBoletoEmail;
                pPadroesBoletoEmail.URLLogotipo = pLogoImage;
                pPadroesBoletoEmail.URLImagensCodigoBarras = pURLBilletImages;

                CobreBemX.IDocumentosCobranca pDocumentosCobranca = mContaCorrente.DocumentosCobranca;
                CobreBemX.IDocumentoCobranca pDocumentoCobranca = pDocumentosCobranca.Add;

                pDocumentoCobranca.NomeSacado = mDtOrderMt.Rows[0][UserTd._USR_NAME.Name].ToString();
                pDocumentoCobranca.CPFSacado = mCPFResult;

                if (mDRUserAddressDelivery != null)
                {
                    pDocumentoCobranca.EnderecoSacado = mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDRESS.Name].ToString() + " " +
                        mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDNBR.Name].ToString() + " " +
                        mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDCOMP.Name].ToString();
                    pDocumentoCobranca.BairroSacado = mDRUserAddressDelivery[UserAddressesTd._USRADD_DISTRICT.Name].ToString();
                    pDocumentoCobranca.CidadeSacado = mDRUserAddressDelivery[UserAddressesTd._USRADD_CITY.Name].ToString();
                    pDocumentoCobranca.EstadoSacado = mDRUserAddressDelivery[UserAddressesTd._ST_CODE.Name].ToString();
                    pDocumentoCobranca.CepSacado = mDRUserAddressDelivery[UserAddressesTd._USRADD_ZIP.Name].ToString();
                }
                pDocumentoCobranca.DataDocumento = Convert.ToDateTime(mDtOrderMt.Rows[0][OrderMtTd._OD_DATE.Name]).ToString("dd/MM/yyyy");
                // There are three outcomes. DBNull sets the due date to an empty string; a
                // parseable date other than DateTime.MinValue is written as dd/MM/yyyy; a value
                // equal to MinValue leaves DataVencimento untouched. DateTime.Parse runs first, so
                // unparseable text throws into the catch.
                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name] != System.DBNull.Value)
                {
                    if (DateTime.Parse(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name].ToString()) != DateTime.MinValue)
                    {
                        pDocumentoCobranca.DataVencimento = Convert.ToDateTime(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name])
                                                                   .ToString("dd/MM/yyyy");
                    }
                }else{
                    pDocumentoCobranca.DataVencimento = string.Empty;
                }
                pDocumentoCobranca.NumeroDocumento = mNumberOfDocument;
                // The printed amount is SP_VALUE plus the billet fee, converted to double for the
                // component, e.g. 125 + 2.50 = 127.5.
                pDocumentoCobranca.ValorDocumento = Convert.ToDouble(Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) + Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]));

                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name] != DBNull.Value &&
                    mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name] != DBNull.Value)
                {
                    decimal mInterestType = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name].DBToDecimal();
                    decimal mInterestValue = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name].DBToDecimal();

                    // The stored interest is spread over 30 days. A type above 0 sets a daily
                    // percentage and any other type a daily amount, e.g. 3 becomes 0.1 per day.
                    // The penalty below is passed on undivided, with the same type rule.
                    if (mInterestType > 0)
                        pDocumentoCobranca.PercentualJurosDiaAtraso = Convert.ToDouble(mInterestValue) / 30;
                    else
                        pDocumentoCobranca.ValorJurosDiaAtraso = Convert.ToDouble(mInterestValue) / 30;
                }

                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name] != DBNull.Value &&
                    mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name] != DBNull.Value)
                {
                    decimal mPenaltyType = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name].DBToDecimal();
                    decimal mPenaltyValue = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name].DBToDecimal();

                    if (mPenaltyType > 0)
                        pDocumentoCobranca.PercentualMultaAtraso = Convert.ToDouble(mPenaltyValue);
                    else
                        pDocumentoCobranca.ValorMultaAtraso = Convert.ToDouble(mPenaltyValue);
                }

                string mVBilletPARC = Select.SystemParameter("WEBPORTAL", "BILLETPARC", pConnInfo).ReturnObject.ToString(); //Indica se irá  imprimir o número de parcela no carnê do boleto
                if (mVBilletPARC == "1")
                {
                    pDocumentoCobranca.NumeroParcelaCarnet = 1;
                }

                // A DBNull overdue penalty becomes 0, which is then what %P9% shows.
                decimal mOverduePenaltyValue = 0;
                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_OVERDUEPENALTYAMNT.Name] != DBNull.Value)
                    mOverduePenaltyValue = Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_OVERDUEPENALTYAMNT.Name]);

                // CED_INSTRUCT1 and CED_INSTRUCT2 are text templates whose %Pn% tokens are
                // replaced with amounts formatted as currency in pCultInfo. %P1% is the order's
                // admin tax in both.
                string mINSTRUCT1 = mDtCedente.Rows[0][CedenteTd._CED_INSTRUCT1.Name].ToString();
                mINSTRUCT1 = mINSTRUCT1.Replace("%P1%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name]));
                string mINSTRUCT2 = mDtCedente.Rows[0][CedenteTd._CED_INSTRUCT2.Name].ToString();
                mINSTRUCT2 = mINSTRUCT2.Replace("%P1%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name]));

                // The first template becomes the Demonstrativo. Its tokens are %P2% the billet
                // fee, %P3% SP_VALUE minus admin tax, %P4% the order row's ODDT_CREDITVALUE, %P8%
                // SP_VALUE plus fee, and %P9% the overdue penalty. With SP_VALUE 125, admin tax 5
                // and fee 2.50, %P3% shows 120.00 and %P8% shows 127.50 in the culture's currency
                // format.
                string mDemonstrativo = mINSTRUCT1;
                mDemonstrativo = mDemonstrativo.Replace("%P2%", string.Format(pCultInfo, "{0:c}", mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]));
                mDemonstrativo = mDemonstrativo.Replace("%P3%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) - Convert.ToDecimal(mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name])));
                mDemonstrativo = mDemonstrativo.Replace("%P4%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderDetailTd._ODDT_CREDITVALUE.Name]));
                mDemonstrativo = mDemonstrativo.Replace("%P8%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) + Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name])));
                mDemonstrativo = mDemonstrativo.Replace("%P9%", string.Format(pCultInfo, "{0:c}", mOverduePenaltyValue));


                // The second template becomes the cashier instructions and gets the same tokens
                // except %P8%, which is left as written.
                string mINSTRUCT2_2 = mINSTRUCT2;
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P2%", string.Format(pCultInfo, "{0:c}", mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]));
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P3%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) - Convert.ToDecimal(mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name])));
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P4%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderDetailTd._ODDT_CREDITVALUE.Name]));
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P9%", string.Format(pCultInfo, "{0:c}", mOverduePenaltyValue));

                CobreBemX.IPadroesBoleto pPadroesBoletoDocumento = pDocumentoCobranca.PadroesBoleto;
                pPadroesBoletoDocumento.Demonstrativo = mDemonstrativo;
                pPadroesBoletoDocumento.InstrucoesCaixa = mINSTRUCT2_2;

                // IdentificacaoCedente is set only when CED_ADDRESS has text; an empty address
                // leaves it untouched.
                if (mDtCedente.Rows[0][CedenteTd._CED_ADDRESS.Name].ToString() != string.Empty)
                {
                    pPadroesBoletoDocumento.IdentificacaoCedente = mDtCedente.Rows[0][CedenteTd._CED_ADDRESS.Name].ToString();
                }
                // The HTML returned by get_GeraHTMLBoleto(0) becomes ReturnObject.
                mOR.ReturnObject = mContaCorrente.get_GeraHTMLBoleto(0);

            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Renders the same data as CreateBilletCobreBemX through BoletoNet and returns the bytes
        /// from MontaBytesPDF in ReturnObject. The lookups and the choice of document number,
        /// address and payer document match that method step for step. The differences are in how
        /// bank, agency, account and NossoNumero are handed to the library, and in how a missing
        /// due date is treated.
        /// </summary>
        public static OperationResult CreateBilletBoletoNet(DataFieldCollection pFieldScheduled, ConnectionInfo pConnInfo, System.Globalization.CultureInfo pCultInfo)
        {
            string mCPFResult = string.Empty;
            DataRow mDRUserAddressDelivery = null;
            DataRow[] mDRsUserAddressDelivery = null;
            DataRow[] mDRUserDocuments = null;
            DataTable mDtOrderMt = new DataTable();
            DataTable mDtScheduledPayment = new DataTable();
            DataTable mDtCedente = new DataTable();
            DataTable mDtUserAdress = new DataTable();
            DataTable mDtUserDocument = new DataTable();
            string mNumberOfDocument = string.Empty;
            OperationResult mOR = new OperationResult();
            DataFieldCollection mDFConditionOrderMt = new DataFieldCollection();
            DataFieldCollection mDFConditionCedente = new DataFieldCollection();
            DataFieldCollection mDFConditionUserAddress = new DataFieldCollection();
            DataFieldCollection mDFUserDocuments = new DataFieldCollection();

            try
            {
                mOR = GetScheduledPayment(pFieldScheduled, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtScheduledPayment = (DataTable)mOR.ReturnObject;

                mDFConditionOrderMt.Add(OrderMtTd._OD_ID, mDtScheduledPayment.Rows[0][OrderMtTd._OD_ID.Name]);
                mOR = OrderMt.ReturnOrderMtToCreateScheduledPayments(mDFConditionOrderMt, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtOrderMt = (DataTable)mOR.ReturnObject;

                mNumberOfDocument = mDtOrderMt.Rows[0][OrderMtTd._OD_ID.Name].ToString();

                string mUserOrderOMPToBillet = Select.SystemParameter("VTPORTAL", "USEROMTOBILLET", pConnInfo).ReturnObject.ToString();
                if (mUserOrderOMPToBillet == "1")
                {
                    mOR = OrderMt.ReturnRechargeOrderByOrderMt(mDFConditionOrderMt, pConnInfo);
                    if (mOR.IsValid)
                        if (((DataTable)mOR.ReturnObject).Rows.Count > 0)
                            mNumberOfDocument = ((DataTable)mOR.ReturnObject).Rows[0][RechargeOrderMtTd._ROM_RECEIPTNBR.Name].ToString();
                }

                mDFConditionCedente.Add(CedenteTd._CED_ID, mDtScheduledPayment.Rows[0][CedenteTd._CED_ID.Name]);
                mDFConditionCedente.Add(CedenteTd._BK_ID, mDtScheduledPayment.Rows[0][CedenteTd._BK_ID.Name]);
                mDFConditionCedente.Add(CedenteTd._CED_STATUS, "A");
                mOR = Cedente.ReturnCedente(mDFConditionCedente, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtCedente = (DataTable)mOR.ReturnObject;

                mDFConditionUserAddress.Add(UserAddressesTd._USR_ID, mDtOrderMt.Rows[0][UserAddressesTd._USR_ID.Name]);
                mDFConditionUserAddress.Add(UserAddressesTd._USRADD_STATUS, "A");
                mOR = UserAddresses.ReturnUserAddresses(mDFConditionUserAddress, pConnInfo);
                if (!mOR.IsValid) return mOR;
                mDtUserAdress = (DataTable)mOR.ReturnObject;

                mDRsUserAddressDelivery = mDtUserAdress.Select(UserAddressesTd._AT_ID.Name + " = " + Convert.ToDecimal(AddressesTypes.Type.Entrega));

                //caso não exista endereço de entrega
                if (mDRsUserAddressDelivery.Length == 0)
                    mDRsUserAddressDelivery = mDtUserAdress.Select();
                foreach (DataRow dr in mDRsUserAddressDelivery)
                {
                    mDRUserAddressDelivery = dr;
                    break;
                }

                mDFUserDocuments.Add(UserDocumentsTd._USR_ID, mDtOrderMt.Rows[0][UserDocumentsTd._USR_ID.Name]);
                mDFUserDocuments.Add(UserDocumentsTd._USRDOC_STATUS, "A");
                mOR = UserDocuments.ReturnUserDocuments(mDFUserDocuments, pConnInfo);
                if (!mOR.IsValid)
                    return mOR;
                mDtUserDocument = (DataTable)mOR.ReturnObject;

                mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.CNPJ));
                if (mDRUserDocuments.Length > 0)
                {
                    mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                }
                else
                {
                    mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.CPF));
                    if (mDRUserDocuments.Length > 0)
                    {
                        mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                    }
                    else
                    {
                        mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.RG));
                        if (mDRUserDocuments.Length > 0)
                        {
                            mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                        }
                    }
                }

                BoletoNet.BoletoBancario mBoletoBancario = new BoletoNet.BoletoBancario();
                BoletoNet.Boleto mBoleto = new BoletoNet.Boleto();
                BoletoNet.ContaBancaria mContaBancaria = new BoletoNet.ContaBancaria();

                mBoleto.Especie = pCultInfo.NumberFormat.CurrencySymbol;
                // The bank code is parsed from the cedente's BK_ID as a short, so a value that is
                // not a whole number within short's range throws into the catch. Especie takes
                // pCultInfo's currency symbol.
                mBoletoBancario.CodigoBanco = short.Parse(mDtCedente.Rows[0][CedenteTd._BK_ID.Name].ToString());
                mBoleto.Banco = mBoletoBancario.Banco;

                // Agency and account are split at '-' into number and check digit. The agency
                // number stays text, while the account number and both digits go through
                // long.Parse, which drops leading zeros and throws on non-digits. Account
                // 0012345-6 becomes Conta 12345 and DigitoConta 6, and agency 0123-4 stays 0123
                // with digit 4.
                string[] mAgency = mDtCedente.Rows[0][CedenteTd._CED_AGENCY.Name].ToString().Split('-');
                string[] mAccount = mDtCedente.Rows[0][CedenteTd._CED_CC.Name].ToString().Split('-');

                mContaBancaria.Agencia = mAgency[0];
                if (mAgency.Length > 1)
                    mContaBancaria.DigitoAgencia = long.Parse(mAgency[1]).ToString();
                mContaBancaria.Conta = long.Parse(mAccount[0]).ToString();
                if (mAccount.Length > 1)
                    mContaBancaria.DigitoConta = long.Parse(mAccount[1]).ToString();

                BoletoNet.Cedente mCedente = new BoletoNet.Cedente(mContaBancaria);
                mCedente.Nome = mDtCedente.Rows[0][CedenteTd._CED_DESC.Name].ToString();
                mCedente.CPFCNPJ = mDtCedente.Rows[0][CedenteTd._CED_DOCNUMBER.Name].ToString();
                mCedente.Carteira = mDtCedente.Rows[0][CedenteTd._CED_CARTEIRA.Name].ToString();
                // Hyphens are removed from the cedente code, e.g. 12345-6 becomes 123456.
                mCedente.Codigo = mDtCedente.Rows[0][CedenteTd._CED_CODCEDENTE.Name].ToString().Replace("-", string.Empty);

                if (mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name] != DBNull.Value && mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name].ToString() != string.Empty)
                    mBoleto.LocalPagamento = mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name].ToString();

                mBoleto.Cedente = mCedente;
                // Unlike the CobreBemX path, SP_NN is passed as it is, not minus one.
                mBoleto.NossoNumero = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_NN.Name].ToString();
                mBoleto.Carteira = mCedente.Carteira;

                mBoleto.Sacado = new BoletoNet.Sacado();
                mBoleto.Sacado.Nome = mDtOrderMt.Rows[0][UserTd._USR_NAME.Name].ToString();
                mBoleto.Sacado.CPFCNPJ = mCPFResult;

                if (mDRUserAddressDelivery != null)
                {
                    mBoleto.Sacado.Endereco.Bairro = mDRUserAddressDelivery[UserAddressesTd._USRADD_DISTRICT.Name].ToString();
                    mBoleto.Sacado.Endereco.Cidade = mDRUserAddressDelivery[UserAddressesTd._USRADD_CITY.Name].ToString();
                    mBoleto.Sacado.Endereco.CEP = mDRUserAddressDelivery[UserAddressesTd._USRADD_ZIP.Name].ToString();
                    mBoleto.Sacado.Endereco.End = mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDRESS.Name].ToString() + " " +
                        mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDNBR.Name].ToString() + " " +
                        mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDCOMP.Name].ToString();
                    mBoleto.Sacado.Endereco.UF = mDRUserAddressDelivery[UserAddressesTd._ST_CODE.Name].ToString();
                }

                mBoleto.DataDocumento = Convert.ToDateTime(mDtOrderMt.Rows[0][OrderMtTd._OD_DATE.Name]);
                // A DBNull or MinValue due date leaves DataVencimento unset here, whereas the
                // CobreBemX path writes an empty string for DBNull.
                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name] != System.DBNull.Value)
                {
                    if (DateTime.Parse(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name].ToString()) != DateTime.MinValue)
                    {
                        mBoleto.DataVencimento = Convert.ToDateTime(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name]);
                    }
                }
                mBoleto.NumeroDocumento = mNumberOfDocument;
                mBoleto.ValorBoleto = Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) + Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]);

                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name] != DBNull.Value &&
                    mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name] != DBNull.Value)
                {
                    decimal mInterestType = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name].DBToDecimal();
                    decimal mInterestValue = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name].DBToDecimal();

                    // Interest follows the same rule as in CreateBilletCobreBemX: the stored value
                    // is divided by 30, as a daily percentage when the type is above 0 and as an
                    // amount otherwise, but it stays decimal.
                    if (mInterestType > 0)
                        mBoleto.PercJurosMora = mInterestValue / 30;
                    else
                        mBoleto.JurosMora = mInterestValue / 30;
                }

                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name] != DBNull.Value &&
                    mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name] != DBNull.Value)
                {
                    decimal mPenaltyType = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name].DBToDecimal();
                    decimal mPenaltyValue = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name].DBToDecimal();

                    if (mPenaltyType > 0)
                        mBoleto.PercMulta = mPenaltyValue;
                    else
                        mBoleto.ValorMulta = mPenaltyValue;
                }

                string mVBilletPARC = Select.SystemParameter("WEBPORTAL", "BILLETPARC", pConnInfo).ReturnObject.ToString();
                if (mVBilletPARC == "1")
                {
                    mBoleto.NumeroParcela = 1;
                }

                decimal mOverduePenaltyValue = 0;
                if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_OVERDUEPENALTYAMNT.Name] != DBNull.Value)
                    mOverduePenaltyValue = Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_OVERDUEPENALTYAMNT.Name]);

                string mINSTRUCT1 = mDtCedente.Rows[0][CedenteTd._CED_INSTRUCT1.Name].ToString();
                mINSTRUCT1 = mINSTRUCT1.Replace("%P1%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name]));
                string mINSTRUCT2 = mDtCedente.Rows[0][CedenteTd._CED_INSTRUCT2.Name].ToString();
                mINSTRUCT2 = mINSTRUCT2.Replace("%P1%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name]));

                string mDemonstrativo = mINSTRUCT1;
                mDemonstrativo = mDemonstrativo.Replace("%P2%", string.Format(pCultInfo, "{0:c}", mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]));
                mDemonstrativo = mDemonstrativo.Replace("%P3%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) - Convert.ToDecimal(mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name])));
                mDemonstrativo = mDemonstrativo.Replace("%P4%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderDetailTd._ODDT_CREDITVALUE.Name]));
                mDemonstrativo = mDemonstrativo.Replace("%P8%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) + Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name])));
                mDemonstrativo = mDemonstrativo.Replace("%P9%", string.Format(pCultInfo, "{0:c}", mOverduePenaltyValue));

                string mINSTRUCT2_2 = mINSTRUCT2;
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P2%", string.Format(pCultInfo, "{0:c}", mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]));
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P3%", string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) - Convert.ToDecimal(mDtOrderMt.Rows[0][OrderMtTd._OD_ADMINTAX.Name])));
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P4%", string.Format(pCultInfo, "{0:c}", mDtOrderMt.Rows[0][OrderDetailTd._ODDT_CREDITVALUE.Name]));
                mINSTRUCT2_2 = mINSTRUCT2_2.Replace("%P9%", string.Format(pCultInfo, "{0:c}", mOverduePenaltyValue));

                // Both instruction objects are built for the bank code chosen above. The
                // Demonstrativo text goes to the cedente's list and the second text to the
                // payer's.
                BoletoNet.Instrucao mInstrucaoCedente = new BoletoNet.Instrucao(mBoleto.Banco.Codigo);
                mInstrucaoCedente.Descricao = mDemonstrativo;
                BoletoNet.Instrucao mInstrucaoSacado = new BoletoNet.Instrucao(mBoleto.Banco.Codigo);
                mInstrucaoSacado.Descricao = mINSTRUCT2_2;

                mBoleto.Cedente.Instrucoes.Add(mInstrucaoCedente);
                mBoleto.Sacado.Instrucoes.Add(mInstrucaoSacado);

                mBoletoBancario.Boleto = mBoleto;
                // Valida runs on the fully filled boleto just before the PDF is built; an
                // exception from either call ends in the catch with no bytes returned.
                mBoletoBancario.OcultarInstrucoes = true;
                mBoletoBancario.Boleto.Valida();

                mOR.ReturnObject = mBoletoBancario.MontaBytesPDF(false, null, null);
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Fills a CollectionBillet HTML template with payment, order, cedente, address, phone,
        /// document and recharge data, and returns GetTemplateHTML in ReturnObject. It does not
        /// return early: each block runs only while mOR.IsValid, so the first failed lookup or the
        /// missing-address message skips the rest and is returned. Only the CPF and a separate
        /// MecRegister number are read as documents. Several dictionary keys carry a CSS value,
        /// either empty or display:none;, that shows or hides parts of the template.
        /// </summary>
        public static OperationResult CreateCollectionBillet(DataFieldCollection pFieldScheduled, ConnectionInfo pConnInfo, string pCollectionBilletCNPJ, string pTemplateName, string pServerPathTemplate, int pProductId, int pValueRealId, int pSegmentId, System.Globalization.CultureInfo pCultInfo)
        {
            string mCPFResult = string.Empty;
            string mStudentDocument = string.Empty;
            string mPhone = string.Empty;
            DataRow mDRUserAddressDelivery = null;
            DataRow mDRTelephone = null;
            DataRow[] mDRsUserAddressDelivery = null;
            DataRow[] mDRsUserTelephones = null;
            DataRow[] mDRUserDocuments = null;
            DataTable mDtOrderMt = new DataTable();
            DataTable mDtScheduledPayment = new DataTable();
            DataTable mDtCedente = new DataTable();
            DataTable mDtUserAdress = new DataTable();
            DataTable mDtUserTelephone = new DataTable();
            DataTable mDtUserDocument = new DataTable();
            DataTable mDtRechargeOrderList = new DataTable();
            string mRechargeOrderList = string.Empty;
            OperationResult mOR = new OperationResult();
            CollectionBillet mCollectionBillet = new CollectionBillet();
            DataFieldCollection mDFConditionOrderMt = new DataFieldCollection();
            DataFieldCollection mDFConditionCedente = new DataFieldCollection();
            DataFieldCollection mDFConditionUserAddress = new DataFieldCollection();
            DataFieldCollection mDFConditionUserTelephone = new DataFieldCollection();
            DataFieldCollection mDFCard = null;
            DataFieldCollection mDFConditionUserDocuments = new DataFieldCollection();
            Dictionary<string, string> mDicBilletData = new Dictionary<string, string>();

            try
            {
                mOR = GetScheduledPayment(pFieldScheduled, pConnInfo);
                if (mOR.IsValid)
                    mDtScheduledPayment = (DataTable)mOR.ReturnObject;

                if (mOR.IsValid)
                {
                    mDFConditionOrderMt.Add(OrderMtTd._OD_ID, mDtScheduledPayment.Rows[0][OrderMtTd._OD_ID.Name]);
                    mOR = OrderMt.ReturnOrderMtToCreateScheduledPayments(mDFConditionOrderMt, pConnInfo);
                    if (mOR.IsValid)
                        mDtOrderMt = (DataTable)mOR.ReturnObject;
                }


                if (mOR.IsValid)
                {
                    mDFConditionCedente.Add(CedenteTd._CED_ID, mDtScheduledPayment.Rows[0][CedenteTd._CED_ID.Name]);
                    mDFConditionCedente.Add(CedenteTd._BK_ID, mDtScheduledPayment.Rows[0][CedenteTd._BK_ID.Name]);
                    mDFConditionCedente.Add(CedenteTd._CED_STATUS, "A");
                    mOR = Cedente.ReturnCedente(mDFConditionCedente, pConnInfo);
                    if (mOR.IsValid)
                        mDtCedente = (DataTable)mOR.ReturnObject;
                }
                if (mOR.IsValid)
                {
                    mDFConditionUserAddress.Add(UserAddressesTd._USR_ID, mDtOrderMt.Rows[0][UserAddressesTd._USR_ID.Name]);
                    mDFConditionUserAddress.Add(UserAddressesTd._USRADD_STATUS, "A");
                    mOR = UserAddresses.ReturnUserAddresses(mDFConditionUserAddress, pConnInfo);
                    if (mOR.IsValid)
                        mDtUserAdress = (DataTable)mOR.ReturnObject;

                    mDRsUserAddressDelivery = mDtUserAdress.Select(UserAddressesTd._AT_ID.Name + " = " + Convert.ToDecimal(AddressesTypes.Type.Entrega));
                    //caso não exista endereço de entrega
                    if (mDRsUserAddressDelivery.Length == 0)
                        mDRsUserAddressDelivery = mDtUserAdress.Select();
                    foreach (DataRow dr in mDRsUserAddressDelivery)
                    {
                        mDRUserAddressDelivery = dr;
                        break;
                    }
                    // The message InvalidAddressToGenerateBillet is recorded on the result. An
                    // address is required here because the dictionary below reads its fields
                    // without a null check.
                    if (mDRUserAddressDelivery == null)
                    {
                        mOR.AddErrorMessage("InvalidAddressToGenerateBillet");
                    }
                }

                if (mOR.IsValid)
                {
                    // The phone lookup goes through Select.TableFrom, which returns the table
                    // directly and leaves mOR unchanged. A Residencial number is preferred, else
                    // the first status-A one; with none, TelephoneNumber is an empty string.
                    mDFConditionUserTelephone.Add(UserTelephonesTd._USR_ID, mDtOrderMt.Rows[0][UserAddressesTd._USR_ID.Name]);
                    mDFConditionUserTelephone.Add(UserTelephonesTd._USRTEL_STATUS, "A");
                    mDtUserTelephone = Select.TableFrom(QueryDictionaries.UserTelephoneQd.qGetUserTelephoneByUserId, mDFConditionUserTelephone, pConnInfo);

                    mDRsUserTelephones = mDtUserTelephone.Select(UserTelephonesTd._TT_ID.Name + " = " + Convert.ToDecimal(TelephonesTypes.Type.Residencial));
                    if (mDRsUserTelephones.Length == 0)
                        mDRsUserTelephones = mDtUserTelephone.Select();
                    foreach (DataRow dr in mDRsUserTelephones)
                    {
                        mDRTelephone = dr;
                        break;
                    }
                }
                if (mOR.IsValid)
                {
                    mDFConditionUserDocuments.Add(UserDocumentsTd._USR_ID, mDtOrderMt.Rows[0][UserDocumentsTd._USR_ID.Name]);
                    mDFConditionUserDocuments.Add(UserDocumentsTd._USRDOC_STATUS, "A");
                    mOR = UserDocuments.ReturnUserDocuments(mDFConditionUserDocuments, pConnInfo);
                    if (mOR.IsValid)
                        mDtUserDocument = (DataTable)mOR.ReturnObject;

                    // CPF and MecRegister are looked up independently, and each stays an empty
                    // string when absent. No CNPJ or RG fallback applies in this method.
                    mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.CPF));
                    if (mDRUserDocuments.Length > 0)
                        mCPFResult = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                    mDRUserDocuments = mDtUserDocument.Select(UserDocumentsTd._DT_ID.Name + " = " + Convert.ToDecimal(DocumentTypes.Type.MecRegister));
                    if (mDRUserDocuments.Length > 0)
                        mStudentDocument = mDRUserDocuments[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();

                    // Each recharge detail row adds one line: the card code, " --- ", the amount
                    // as currency, then <br/>. mDFCard is created only when rows exist, which is
                    // also the only case in which the loop body runs.
                    mDtRechargeOrderList = Select.TableFrom(RechargeOrderDtQd.qRechargeOrderDtToCollectionBilletByOrderId, mDFConditionOrderMt, pConnInfo);
                    if (mDtRechargeOrderList.Rows.Count > 0)
                        mDFCard = new DataFieldCollection();
                    foreach (DataRow mRow in mDtRechargeOrderList.Rows)
                    {
                        mDFCard.Clear();
                        mDFCard.Add(CardTd._ISS_ID, mRow[RechargeOrderDtTd._ISS_ID.Name].DBToDecimal());
                        mDFCard.Add(CardTd._CD_ID, mRow[RechargeOrderDtTd._CD_ID.Name].DBToDecimal());
                        mDFCard.Add(CardTd._CRD_SNR, mRow[RechargeOrderDtTd._CRD_SNR.Name].DBToDecimal());
                        mRechargeOrderList += Card.CardCode(mDFCard).ReturnObject.ToString() + " --- " + string.Format(pCultInfo, "{0:c}", Convert.ToDecimal(mRow[RechargeOrderDtTd._ROD_AMOUNT.Name])) + " <br/>";

                    }
                }
                if (mOR.IsValid)
                {
                    // The total is SP_VALUE plus the billet fee. It is formatted with two decimals
                    // in pCultInfo and converted back, so it carries two decimal places, e.g.
                    // 127.5 becomes 127.50.
                    decimal mSPValue = Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALUE.Name]) + Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_VALORBOLETO.Name]);
                    mSPValue = Convert.ToDecimal(string.Format(pCultInfo, "{0:F2}", mSPValue));

                    mCollectionBillet.TemplateName = pTemplateName;
                    mCollectionBillet.ServerPath = pServerPathTemplate;
                    mCollectionBillet.CNPJ = pCollectionBilletCNPJ;
                    mCollectionBillet.ProductId = pProductId;
                    mCollectionBillet.ValueRealId = pValueRealId;
                    mCollectionBillet.SegmentId = pSegmentId;
                    // SP_NN is padded to eight digits, e.g. 1234 gives 00001234; the same text is
                    // shown as ReceiptNumber.
                    mCollectionBillet.FreeFieldUtilizationCompany = Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_NN.Name]).ToString("00000000");
                    // Value is in cents. Separators are stripped from the two-decimal text, so
                    // 127.50 becomes 12750, which relies on the two places kept by the step above.
                    mCollectionBillet.Value = Convert.ToInt32(mSPValue.ToString().Replace(".", "").Replace(",", ""));
                    mDicBilletData.Add("PathTemplate", pServerPathTemplate + "Images/");
                    mDicBilletData.Add("Name", mDtOrderMt.Rows[0][UserTd._USR_NAME.Name].ToString());
                    mDicBilletData.Add("ReceiptNumber", Convert.ToDecimal(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_NN.Name]).ToString("00000000"));
                    mDicBilletData.Add("BilletValue", mSPValue.ToString());
                    // PayScheduledDate is added only for a set due date other than MinValue;
                    // otherwise the key is absent from the dictionary.
                    if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name] != DBNull.Value &&
                        DateTime.Parse(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name].ToString()) != DateTime.MinValue)
                        mDicBilletData.Add("PayScheduledDate", Convert.ToDateTime(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_DTVCTO.Name]).ToString("dd/MM/yyyy"));
                    mDicBilletData.Add("EmissionDate", Convert.ToDateTime(mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_REGDATE.Name]).ToString("dd/MM/yyyy"));
                    mDicBilletData.Add("Bank", mDtScheduledPayment.Rows[0][ScheduledPaymentTd._BK_ID.Name].ToString());
                    mDicBilletData.Add("Cedente", mDtCedente.Rows[0][CedenteTd._CED_DESC.Name].ToString());
                    mDicBilletData.Add("Agency", mDtCedente.Rows[0][CedenteTd._CED_AGENCY.Name].ToString());
                    mDicBilletData.Add("PlaceOfPayment", mDtCedente.Rows[0][CedenteTd._CED_LOCALPGTO.Name].ToString());
                    mDicBilletData.Add("Address", mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDRESS.Name].ToString());
                    mDicBilletData.Add("AddressNumber", mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDNBR.Name].ToString());
                    mDicBilletData.Add("AddressCity", mDRUserAddressDelivery[UserAddressesTd._USRADD_CITY.Name].ToString());
                    mDicBilletData.Add("AddressComplement", mDRUserAddressDelivery[UserAddressesTd._USRADD_ADDCOMP.Name].ToString());
                    mDicBilletData.Add("AddressDistrict", mDRUserAddressDelivery[UserAddressesTd._USRADD_DISTRICT.Name].ToString());
                    mDicBilletData.Add("AddressStCode", mDRUserAddressDelivery[UserAddressesTd._ST_CODE.Name].ToString());
                    mDicBilletData.Add("AddressZipCode", mDRUserAddressDelivery[UserAddressesTd._USRADD_ZIP.Name].ToString());
                    // The CPF is stripped of '-', '/' and '.' and reformatted by FormatDocument,
                    // so 12345678901 becomes 123.456.789-01 and an empty CPF stays empty.
                    mDicBilletData.Add("CPFDocument", FormatDocument(mCPFResult.Replace("-", "").Replace("/", "").Replace(".", ""), "###.###.###-##"));
                    mDicBilletData.Add("StudentDocument", mStudentDocument);

                    // When an area code is present it is wrapped in parentheses before the number,
                    // giving "(area) number"; otherwise the number stands alone.
                    if (mDRTelephone != null)
                    {
                        if (string.IsNullOrEmpty(mDRTelephone[UserTelephonesTd._USRTEL_AREACODE.Name].ToString()))
                            mPhone = mDRTelephone[UserTelephonesTd._USRTEL_NUMBER.Name].ToString();
                        else
                            mPhone = "(" + mDRTelephone[UserTelephonesTd._USRTEL_AREACODE.Name] + ") " + mDRTelephone[UserTelephonesTd._USRTEL_NUMBER.Name];
                    }
                    mDicBilletData.Add("TelephoneNumber", mPhone);
                    mDicBilletData.Add("RechargeOrderList", mRechargeOrderList);

                    // mValidaCollectJuros is set only here, when interest and penalty are both
                    // complete, and it drives PenaltyAndInterest. mValidaCollectMulta becomes true
                    // when either one is complete, and it drives PenaltyAndOrInterest and its
                    // opposite, NeitherPenaltyNorInterest.
                    bool mValidaCollectMulta = false;
                    bool mValidaCollectJuros = false;
                    if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name] != DBNull.Value &&
                        mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name] != DBNull.Value &&
                        mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name] != DBNull.Value &&
                        mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name] != DBNull.Value)
                    {
                        mValidaCollectMulta = true;
                        mValidaCollectJuros = true;
                    }


                    if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name] != DBNull.Value &&
                        mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name] != DBNull.Value)
                    {
                        mDicBilletData.Add("InterestExists", "");
                        mValidaCollectMulta = true;
                        decimal mInterestValue = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTAMNT.Name].DBToDecimal();
                        decimal mInterestType = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_INTERESTTYPE.Name].DBToDecimal();
                        // A type above 0 turns the stored percentage into an amount of the total,
                        // e.g. 2% of 127.50 gives 2.55, shown as 2,55. The #.## format yields an
                        // empty string for 0 and drops a leading zero, so 0.5 shows as ,5.
                        if (mInterestType > 0)
                            mInterestValue = mSPValue * (mInterestValue / 100);
                        mDicBilletData.Add("InterestValue", mInterestValue.ToString("#.##").Replace(".", ","));
                    }
                    else
                    {
                        mDicBilletData.Add("InterestExists", "display:none;");
                    }

                    if (mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name] != DBNull.Value &&
                        mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name] != DBNull.Value)
                    {
                        mDicBilletData.Add("PenaltyExists", "");
                        mValidaCollectMulta = true;
                        decimal mPenaltyvalue = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYAMNT.Name].DBToDecimal();
                        decimal mPenaltyType = mDtScheduledPayment.Rows[0][ScheduledPaymentTd._SP_PENALTYTYPE.Name].DBToDecimal();
                        // The penalty uses the same conversion and formatting as interest: a type
                        // above 0 becomes an amount of the total.
                        if (mPenaltyType > 0)
                            mPenaltyvalue = mSPValue * (mPenaltyvalue / 100);
                        mDicBilletData.Add("PenaltyValue", mPenaltyvalue.ToString("#.##").Replace(".", ","));
                    }
                    else
                    {
                        mDicBilletData.Add("PenaltyExists", "display:none;");
                    }
                    if (mValidaCollectMulta)
                    {
                        mDicBilletData.Add("PenaltyAndOrInterest", "");
                        mDicBilletData.Add("NeitherPenaltyNorInterest", "display:none;");

                    }
                    else
                    {
                        mDicBilletData.Add("PenaltyAndOrInterest", "display:none;");
                        mDicBilletData.Add("NeitherPenaltyNorInterest", "");
                    }
                    if (mValidaCollectJuros)
                    {
                        mDicBilletData.Add("PenaltyAndInterest", "");
                    }
                    else
                    {
                        mDicBilletData.Add("PenaltyAndInterest", "display:none;");
                    }

                    mCollectionBillet.BilletData = mDicBilletData;

                    // GetTemplateHTML is read only after BilletData and the CNPJ, product, value,
                    // segment and value fields are set, since the template output depends on them.
                    mOR.ReturnObject = mCollectionBillet.GetTemplateHTML;
                }
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Runs qReturnAttendanceByOrder with the order id bound under OD_ID's column name and
        /// returns the DataTable; errors go into OperationException.
        /// </summary>
        public static OperationResult GetBilletAttendance(decimal pOdId, ConnectionInfo pConnInfo)
        {
            SqlQuery mSqlQuery;
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);
                mSqlQuery = new SqlQuery(mDataBase, QueryDictionaries.ScheduledPaymentsQd.qReturnAttendanceByOrder);
                mSqlQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);

                mOR.ReturnObject = mSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Returns pending rows for one bank and cedente. The values are read from the fields under
        /// ScheduledPaymentTd keys but bound under CedenteTd column names, after DBToDecimal
        /// converts them.
        /// </summary>
        public static OperationResult GetFilePendencies(DataFieldCollection pFieldPendingScheduledPayments, ConnectionInfo pConnInfo)
        {
            SqlQuery mSqlQuery;
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);
                mSqlQuery = new SqlQuery(mDataBase, QueryDictionaries.ScheduledPaymentsQd.qReturnPendingScheduledPaymentsByPayee);
                mSqlQuery.AddParameter(CedenteTd._BK_ID.Name, pFieldPendingScheduledPayments[ScheduledPaymentTd._BK_ID].DBToDecimal());
                mSqlQuery.AddParameter(CedenteTd._CED_ID.Name, pFieldPendingScheduledPayments[ScheduledPaymentTd._CED_ID].DBToDecimal());

                mOR.ReturnObject = mSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Paged variant: the bank and cedente values go into a FieldList on a SelectCommand, and
        /// ReturnDataNotOrdered returns page pPage of pRowCount rows. Here the database object is
        /// passed at execution time, not at construction as in the SqlQuery methods.
        /// </summary>
        public static OperationResult GetFilePendenciesIncomplete(DataFieldCollection pFieldPendingScheduledPayments, ConnectionInfo pConnInfo, int pPage, int pRowCount)
        {
            SelectCommand mSelectCommand;
            FieldList mFields = new FieldList();
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);
                mSelectCommand = new SelectCommand(QueryDictionaries.ScheduledPaymentsQd.qReturnPendingScheduledPaymentsByPayeeIncomplete);

                mFields.Add(ScheduledPaymentsFileMtTd._BK_ID.Name, pFieldPendingScheduledPayments[ScheduledPaymentsFileMtTd._BK_ID].DBToDecimal());
                mFields.Add(ScheduledPaymentsFileMtTd._CED_ID.Name, pFieldPendingScheduledPayments[ScheduledPaymentsFileMtTd._CED_ID].DBToDecimal());

                mSelectCommand.Fields.AddRange(mFields);

                mOR.ReturnObject = mSelectCommand.ReturnDataNotOrdered(mDataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Returns registered rows for one bank and cedente between pStartDate and pFinalDate.
        /// </summary>
        public static OperationResult GetFileRegistered(DataFieldCollection pFieldPendingScheduledPayments, ConnectionInfo pConnInfo, DateTime pStartDate, DateTime pFinalDate)
        {
            SqlQuery mSqlQuery;
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);
                mSqlQuery = new SqlQuery(mDataBase, QueryDictionaries.ScheduledPaymentsQd.qReturnRegisteredScheduledPayments);
                mSqlQuery.AddParameter(CedenteTd._BK_ID.Name, pFieldPendingScheduledPayments[ScheduledPaymentTd._BK_ID].DBToDecimal());
                mSqlQuery.AddParameter(CedenteTd._CED_ID.Name, pFieldPendingScheduledPayments[ScheduledPaymentTd._CED_ID].DBToDecimal());
                // The dates are bound as text in dd/MM/yyyy HH:mm:ss. In .NET, '/' and ':' in that
                // pattern become the current culture's separators, so the text follows the server
                // culture.
                mSqlQuery.AddParameter("SP_START_DATE", pStartDate.ToString("dd/MM/yyyy HH:mm:ss"));
                mSqlQuery.AddParameter("SP_END_DATE", pFinalDate.ToString("dd/MM/yyyy HH:mm:ss"));

                mOR.ReturnObject = mSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Runs qUpdateFileStatusScheduledPayments with the given fields, inside pTransaction when
        /// one is passed or otherwise in its own transaction, which it commits. The caller keeps
        /// commit control of a passed transaction, but on an exception this method rolls back
        /// whichever transaction it used, the caller's included. ReturnObject is left unset, so
        /// success shows only as the absence of an exception.
        /// </summary>
        public static OperationResult SaveSyncStatusScheduledPayment(DataFieldCollection pFieldScheduledPayment, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            SqlQuery mSqlQuery;
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();
            Transaction mTransaction = null;

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);

                if (pTransaction == null)
                    mTransaction = new Transaction(mDataBase);
                else
                    mTransaction = pTransaction;

                mSqlQuery = new SqlQuery(mTransaction, QueryDictionaries.ScheduledPaymentsQd.qUpdateFileStatusScheduledPayments);
                mSqlQuery.AddParameter(pFieldScheduledPayment);
                mSqlQuery.ExecuteNonQuery();

                if (pTransaction == null)
                    mTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (mTransaction != null)
                    mTransaction.Rollback();

                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// This overload loads one scheduled payment by SP_ID through ScheduledPaymentDo.Get and
        /// returns that result as is; only exceptions are wrapped here.
        /// </summary>
        public static OperationResult GetScheduledPayment(int pSPID, ConnectionInfo pConnInfo)
        {
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);

                mOR = ScheduledPaymentDo.Get(pSPID, mDataBase);
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Passes the filter fields, page number, page size and order text to
        /// ScheduledPaymentDo.ListGrid unchanged and returns its result.
        /// </summary>
        public static OperationResult ListScheduledPaymentGrid(DataFieldCollection pFieldSPQ, int pCurrentPage, int pPageSize, string pDataOrder, ConnectionInfo pConnInfo)
        {
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                mDataBase = Instance.CreateDatabase(pConnInfo);

                mOR = ScheduledPaymentDo.ListGrid(pFieldSPQ, pCurrentPage, pPageSize, pDataOrder, mDataBase);
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Saves pCancelField through ScheduledPaymentDo.SaveScheduledPayment, so the fields
        /// themselves decide what changes. With pTransaction it passes a null database and the
        /// caller's transaction; without one, it passes a new database and a null transaction.
        /// UpdateScheduledPayment below has the same body.
        /// </summary>
        public static OperationResult CancelScheduledPayment(DataFieldCollection pCancelField, ConnectionInfo pConnInfo, Transaction pTransaction = null)
        {
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                if (pTransaction == null)
                {
                    mDataBase = Instance.CreateDatabase(pConnInfo);
                    mOR = ScheduledPaymentDo.SaveScheduledPayment(pCancelField, mDataBase, null);
                }
                else
                {
                    mOR = ScheduledPaymentDo.SaveScheduledPayment(pCancelField, null, pTransaction);
                }
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        public static OperationResult UpdateScheduledPayment(DataFieldCollection pUpdateField, ConnectionInfo pConnInfo, Transaction pTransaction = null)
        {
            DataBase mDataBase;
            OperationResult mOR = new OperationResult();

            try
            {
                if (pTransaction == null)
                {
                    mDataBase = Instance.CreateDatabase(pConnInfo);
                    mOR = ScheduledPaymentDo.SaveScheduledPayment(pUpdateField, mDataBase, null);
                }
                else
                {
                    mOR = ScheduledPaymentDo.SaveScheduledPayment(pUpdateField, null, pTransaction);
                }
            }
            catch (Exception ex)
            {
                mOR.OperationException = new SerializableException(ex);
            }

            return mOR;
        }

        /// <summary>
        /// Looks up the return-code row for an external code and bank on the default database. Any
        /// exception is swallowed and null is returned, so a null result does not show whether the
        /// query failed.
        /// </summary>
        public static DataRow GetSprcId(decimal pBK_ID, string pExternalCode)
        {
            SelectCommand mCommand;
            DataRow dr = null;
            try
            {
                mCommand = new SelectCommand(gQUERYRETURN_ERRORRETURNCODE);
                mCommand.Fields.Add("SPRC_EXTERNALCODE", pExternalCode);
                mCommand.Fields.Add("BK_ID", pBK_ID);
                dr = mCommand.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            }
            catch
            {
            }

            return dr;
        }

        public static void CancelBillet(decimal pSPRC_ID, decimal pSP_ID, decimal pSPFileGenerated, string pRegisterLog)
        {
            UpdateCommand mCommand = new UpdateCommand("SCHEDULEDPAYMENTS");
            mCommand.Fields.Add("SP_STATUS", "I");
            
            if (pSPFileGenerated > 0)
                mCommand.Fields.Add("SP_FILEGENERATED", pSPFileGenerated);

            mCommand.Fields.Add("SP_REGDATE", DateTime.Now);

            if (pSPRC_ID > 0)
                mCommand.Fields.Add("SPRC_ID", pSPRC_ID);
            if (!string.IsNullOrEmpty(pRegisterLog))
                mCommand.Fields.Add("SP_REGISTERLOG", pRegisterLog);

            mCommand.Condition = "WHERE SP_ID = >>SP_ID AND SP_STATUS='A'";

            mCommand.Conditions.Add("SP_ID", pSP_ID);
            mCommand.Execute(Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Sets SP_FILEGENERATED for one row by SP_ID, whatever its status, in its own transaction.
        /// On failure it rolls back and throws a new exception with a Portuguese message, keeping
        /// the original as InnerException.
        /// </summary>
        public static void UpdateFileGenerate(decimal pFileGenerate, decimal pSP_ID)
        {
            Transaction mTransaction = new Transaction(Library.DataBase.Instance.CreateDatabase());

            try
            {
                UpdateCommand mCommand = new UpdateCommand("SCHEDULEDPAYMENTS");

                mCommand.Fields.Add("SP_FILEGENERATED", pFileGenerate, ItemType.Decimal);
                mCommand.Conditions.Add("SP_ID", pSP_ID, ItemType.Decimal);
                mCommand.Condition = "WHERE SP_ID = <<SP_ID";
                mCommand.Execute(mTransaction);
                mTransaction.Commit();
            }
            catch (Exception ex)
            {
                mTransaction.Rollback();
                throw new Exception("Erro ao atualizar o status de registro do boleto", ex);
            }
        }
    }
}
