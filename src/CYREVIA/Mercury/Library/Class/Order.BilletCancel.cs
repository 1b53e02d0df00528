/*
 * Creates and deactivates ScheduledPayments rows for an order, and cancels the order row and its
 * invoice. InsertBillet takes the next NossoNumero sequence value and picks a due date from
 * settings. It computes the value net of any recharge tax, splits that value among up to four
 * participants, and inserts one row with status 'A' inside the caller's transaction. It then
 * records the tax link and may run overdue processing. The CancelBillet overloads and
 * CancelInvoice set matching rows to 'I' by provider and transaction ID or by row ID, while
 * UpdateFileGenerate and Cancel each commit their own transaction and roll back and rethrow on
 * failure.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.DataBase.TableDefinitions;
using TableDef = CYREVIA.Mercury.Library.DataBase.TableDefinitions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class Order : Base.Object
    {
        #region Funções de Montagens
        /// <summary>
        /// Inserts one scheduled payment for this order. The insert, the tax link and the overdue
        /// processing all run on pTransaction and are never committed here, so the caller must
        /// commit or roll back. pValueOnlyTaxAdminService selects a row carrying only the
        /// administrative tax and service fee instead of the full order balance.
        /// </summary>
        public void InsertBillet(Bank pBank, Transaction pTransaction, bool pValueOnlyTaxAdminService)
        {
            decimal lrom_id = 0, lcom_id = 0, lvlrCardTax = 0;
            decimal lNossoNumero;
            object lMemoData = null;
            // The sequence number is drawn before anything is written. If it fails, the exception
            // carries the operation's messages and no row is inserted.
            OperationResult lresultOperation = NossoNumero.GetNextNNSeqValue("VTWEB", pBank.BK_ID, pBank.Cedente.CED_ID, OrderDetailTypeEnum.RechargeOrder, pTransaction);
            if (lresultOperation.IsValid)
                lNossoNumero = ((Dictionary<DataField, object>)lresultOperation.ReturnObject)[CYREVIA.Mercury.DataObjects.TableDefinitions.NossoNumeroTd._NN_SEQVALUE].DBToDecimal();
            else
                throw new Exception(lresultOperation.GetFullErrorMessages());

            // When the order has a COM_ID, that COM_VALUE is added later as a card charge, but
            // only in the full-value branch. The row is also stamped with SP_TYPE 2 and the
            // COM_ID.
            if (this.COM_ID != 0)
            {
                lrom_id = 2;
                lcom_id = this.COM_ID;

                CardOrdermt lCom = new CardOrdermt(COM_ID);
                lvlrCardTax = lCom.COM_VALUE;
            }
            // Chooses the due date. "0" is Date plus QTDCALCVCTO days, "1" is ExpirationDate, "2"
            // is no date, and "3" is MemoDate. Any other value also leaves lMemoData null.
            string sDate = Settings.ReturnSPValue("USEEXPDATETOBILLET");

            switch (sDate)
            {
                case "0":
                    lMemoData = Date.AddDays(Convert.ToDouble(Settings.ReturnSPValue("QTDCALCVCTO")));
                    break;
                case "1":
                    lMemoData = ExpirationDate;
                    break;
                case "2":
                    lMemoData = null;
                    break;
                case "3":
                    lMemoData = MemoDate;
                    break;
            }
            // This check runs after the switch, so a positive VISIBLEVCTODATE overrides whatever
            // the switch chose with ExpirationDate. The override applies only when ExpirationDate
            // is set, meaning it is not DateTime.MinValue.
            if (Convert.ToDecimal(Settings.ReturnSPValue("VISIBLEVCTODATE")) > 0)//se for diferente de false (false = 0, tanto faz se for a data de expiração ou a outra).
            {
                if (this.ExpirationDate != DateTime.MinValue)
                {
                    lMemoData = this.ExpirationDate;
                }
            }

            InsertCommand lOrder = new InsertCommand(TableDef.ScheduledPaymentsTd._ThisTableName);
            decimal ldecTaxValue = 0;
            // The new SP_ID is read within the same transaction and is reused later for the tax
            // link and overdue processing.
            decimal lscpid = DataBase.Max.NextValue(TableDef.ScheduledPaymentsTd._ThisTableName, TableDef.ScheduledPaymentsTd._SP_ID, pTransaction);
            RechargeTaxesMt lrtxmtrecharge = new RechargeTaxesMt(this);

            decimal lvalue = 0;
            // In provider control mode with the tax-only flag set, the base is administrative tax
            // plus service fee. The recharge tax is deducted only when that base reaches
            // RTXD_CONDITION. Example: admin tax 10.00 plus fee 5.00 gives 15.00; at 2% with a
            // condition of 10, the tax is 0.30 and the value is 14.70.
            if (SystemParameters.CONTROLMODEPROVIDER == "1")
            {
                if (pValueOnlyTaxAdminService)
                {
                    lvalue = ROM_ADMINTAX + SP_SERVICEFEE;

                    if (lrtxmtrecharge != null && lrtxmtrecharge.RTXM_ID > 0)
                    {
                        if (lvalue >= lrtxmtrecharge.RechargeTaxesDt.RTXD_CONDITION)
                        {
                            ldecTaxValue = Math.Round((lvalue * lrtxmtrecharge.RechargeTaxesDt.RTXD_PERCENTAGE / 100), 2);
                            lvalue = lvalue - ldecTaxValue;
                        }
                    }
                }
                else
                {
                    // In provider control mode without the tax-only flag, the value is the
                    // active-order balance with no recharge tax deducted.
                    lvalue = this.ReturnBalanceActiveOrders(pTransaction);
                }
            }
            else
            {
                // Outside provider control mode, the active-order balance is always taxed once it
                // reaches RTXD_CONDITION.
                lvalue = this.ReturnBalanceActiveOrders(pTransaction);
                if (lrtxmtrecharge != null && lrtxmtrecharge.RTXM_ID > 0)
                {
                    if (lvalue >= lrtxmtrecharge.RechargeTaxesDt.RTXD_CONDITION)
                    {
                        // When ISSTXADMIN is "1", the percentage is applied to balance plus
                        // administrative tax, but it is still subtracted from the balance alone.
                        // Example: a balance of 1000.00 with admin tax 20.00 at 1% gives a tax of
                        // 10.20 and a value of 989.80. Without that setting the tax is 10.00 and
                        // the value is 990.00.
                        if (SystemParameters.ISSTXADMIN == "1")
                        {
                            ldecTaxValue = Math.Round((lvalue + ROM_ADMINTAX) * lrtxmtrecharge.RechargeTaxesDt.RTXD_PERCENTAGE / 100, 2);
                        }
                        else
                        {
                            ldecTaxValue = Math.Round((lvalue) * lrtxmtrecharge.RechargeTaxesDt.RTXD_PERCENTAGE / 100, 2);
                        }
                        lvalue = lvalue - ldecTaxValue;
                    }
                }
            }
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_ID, lscpid);
            lOrder.Fields.Add(ScheduledPaymentsTd._BK_ID, pBank.BK_ID);
            lOrder.Fields.Add(ScheduledPaymentsTd._CED_ID, pBank.Cedente.CED_ID);
            lOrder.Fields.Add(ScheduledPaymentsTd._NN_ID, pBank.Cedente.NN_ID);
            lOrder.Fields.Add(ScheduledPaymentsTd._PRV_ID, this.ProviderID);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_ROMTRANID, this._TransacionID);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_SERVICEFEE, this.SP_SERVICEFEE);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_TAXAADMINISTRATIVA, this.ROM_ADMINTAX);

            // ldecValueBillet is the amount that the participant split below must add up to. It
            // equals the SP_VALUE written in either branch.
            decimal ldecValueBillet = 0;

            // The full row adds admin tax, card charge and service fee on top of lvalue, and
            // stores the bank's CED_VALORBOLETO. The tax-only row stores lvalue alone, which in
            // provider control mode already contains admin tax and fee, with SPT_ID 2 and
            // VALORBOLETO 0.
            if (!pValueOnlyTaxAdminService)
            {
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_VALUE, lvalue + ROM_ADMINTAX + lvlrCardTax + SP_SERVICEFEE);
                lOrder.Fields.Add(ScheduledPaymentsTd._SPT_ID, 1m);
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_VALORBOLETO, pBank.Cedente.CED_VALORBOLETO);
                ldecValueBillet = lvalue + ROM_ADMINTAX + lvlrCardTax + SP_SERVICEFEE;
            }
            else
            {
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_VALUE, lvalue);
                lOrder.Fields.Add(ScheduledPaymentsTd._SPT_ID, 2m);
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_VALORBOLETO, 0);
                ldecValueBillet = lvalue;
            }

            // The split block is entered when any participant code has non-empty text. Each share
            // is computed only when its own code is above zero, so absent participants stay null
            // and their columns are not written.
            if (!string.IsNullOrEmpty(pBank.Cedente.CED_CODPART1.ToString()) || !string.IsNullOrEmpty(pBank.Cedente.CED_CODPART2.ToString()) || !string.IsNullOrEmpty(pBank.Cedente.CED_CODPART3.ToString()) || !string.IsNullOrEmpty(pBank.Cedente.CED_CODPART4.ToString()))
            {
                Decimal ldecVlrTotalParcial = 0;
                Decimal? lvlrParcial1 = null, lvlrParcial2 = null, lvlrParcial3 = null, lvlrParcial4 = null;
                // Each share is rounded on its own with Math.Round's default to-even rounding, so
                // the shares may not add up to the billet value exactly. The two branches below
                // correct that difference.
                if (!string.IsNullOrEmpty(pBank.Cedente.CED_CODPART1.ToString()) && pBank.Cedente.CED_CODPART1 > 0)
                    lvlrParcial1 = Math.Round((ldecValueBillet * (pBank.Cedente.CED_PERCPART1 / 100)), 2);
                if (!string.IsNullOrEmpty(pBank.Cedente.CED_CODPART2.ToString()) && pBank.Cedente.CED_CODPART2 > 0)
                    lvlrParcial2 = Math.Round((ldecValueBillet * (pBank.Cedente.CED_PERCPART2 / 100)), 2);
                if (!string.IsNullOrEmpty(pBank.Cedente.CED_CODPART3.ToString()) && pBank.Cedente.CED_CODPART3 > 0)
                    lvlrParcial3 = Math.Round((ldecValueBillet * (pBank.Cedente.CED_PERCPART3 / 100)), 2);
                if (!string.IsNullOrEmpty(pBank.Cedente.CED_CODPART4.ToString()) && pBank.Cedente.CED_CODPART4 > 0)
                    lvlrParcial4 = Math.Round((ldecValueBillet * (pBank.Cedente.CED_PERCPART4 / 100)), 2);

                ldecVlrTotalParcial += (lvlrParcial1 ?? 0);
                ldecVlrTotalParcial += (lvlrParcial2 ?? 0);
                ldecVlrTotalParcial += (lvlrParcial3 ?? 0);
                ldecVlrTotalParcial += (lvlrParcial4 ?? 0);

                // A shortfall goes entirely to the smallest non-null share, and on a tie the
                // lowest-numbered share gets it. Example: 100.00 split as three 33.33% shares
                // gives 33.33 each, totalling 99.99. The 0.01 goes to share 1, which becomes
                // 33.34.
                if (ldecVlrTotalParcial > 0 && ldecValueBillet > ldecVlrTotalParcial)
                {
                    decimal ldecDiferenca = (ldecValueBillet - ldecVlrTotalParcial);
                    decimal ldecValorMenorParcial = Math.Min(lvlrParcial1 ?? decimal.MaxValue, Math.Min(lvlrParcial2 ?? decimal.MaxValue, Math.Min(lvlrParcial3 ?? decimal.MaxValue, lvlrParcial4 ?? decimal.MaxValue)));

                    if (lvlrParcial1 != null && lvlrParcial1 == ldecValorMenorParcial)
                        lvlrParcial1 = lvlrParcial1 + ldecDiferenca;
                    else if (lvlrParcial2 != null && lvlrParcial2 == ldecValorMenorParcial)
                        lvlrParcial2 = lvlrParcial2 + ldecDiferenca;
                    else if (lvlrParcial3 != null && lvlrParcial3 == ldecValorMenorParcial)
                        lvlrParcial3 = lvlrParcial3 + ldecDiferenca;
                    else if (lvlrParcial4 != null && lvlrParcial4 == ldecValorMenorParcial)
                        lvlrParcial4 = lvlrParcial4 + ldecDiferenca;
                }
                else if (ldecVlrTotalParcial > 0 && ldecVlrTotalParcial > ldecValueBillet)
                {
                    // An excess is taken from the largest shares first (ldecValorMenorParcial
                    // holds the maximum here). A share smaller than the remaining excess drops to
                    // zero, and the loop picks the next largest on its next pass. Example: a 10.00
                    // billet with shares of 60% and 45% gives 6.00 and 4.50, an excess of 0.50, so
                    // share 1 becomes 5.50.
                    decimal? ldecDiferenca = (ldecVlrTotalParcial - ldecValueBillet);
                    while (ldecDiferenca > 0)
                    {
                        decimal ldecValorMenorParcial = Math.Max(lvlrParcial1 ?? decimal.MinValue, Math.Max(lvlrParcial2 ?? decimal.MinValue, Math.Max(lvlrParcial3 ?? decimal.MinValue, lvlrParcial4 ?? decimal.MinValue)));
                        // When several shares are tied at the maximum, each one is checked in
                        // order within the same pass. The check on ldecDiferenca stops further
                        // cuts once the excess is gone.
                        if (lvlrParcial1 != null && lvlrParcial1 == ldecValorMenorParcial && ldecDiferenca > 0)
                        {
                            if (lvlrParcial1 < ldecDiferenca)
                            {
                                ldecDiferenca = ldecDiferenca - lvlrParcial1;
                                lvlrParcial1 = 0;
                            }
                            else
                            {
                                lvlrParcial1 = lvlrParcial1 - ldecDiferenca;
                                ldecDiferenca = 0;
                            }
                        }
                        if (lvlrParcial2 != null && lvlrParcial2 == ldecValorMenorParcial && ldecDiferenca > 0)
                        {
                            if (lvlrParcial2 < ldecDiferenca)
                            {
                                ldecDiferenca = ldecDiferenca - lvlrParcial2;
                                lvlrParcial2 = 0;
                            }
                            else
                            {
                                lvlrParcial2 = lvlrParcial2 - ldecDiferenca;
                                ldecDiferenca = 0;
                            }
                        }
                        if (lvlrParcial3 != null && lvlrParcial3 == ldecValorMenorParcial && ldecDiferenca > 0)
                        {
                            if (lvlrParcial3 < ldecDiferenca)
                            {
                                ldecDiferenca = ldecDiferenca - lvlrParcial3;
                                lvlrParcial3 = 0;
                            }
                            else
                            {
                                lvlrParcial3 = lvlrParcial3 - ldecDiferenca;
                                ldecDiferenca = 0;
                            }
                        }
                        if (lvlrParcial4 != null && lvlrParcial4 == ldecValorMenorParcial && ldecDiferenca > 0)
                        {
                            if (lvlrParcial4 < ldecDiferenca)
                            {
                                ldecDiferenca = ldecDiferenca - lvlrParcial4;
                                lvlrParcial4 = 0;
                            }
                            else
                            {
                                lvlrParcial4 = lvlrParcial4 - ldecDiferenca;
                                ldecDiferenca = 0;
                            }
                        }
                    }
                }

                // Only shares that were computed are written, so a participant with no code keeps
                // its column out of the insert rather than storing zero.
                if (lvlrParcial1 != null)
                    lOrder.Fields.Add(ScheduledPaymentsTd._SP_PART1VALUE, lvlrParcial1);

                if (lvlrParcial2 != null)
                    lOrder.Fields.Add(ScheduledPaymentsTd._SP_PART2VALUE, lvlrParcial2);

                if (lvlrParcial3 != null)
                    lOrder.Fields.Add(ScheduledPaymentsTd._SP_PART3VALUE, lvlrParcial3);

                if (lvlrParcial4 != null)
                    lOrder.Fields.Add(ScheduledPaymentsTd._SP_PART4VALUE, lvlrParcial4);
            }

            // The due date column is written only when a date was resolved. Case "2" or an
            // unrecognised setting leaves it out of the insert.
            if (lMemoData != null)
            {
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_DTVCTO, lMemoData);
            }
            // Penalty and interest type and amount are copied from the bank's cedente only when
            // their values are positive.
            if (pBank.Cedente.CED_PENALTYVALUE > 0)
            {
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_PENALTYTYPE, pBank.Cedente.CED_PENALTYTYPE);
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_PENALTYAMNT, pBank.Cedente.CED_PENALTYVALUE);
            }
            if (pBank.Cedente.CED_INTERESTVALUE > 0)
            {
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_INTERESTTYPE, pBank.Cedente.CED_INTERESTTYPE);
                lOrder.Fields.Add(ScheduledPaymentsTd._SP_INTERESTAMNT, pBank.Cedente.CED_INTERESTVALUE);
            }
            // The row starts as not yet in a generated file, with status 'A'. All CancelBillet
            // overloads except the Transaction one act only on rows whose status is still 'A'.
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_FILEGENERATED, 0);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_DTPROCESS, DateTime.Today);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_NN, lNossoNumero);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_STATUS, 'A');
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_REGDATE, DateTime.Now);
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_REGUSER, "VTWEB");
            lOrder.Fields.Add(ScheduledPaymentsTd._SP_TYPE, lrom_id);
            if (lcom_id != 0)
                lOrder.Fields.Add(ScheduledPaymentsTd._COM_ID, lcom_id);
            // Execute runs on the caller's transaction, so the row is visible to the steps below
            // but is not yet committed.
            lOrder.Execute(pTransaction);

            // The link to the recharge tax rule is stored only when a tax was actually deducted.
            // It uses the same SP_ID and transaction as the payment row.
            if (ldecTaxValue > 0)
            {
                this.ScheduledPaymentsXRechTaxesDt = new ScheduledPaymentsXRechTaxesDt();
                this.ScheduledPaymentsXRechTaxesDt.Insert(pTransaction, lscpid, lrtxmtrecharge.RTXM_ID, lrtxmtrecharge.RechargeTaxesDt.RTXD_ID, ldecTaxValue);
            }

            // Overdue processing for the new row runs only when both the CANCELBILLETTAX system
            // setting and the provider's PRV_CHARGECANCELTAX flag are enabled.
            if (SystemParameters.CANCELBILLETTAX == "1" && provider.PRV_CHARGECANCELTAX == 1)
            {
                ScheduledPaymentsOverdue scheduledPaymentsOverDue = new ScheduledPaymentsOverdue();
                scheduledPaymentsOverDue.ProcOverdueBillet(lscpid, pTransaction);
            }
        }
        #endregion

        #region Funções de Exclusão
        /// <summary>
        /// Método para cancelar um boleto por Provider e TransactionID
        /// </summary>
        public void CancelBillet(bool pResync, string pCurrentUser)
        {
            // Sets every still-active row for this provider and transaction to 'I' and stamps the
            // change date and user. It takes no Transaction, so it cannot join one the caller
            // holds.
            var lupdateCommand = new UpdateCommand(TableDef.ScheduledPaymentsTd._ThisTableName);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_STATUS, "I");
            // With pResync, FILEGENERATED is set to ToBeCanceled. Without it, the column keeps its
            // current value.
            if (pResync) lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_FILEGENERATED, (int)OrderFileGeneratedEnum.ToBeCanceled);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGDATE, DateTime.Now);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGUSER, pCurrentUser);
            lupdateCommand.Condition = @"WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_STATUS='A'";
            lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._PRV_ID, this.ProviderID);
            lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._SP_ROMTRANID, TransactionID);
            lupdateCommand.Execute(DataBase.Instance.CreateDatabase());
        }
        /// <summary>
        /// Same provider and transaction selection as above. A zero file status, zero SPRC_ID or
        /// empty log leaves that column unchanged instead of clearing it.
        /// </summary>
        public void CancelBillet(string pCurrentUser, decimal pSPRC_ID, decimal pSPFileGenerated, string pSPRegisterLog)
        {
            var lupdateCommand = new UpdateCommand(TableDef.ScheduledPaymentsTd._ThisTableName);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_STATUS, "I");
            if (pSPFileGenerated > 0)
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_FILEGENERATED, pSPFileGenerated);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGDATE, DateTime.Now);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGUSER, pCurrentUser);
            if (pSPRC_ID > 0)
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SPRC_ID, pSPRC_ID);
            if (!string.IsNullOrEmpty(pSPRegisterLog))
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGISTERLOG, pSPRegisterLog);
            lupdateCommand.Condition = @"WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_STATUS='A'";
            lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._PRV_ID, this.ProviderID);
            lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._SP_ROMTRANID, TransactionID);
            lupdateCommand.Execute(DataBase.Instance.CreateDatabase());
        }
        /// <summary>
        /// Targets a single row by SP_ID. Because the condition also requires status 'A', a
        /// repeated call on an already inactive row updates nothing.
        /// </summary>
        public void CancelBillet(string pCurrentUser, decimal pSPRC_ID, decimal pSPFileGenerated, string pSPRegisterLog, decimal pSP_ID)
        {
            var lupdateCommand = new UpdateCommand(TableDef.ScheduledPaymentsTd._ThisTableName);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_STATUS, "I");
            if (pSPFileGenerated > 0)
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_FILEGENERATED, pSPFileGenerated);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGDATE, DateTime.Now);
            lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGUSER, pCurrentUser);
            if (pSPRC_ID > 0)
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SPRC_ID, pSPRC_ID);
            if (!string.IsNullOrEmpty(pSPRegisterLog))
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_REGISTERLOG, pSPRegisterLog);
            lupdateCommand.Condition = @"WHERE SP_ID = >>SP_ID AND SP_STATUS='A'";
            lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._SP_ID, pSP_ID);
            lupdateCommand.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Método para atualizar o campo FileGenerated
        /// </summary>
        public void UpdateFileGenerate(decimal pFileGenerate, decimal pSP_ID)
        {
            // Opens and commits its own transaction, so this update is independent of any
            // transaction the caller has open. On failure it rolls back and wraps the error.
            Transaction ltransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand lupdateCommand = new UpdateCommand(TableDef.ScheduledPaymentsTd._ThisTableName);
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_FILEGENERATED, pFileGenerate, ItemType.String);
                lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._SP_ID, pSP_ID, ItemType.String);
                lupdateCommand.Condition = @"WHERE SP_ID = <<SP_ID";
                lupdateCommand.Execute(ltransaction);
                ltransaction.Commit();
            }
            catch (Exception ex)
            {
                ltransaction.Rollback();
                throw new Exception("Erro ao atualizar o status de registro do boleto", ex);
            }
        }

        /// <summary>
        /// Método para desativar um Boleto atualizando o Status p/ I
        /// </summary>
        public void CancelBillet(Transaction pTransaction)
        {
            // Because lIsExternalTransaction is set to true, this method never commits or rolls
            // back. pTransaction stays owned by the caller, and errors are only wrapped and
            // rethrown.
            bool lIsExternalTransaction = true;
            try
            {
                UpdateCommand lupdateCommand = new UpdateCommand(TableDef.ScheduledPaymentsTd._ThisTableName);
                lupdateCommand.Fields.Add(TableDef.ScheduledPaymentsTd._SP_STATUS, "I");
                // Unlike the other overloads, this condition has no status filter, so rows that
                // are already inactive are also set to 'I'.
                lupdateCommand.Condition = @"WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID";
                lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._PRV_ID, ProviderID);
                lupdateCommand.Conditions.Add(TableDef.ScheduledPaymentsTd._SP_ROMTRANID, TransactionID);
                lupdateCommand.Execute(pTransaction);

                if (!lIsExternalTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!lIsExternalTransaction && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Broken && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Closed)
                    pTransaction.Rollback();
                throw new Exception("Erro ao cancelar um Boleto", ex);
            }
        }

        /// <summary>
        /// Deactivates this order's invoice by Invoice.INV_ID only while it is still 'A'. A zero
        /// pInvoiceStatus leaves INV_INVOICESTATUS unchanged.
        /// </summary>
        public void CancelInvoice(string pCurrentUser, decimal pInvoiceStatus)
        {
            var lupdateCommand = new UpdateCommand(TableDef.InvoiceTd._ThisTableName);
            lupdateCommand.Fields.Add(TableDef.InvoiceTd._INV_STATUS, "I");
            if (pInvoiceStatus > 0)
                lupdateCommand.Fields.Add(TableDef.InvoiceTd._INV_INVOICESTATUS, pInvoiceStatus);
            lupdateCommand.Fields.Add(TableDef.InvoiceTd._INV_REGDATE, DateTime.Now);
            lupdateCommand.Fields.Add(TableDef.InvoiceTd._INV_REGUSER, pCurrentUser);
            lupdateCommand.Condition = @"WHERE INV_ID = >>INV_ID AND INV_STATUS='A'";
            lupdateCommand.Conditions.Add(TableDef.InvoiceTd._INV_ID, Invoice.INV_ID);
            lupdateCommand.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Método para cancelar um Pedido atualizando o Status p/ C
        /// </summary>
        public void Cancel()
        {
            // Marks only the order row, keyed by provider, transaction and sequence number, as
            // 'C'. Its scheduled payment rows are left to the CancelBillet methods. The update
            // runs in its own transaction, which is rolled back and rethrown on error.
            Transaction ltransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand lupdateCommand = new UpdateCommand("RECHARGEORDERMT");
                lupdateCommand.Fields.Add("ROM_RECSTAT", 'C');
                lupdateCommand.Fields.Add("ROM_REGUSER", "VTWEB");
                lupdateCommand.Fields.Add("ROM_REGDATE", DateTime.Now);
                lupdateCommand.Condition = @"WHERE PRV_ID = >>PRV_ID AND ROM_TRANID = >>ROM_TRANID AND ROM_SEQNBR = >>ROM_SEQNBR";
                lupdateCommand.Conditions.Add("PRV_ID", this.ProviderID);
                lupdateCommand.Conditions.Add("ROM_TRANID", TransactionID);
                lupdateCommand.Conditions.Add("ROM_SEQNBR", _SequenceID);
                lupdateCommand.Execute(ltransaction);
                ltransaction.Commit();
            }
            catch (Exception ex)
            {
                ltransaction.Rollback();
                throw new Exception("Erro ao cancelar um Pedido", ex);
            }
        }
        #endregion
    }

}
