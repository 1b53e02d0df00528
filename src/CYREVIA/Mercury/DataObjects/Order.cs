/*
 * Builds, links and cancels customer purchase orders, one database transaction per call.
 * CreateOrder inserts an order master row and, when the session buy list holds them, a card order
 * with its detail rows and a recharge order with its detail rows. It then adds order detail rows
 * that link the master to those orders and may queue a templated email, committing only if every
 * step left the OperationResult valid. CreateScheduledPayment returns the active scheduled payment
 * of an order, inserting a blank one first when none exists. Cancel reverses an order: it cancels
 * the order master, its recharge orders and its card orders, then marks the order's active
 * scheduled payment inactive. CheckUserAccount debits a user's prepaid account by up to an item's
 * value inside a caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.Framework.Mail;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// The class has no fields apart from the status constants, so every call builds its own
    /// database and transaction objects and nothing is shared between calls.
    /// </summary>
    public static class Order
    {
        /// <summary>
        /// One-letter status codes written to the status columns. CreateOrder picks one of two
        /// codes, and that code goes to the order master, card order master and recharge order
        /// master alike.
        /// </summary>
        public const string _OrderStatusNew = "N";
        public const string _OrderStatusReleased = "R";
        public const string _OrderStatusDeleted = "D";
        /// <summary>
        /// Chosen by CreateOrder when the buy list total is exactly zero, so a free order is stored
        /// already paid and released instead of new.
        /// </summary>
        public const string _OrderStatusPaidAndReleased = "Q";
        public const string _OrderStatusPaid = "P";
        public const string _OrderStatusInconsistent = "I";

        /// <summary>
        /// Debits the account linked to the order's user by the smaller of its balance and
        /// pItemValue, and returns that amount in ReturnObject. Nothing is debited and ReturnObject
        /// is 0 when the user has no account row or the balance is zero or negative. All writes go
        /// through pTransaction, so the caller owns commit and rollback.
        /// </summary>
        private static OperationResult CheckUserAccount(DataFieldCollection pFieldOrderMt, decimal pItemValue, OrderDetailType.Type pOrderDetailType, string pRegUser, Transaction pTransaction)
        {
            decimal lUserAccountValue = 0;
            decimal lAvailable = 0;
            DataTable lDtbUserAccount;
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilterUserAccount = new DataFieldCollection();
            DataFieldCollection lFieldUserAccount = new DataFieldCollection();
            DataFieldCollection lFieldUserAccountDt;

            try
            {
                // Buscando o usuario
                lFilterUserAccount.Add(TableDefinitions.UserTd._USR_ID, pFieldOrderMt[TableDefinitions.OrderMtTd._USR_ID]);
                // The account is looked up by the USR_ID taken from the order master fields. Only
                // the first returned row is used, even if there are more.
                lResult = UserAccount.ReturnUserAccountUser(lFilterUserAccount, pTransaction);

                if (lResult.IsValid)
                {
                    lDtbUserAccount = (DataTable)lResult.ReturnObject;

                    // With zero rows the user has no account, lAvailable stays 0 and the method
                    // returns 0 with the lookup's result.
                    if (lDtbUserAccount.Rows.Count > 0)
                    {
                        // Usuario vinculado á uma conta
                        lFieldUserAccount.Add(TableDefinitions.UserAccountMtTd._USRA_ID, lDtbUserAccount.Rows[0][TableDefinitions.UserAccountMtTd._USRA_ID.Name]);
                        lFieldUserAccount.Add(TableDefinitions.UserAccountMtTd._USRA_DEBIT, lDtbUserAccount.Rows[0][TableDefinitions.UserAccountMtTd._USRA_DEBIT.Name]);
                        lFieldUserAccount.Add(TableDefinitions.UserAccountMtTd._USRA_CREDIT, lDtbUserAccount.Rows[0][TableDefinitions.UserAccountMtTd._USRA_CREDIT.Name]);

                        // Convert.ToDecimal throws on a DBNull amount. The catch below then turns
                        // that into an OperationException instead of letting it escape.
                        lUserAccountValue = System.Convert.ToDecimal(lDtbUserAccount.Rows[0][TableDefinitions.UserAccountMtTd._USRA_AMOUNT.Name]);

                        // The amount taken is capped at the balance. Balance 80 with item 50
                        // debits 50; balance 30 with item 50 debits 30 and leaves 20 of the item
                        // uncovered.
                        if (lUserAccountValue > 0)
                        {
                            // Conta com crédito, debitar da conta
                            if (lUserAccountValue >= pItemValue)
                                lAvailable = pItemValue;
                            else
                                lAvailable = lUserAccountValue;

                            if (lAvailable > 0)
                            {
                                // The debit detail row has type "D" and status "A". The order
                                // detail type and the order's OD_ID tie the movement back to the
                                // order that caused it.
                                lFieldUserAccountDt = new DataFieldCollection();

                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRA_ID, lDtbUserAccount.Rows[0][TableDefinitions.UserAccountMtTd._USRA_ID.Name]);
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_TYPE, "D");
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._PRV_ID, pFieldOrderMt[TableDefinitions.OrderMtTd._PRV_ID]);

                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_ORDERTYPE, (decimal)pOrderDetailType);
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_ORDERID, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_TRANVALUE, lAvailable);
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_TRANDATE, DateTime.Now);

                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_STATUS, "A");
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_REGDATE, DateTime.Now);
                                lFieldUserAccountDt.Add(TableDefinitions.UserAccountDtTd._USRAD_REGUSER, pRegUser);

                                // Debit receives the account master values and the new detail row,
                                // and runs on the caller's transaction.
                                lResult = UserAccount.Debit(lFieldUserAccount, lFieldUserAccountDt, pTransaction);
                            }
                        }
                    }
                }

                // ReturnObject is set even when the account lookup or the debit failed, so callers
                // must test IsValid before trusting the amount.
                lResult.ReturnObject = lAvailable;
            }
            catch (Exception ex)
            {
                // Exceptions are stored on the result rather than rethrown; callers detect them
                // through the result.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;

        }

        /// <summary>
        /// Writes a whole purchase from a session buy list in a fixed order: validation, order
        /// master, card order, recharge order, order detail links, then the optional email. Every
        /// stage runs only while lResult is valid. A single Commit or Rollback at the end decides
        /// all of it. On success ReturnObject holds the new ids; on failure it holds whatever the
        /// failing call set.
        /// </summary>
        public static OperationResult CreateOrder(SessionBuyList pSessionBuyList, DataFieldCollection pFieldOrder, string pSpType, decimal pWebProductId, ConnectionInfo pConnInfo, DataFieldCollection pFieldWebContent, DataFieldCollection pFieldSendMail)
        {
            #region Declaration

            decimal lntOdId = 0;
            decimal lntComId = 0;
            decimal lntRomTranId = 0;
            decimal lntRiId = 0;
            decimal lntOrderDetailCardValue = 0;
            decimal lUserAccountValue = 0;
            string lsStatus = string.Empty;
            string lsOdStatus = string.Empty;
            CYREVIA.Framework.DataBase.DataBase lDataBase = null;
            CYREVIA.Framework.DataBase.Transaction lTransaction = null;

            OperationResult lResult = new OperationResult();
            DataFieldCollection lFieldOrderMt = new DataFieldCollection();
            DataFieldCollection lFieldOrderDt = new DataFieldCollection();
            DataFieldCollection lFieldCardOrderMt = new DataFieldCollection();
            DataFieldCollection lFieldCardOrderDt = new DataFieldCollection();
            DataFieldCollection lFieldRechargeInfoStaffs = new DataFieldCollection();
            DataFieldCollection lFilterProvider = new DataFieldCollection();
            DataFieldCollection lFieldRechargeOrderMt = new DataFieldCollection();
            DataFieldCollection lFieldRechargeOrderDt = new DataFieldCollection();
            DataFieldCollection lFilterCard = new DataFieldCollection();
            DataFieldCollection lFilterCardHlr = new DataFieldCollection();

            List<DataFieldCollection> lDfcCard = new List<DataFieldCollection>();
            List<DataFieldCollection> lDfcFirstCard = new List<DataFieldCollection>();

            DateTime lDtExpDate;

            SessionOrderDetail lItemOrderDtCard;
            SessionOrderDetail lItemOrderDtRecharge;

            string lsWc_Text;
            string lsWc_Title;
            decimal lnt_isHTML = 0;
            bool lbGetEmailTemplate = false;

            DataTable ldtbRechargeInfo = new DataTable();
            DataTable ldtbOrderMt = new DataTable();
            DataTable ldtbCard = new DataTable();
            DataTable ldtbWebContent = new DataTable();
            #endregion

            try
            {
                // Both the DataBase used by the insert helpers and the Transaction are built from
                // pConnInfo. Every write below receives lTransaction, so none is final until the
                // Commit at the end.
                lDataBase = new CYREVIA.Framework.DataBase.DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);                
                lTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                // Despite its name, lsOdStatus holds the registering user taken from the caller's
                // OD_REGUSER. It is written as REGUSER on every row this method creates.
                lsOdStatus = pFieldOrder[TableDefinitions.OrderMtTd._OD_REGUSER].ToString();

                // Status example: a buy list with Total 0 gives "Q" (paid and released); any other
                // total, such as 25.50, gives "N" (new).
                if (pSessionBuyList.Total == 0)
                    lsStatus = Order._OrderStatusPaidAndReleased;
                else
                    lsStatus = Order._OrderStatusNew;
               
                // The product counts as a card-order product when web product condition 7 holds,
                // or failing that condition 16. The cast requires VerifyCondition to put a bool in
                // ReturnObject.
                bool lbProductCardOrder = (bool)WebProductxWebProductCondition.VerifyCondition(pWebProductId, 7, pConnInfo).ReturnObject;

                // O if abaixo é para forçar obrigatoriedade de primerio ter recarga para depois solicitar cartao
                // se for o mesmo produto. Ex. Smart. Mas Bam e Cliente não.
                if (!lbProductCardOrder)
                    lbProductCardOrder = (bool)WebProductxWebProductCondition.VerifyCondition(pWebProductId, 16, pConnInfo).ReturnObject;
                
                // Rule checked here: a card requested for pWebProductId needs a recharge for the
                // same web product in the same buy list. For example, card items for products 10
                // and 12 with pWebProductId 10 pass only if some recharge item has WpdId 10.
                if (pSessionBuyList.SessionCardOrderMt.SessionCardOrderDt.Count > 0 && lbProductCardOrder)
                {
                    bool lbRechargeSolicitation = false;
                    bool lbCardForProduct = false;

                    foreach (SessionCardOrderDt lItemCardOrderDt in pSessionBuyList.SessionCardOrderMt.SessionCardOrderDt)
                    {
                        if (lItemCardOrderDt.WpdId == pWebProductId)
                        {
                            lbCardForProduct = true;
                            foreach (SessionRechargeOrderDt lItemRechargeOrderDt in pSessionBuyList.SessionRechargeOrderMt.SessionRechargeOrderDt)
                            {
                                if (lItemCardOrderDt.WpdId == lItemRechargeOrderDt.WpdId)
                                    lbRechargeSolicitation = true;
                            }
                        }
                    }

                    // The error makes lResult invalid, so every later stage is skipped and the
                    // transaction is rolled back at the end.
                    if (lbCardForProduct && !lbRechargeSolicitation)
                        lResult.AddErrorMessage("RequestCardRequiredFirstRecharge");
                }
                
                if (lResult.IsValid)
                {
                    // The master takes its provider, value and admin tax from the session buy
                    // list, and its user and origin from the caller's pFieldOrder.
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._PRV_ID, pSessionBuyList.PrvId);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._USR_ID, pFieldOrder[TableDefinitions.OrderMtTd._USR_ID]);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._OD_DATE, DateTime.Now);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._OD_VALUE, pSessionBuyList.PurchaseValue);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._OD_ADMINTAX, pSessionBuyList.PurchaseAdminTax);
                    
                    // PM_CODE is optional and is copied only when the caller supplied it.
                    if (pFieldOrder.ContainsKey(TableDefinitions.OrderMtTd._PM_CODE))
                    {
                        lFieldOrderMt.Add(TableDefinitions.OrderMtTd._PM_CODE, pFieldOrder[TableDefinitions.OrderMtTd._PM_CODE]);
                    }

                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._OD_STATUS, lsStatus);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._OD_REGDATE, DateTime.Now);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._OD_REGUSER, lsOdStatus);
                    lFieldOrderMt.Add(TableDefinitions.OrderMtTd._SF_ID_ORIG, pFieldOrder[TableDefinitions.OrderMtTd._SF_ID_ORIG]);

                    // The returned id, kept in lntOdId, is later written into the order detail
                    // links and into the {ORDER} email placeholder.
                    lResult = OrderMtDo.Insert(lFieldOrderMt, lDataBase, lTransaction);

                    if (lResult.IsValid)
                    {
                        lntOdId = (decimal)lResult.ReturnObject;
                    }
                }

                if (lResult.IsValid)
                {
                    //Verifica existe itens de pedido de solicitacao de cartao
                    if (pSessionBuyList.SessionCardOrderMt.SessionCardOrderDt.Count > 0)
                    {
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._PRV_ID, pSessionBuyList.SessionCardOrderMt.PrvId);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_DATE, DateTime.Now);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_VALUE, pSessionBuyList.SessionCardOrderMt.CardValue);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_ADMINTAX, pSessionBuyList.PurchaseAdminTax);
                        // Quantity is always 1 and the value is the session's total CardValue,
                        // however many detail rows follow.
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_QUANTITY, 1);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_STATUS, lsStatus);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_REGDATE, DateTime.Now);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_REGUSER, lsOdStatus);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._APP_ID, pSessionBuyList.SessionCardOrderMt.AppId);
                        lFieldCardOrderMt.Add(TableDefinitions.CardOrderMtTd._APP_ISS_ID, pSessionBuyList.SessionCardOrderMt.AppIssId);

                        lResult = CardOrderMtDo.Insert(lDataBase, lTransaction, lFieldCardOrderMt);

                        if (lResult.IsValid)
                        {
                            lntComId = (decimal)lResult.ReturnObject;

                            // Detail sequence numbers start at 1 and go up once per item: three
                            // card items get 1, 2 and 3.
                            decimal lntCardOrderDtSeqnbr = 1;

                            //Faz o loop para inserir os itens de detalhe de cartoes
                            foreach (SessionCardOrderDt lItemCardOrderDt in pSessionBuyList.SessionCardOrderMt.SessionCardOrderDt)
                            {
                                // One collection is reused for every item; Clear keeps fields of
                                // the previous item from leaking into this insert.
                                lFieldCardOrderDt.Clear();

                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._COM_ID, lntComId);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._COD_SEQNBR, lntCardOrderDtSeqnbr);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._RI_ID, lItemCardOrderDt.RiId);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._CTE_ID, lItemCardOrderDt.CteId);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._CD_ID, lItemCardOrderDt.CdId);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._UT_ID, lItemCardOrderDt.UtId);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._ISS_ID, lItemCardOrderDt.IssId);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._COD_VALUE, lItemCardOrderDt.CardValue);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._COD_STATUS, "T");
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._COD_REGDATE, DateTime.Now);
                                lFieldCardOrderDt.Add(TableDefinitions.CardOrderDtTd._COD_REGUSER, lsOdStatus);

                                lResult = CardOrderDtDo.Insert(lDataBase, lTransaction, lFieldCardOrderDt);
                                lntCardOrderDtSeqnbr++;

                                if (lResult.IsValid)
                                {
                                    // After each detail insert, the item's RechargeInfoStaffs row
                                    // gets its card-generation status: "S" for a second card, "T"
                                    // otherwise.
                                    lFieldRechargeInfoStaffs = new DataFieldCollection();
                                    lFieldRechargeInfoStaffs.Add(TableDefinitions.RechargeInfoStaffsTd._RI_ID, lItemCardOrderDt.RiId);

                                    if (lItemCardOrderDt.SecondCard)
                                        lFieldRechargeInfoStaffs.Add(TableDefinitions.RechargeInfoStaffsTd._RISTF_STATUSGENERATIONCARD, "S");
                                    else
                                        lFieldRechargeInfoStaffs.Add(TableDefinitions.RechargeInfoStaffsTd._RISTF_STATUSGENERATIONCARD, "T");

                                    lResult = RechargeInfoStaffsDo.Update(lTransaction, lFieldRechargeInfoStaffs);
                                }
                                else
                                {
                                    // A failed detail insert stops the loop at once, and the
                                    // invalid result later causes the rollback.
                                    break;
                                }

                                if (lResult.IsValid)
                                {
                                    //Verifica se é o segundo cartao
                                    if (lItemCardOrderDt.SecondCard && lItemCardOrderDt.InactivateCard)
                                    {
                                        if (lItemCardOrderDt.HlrId > 0)
                                        {
                                            // The old card is identified by issuer, card-type and
                                            // serial number, all taken from the session item.
                                            lFilterCard.Clear();
                                            lFilterCard.Add(TableDefinitions.CardTd._ISS_ID, lItemCardOrderDt.IssId);
                                            lFilterCard.Add(TableDefinitions.CardTd._CD_ID, lItemCardOrderDt.CdId);
                                            lFilterCard.Add(TableDefinitions.CardTd._CRD_SNR, lItemCardOrderDt.CrdSnr);

                                            lFilterCardHlr.Clear();
                                            lFilterCardHlr.Add(TableDefinitions.HotListReasonTd._HLR_ID, lItemCardOrderDt.HlrId);

                                            lResult = Card.CancelCard(lFilterCard, lFilterCardHlr, lsOdStatus, pConnInfo);
                                        }
                                        else
                                        {
                                            // Without a hot-list reason the error is recorded on
                                            // the result, which the check after this block tests
                                            // to end the loop.
                                            lResult.OperationException = new SerializableException(new Exception("HotListReasonNotInformed"));
                                        }
                                    }
                                }

                                if (!lResult.IsValid)
                                    break;
                            }
                        }
                    }
                }

                // Existe cartão e recargaa, movi aqui para salvar depois do cartão por causa se for maximo 2 cartões
                if (lResult.IsValid)
                {
                    if (pSessionBuyList.SessionRechargeOrderMt.SessionRechargeOrderDt.Count > 0)
                    {
                        lDtExpDate = DateTime.Now.AddDays(Convert.ToDouble(Select.SystemParameter(pSpType, TableDefinitions.SystemParameterTd.Values.OrderValidDays.ToString(), true, pConnInfo).ReturnObject));

                        //Manipula OrderMt
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID, pSessionBuyList.SessionRechargeOrderMt.PrvId);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_DATE, DateTime.Now);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE, DateTime.Now);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE, DateTime.Now);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_EXPDATE, lDtExpDate);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_RECSTAT, "A");
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_STATUS, lsStatus);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_REGDATE, DateTime.Now);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_REGUSER, lsOdStatus);
                        // ROM_TYPE comes from the caller's pFieldOrder, so the caller must supply
                        // it whenever the buy list contains recharges.
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_TYPE, pFieldOrder[TableDefinitions.RechargeOrderMtTd._ROM_TYPE]);
                        lFieldRechargeOrderMt.Add(TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX, pSessionBuyList.PurchaseAdminTax);

                        // The returned transaction id, kept in lntRomTranId, becomes the parent
                        // key of every recharge detail and the link stored in the order detail
                        // row.
                        lResult = RechargeOrderMtDo.Insert(lDataBase, lTransaction, lFieldRechargeOrderMt);

                        if (lResult.IsValid)
                        {
                            lntRomTranId = (decimal)lResult.ReturnObject;

                            foreach (SessionRechargeOrderDt lItemRechargeOrderDt in pSessionBuyList.SessionRechargeOrderMt.SessionRechargeOrderDt)
                            {
                                //Manipula OrderDt
                                lFieldRechargeOrderDt.Clear();
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, lntRomTranId);
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, pSessionBuyList.SessionRechargeOrderMt.PrvId);
                                // Every recharge detail row gets ROM_SEQNBR 1; rows are told apart
                                // by the other fields written here.
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, 1);

                                // Card fields are written only when issuer, card-type and serial
                                // are all non-zero. Otherwise the detail row carries no card at
                                // all.
                                if (lItemRechargeOrderDt.IssId != 0 && lItemRechargeOrderDt.CdId != 0 && lItemRechargeOrderDt.CrdSnr != 0)
                                {
                                    lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, lItemRechargeOrderDt.IssId);
                                    lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, lItemRechargeOrderDt.CdId);
                                    lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, lItemRechargeOrderDt.CrdSnr);
                                }

                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._APP_ID, lItemRechargeOrderDt.AppId);
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._APP_ISS_ID, lItemRechargeOrderDt.AppIssId);
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT, lItemRechargeOrderDt.RechargeValue);
                                // Credits are the recharge value times 100, so a recharge of 12.50
                                // is stored as 1250 credits.
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ROD_CREDITS, lItemRechargeOrderDt.RechargeValue * 100);
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, 0);
                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._ROD_RECTYPE, "N");

                                //Monta filtro para encontrar o id da recarga
                                if (lItemRechargeOrderDt.IssId != 0 && lItemRechargeOrderDt.CdId != 0 && lItemRechargeOrderDt.CrdSnr != 0)
                                {
                                    lFilterCard = new DataFieldCollection();
                                    lFilterCard.Add(TableDefinitions.CardTd._ISS_ID, lItemRechargeOrderDt.IssId);
                                    lFilterCard.Add(TableDefinitions.CardTd._CD_ID, lItemRechargeOrderDt.CdId);
                                    lFilterCard.Add(TableDefinitions.CardTd._CRD_SNR, lItemRechargeOrderDt.CrdSnr);

                                    // GetUserId resolves the user the card belongs to. That user,
                                    // not necessarily the ordering user, selects the recharge info
                                    // rows.
                                    lResult = CardXUser.GetUserId(lFilterCard, pConnInfo);

                                    if (lResult.IsValid)
                                    {
                                        lFilterCard = new DataFieldCollection();
                                        lFilterCard.Add(TableDefinitions.RechargeInfoTd._USR_ID, lResult.ReturnObject);

                                        lResult = RechargeInfo.ReturnRechargeInfo(pConnInfo, lFilterCard);
                                    }
                                }
                                else
                                {
                                    // Without a card, the rows are filtered by the order's user
                                    // and the buy list's provider.
                                    lFilterCard = new DataFieldCollection();
                                    lFilterCard.Add(TableDefinitions.RechargeInfoTd._USR_ID, pFieldOrder[TableDefinitions.OrderMtTd._USR_ID]);
                                    lFilterCard.Add(TableDefinitions.RechargeInfoTd._PRV_ID, pSessionBuyList.PrvId);

                                    lResult = RechargeInfo.ReturnRechargeInfo(pConnInfo, lFilterCard);
                                }

                                if (lResult.IsValid)
                                {
                                    ldtbRechargeInfo = (DataTable)lResult.ReturnObject;

                                    if (ldtbRechargeInfo.Rows.Count > 0)
                                    {
                                        // RI_ID is chosen in falling preference. The code treats 0
                                        // as no match at each step. The first choice is a row with
                                        // the recharge provider and active status, then any row
                                        // with that provider, then any active row, and last the
                                        // first row. For example, rows (other provider, active)
                                        // and (recharge provider, inactive) give the second row,
                                        // through the provider-only step.
                                        decimal lRI_ID = (from lRow in ldtbRechargeInfo.AsEnumerable()
                                                          where lRow.Field<decimal>(TableDefinitions.ProviderTd._PRV_ID.Name) == pSessionBuyList.SessionRechargeOrderMt.PrvId &&
                                                                          lRow.Field<string>(TableDefinitions.RechargeInfoTd._RI_STATUS.Name) == RegStatus.Active
                                                          select lRow[TableDefinitions.RechargeInfoTd._RI_ID.Name]).FirstOrDefault<object>().DBToDecimal();

                                        if (lRI_ID == 0)
                                        {
                                            lRI_ID = (from lRow in ldtbRechargeInfo.AsEnumerable()
                                                      where lRow.Field<decimal>(TableDefinitions.ProviderTd._PRV_ID.Name) == pSessionBuyList.SessionRechargeOrderMt.PrvId
                                                      select lRow[TableDefinitions.RechargeInfoTd._RI_ID.Name]).FirstOrDefault<object>().DBToDecimal();

                                            if (lRI_ID == 0)
                                            {
                                                lRI_ID = (from lRow in ldtbRechargeInfo.AsEnumerable()
                                                          where lRow.Field<string>(TableDefinitions.RechargeInfoTd._RI_STATUS.Name) == RegStatus.Active
                                                          select lRow[TableDefinitions.RechargeInfoTd._RI_ID.Name]).FirstOrDefault<object>().DBToDecimal();

                                                if (lRI_ID == 0)
                                                    lRI_ID = ldtbRechargeInfo.Rows[0][TableDefinitions.RechargeInfoTd._RI_ID.Name].DBToDecimal();
                                            }
                                        }

                                        lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._RI_ID, lRI_ID);


                                        if (lRI_ID > 0)
                                        {
                                            // Reads the RDT_ID column of the row whose RI_ID was
                                            // chosen above.
                                            lntRiId = (from lRow in ldtbRechargeInfo.AsEnumerable()
                                                       where lRow.Field<decimal>(TableDefinitions.RechargeInfoTd._RI_ID.Name) == lRI_ID
                                                       select lRow[TableDefinitions.RechargeInfoTd._RDT_ID.Name]).FirstOrDefault<object>().DBToDecimal();
                                        }

                                        //Pego o primeiro numero logico e verifico com base no do operador se está cheio, caso esteja seta o campo RDT_ID igual a Fundo Completo
                                        if (lntRiId == 0)
                                        {
                                            lFilterProvider.Clear();
                                            lFilterProvider.Add(TableDefinitions.ProviderTd._PRV_ID, lItemRechargeOrderDt.PrvId);

                                            // When no detail type was found, the item's provider
                                            // decides: FullTank if Provider.IsFullTank reports
                                            // true, Common otherwise. The cast expects a bool in
                                            // ReturnObject.
                                            lResult = Provider.IsFullTank(pConnInfo, lFilterProvider);
                                            if ((bool)lResult.ReturnObject)
                                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._RDT_ID, (decimal)TableDefinitions.RechargeDetailTypesTd.RdtIdValues.FullTank);
                                            else
                                                lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._RDT_ID, (decimal)TableDefinitions.RechargeDetailTypesTd.RdtIdValues.Common);
                                        }
                                        else
                                        {
                                            // Here the discount type of the row matched above is
                                            // stored.
                                            lFieldRechargeOrderDt.Add(TableDefinitions.RechargeOrderDtTd._RDT_ID, lntRiId);
                                        }
                                    }
                                    else
                                    {
                                        // No recharge info row at all for the user is reported
                                        // under the RechargeInfoNotFound message key.
                                        lResult.AddOperationMessage("RechargeInfoNotFound");
                                    }
                                }

                                // Each detail is inserted only after a successful lookup. An
                                // invalid result ends the loop and leads to the rollback.
                                if (lResult.IsValid)
                                    lResult = RechargeOrderDtDo.Insert(lDataBase, lTransaction, lFieldRechargeOrderDt);
                                else
                                    break;
                            }
                        }
                    }

                    if (lResult.IsValid)
                    {
                        // List.Find returns the first session detail of card type, or null. With
                        // null, no card link row is written.
                        lItemOrderDtCard = pSessionBuyList.SessionOrderDetail.Find(Item => Item.OrderDetailType == OrderDetailType.Type.PedidoCartao);

                        if (lItemOrderDtCard != null)
                        {
                            lFieldOrderDt.Clear();
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._OD_ID, lntOdId);
                            // ODDT_ORDER_ID points to the card order id created above. It is 0 if
                            // the buy list had no card items.
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_ORDER_ID, lntComId);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODT_ID, (decimal)OrderDetailType.Type.PedidoCartao);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE, lItemOrderDtCard.OrderDtValue);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_CREDITVALUE, lntOrderDetailCardValue);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_STATUS, "A");
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_REGDATE, DateTime.Now);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_REGUSER, lsOdStatus);

                            lResult = OrderDetailDo.Insert(lFieldOrderDt, lDataBase, lTransaction);
                        }

                        // The recharge link works the same way. It points to lntRomTranId and is
                        // written only if the card link insert, when made, succeeded.
                        lItemOrderDtRecharge = pSessionBuyList.SessionOrderDetail.Find(Item => Item.OrderDetailType == OrderDetailType.Type.PedidoRecarga);

                        if (lResult.IsValid && lItemOrderDtRecharge != null)
                        {
                            lFieldOrderDt.Clear();
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._OD_ID, lntOdId);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_ORDER_ID, lntRomTranId);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODT_ID, (decimal)OrderDetailType.Type.PedidoRecarga);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE, lItemOrderDtRecharge.OrderDtValue);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_CREDITVALUE, lUserAccountValue);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_STATUS, "A");
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_REGDATE, DateTime.Now);
                            lFieldOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_REGUSER, lsOdStatus);

                            lResult = OrderDetailDo.Insert(lFieldOrderDt, lDataBase, lTransaction);
                        }
                    }
                }

                //Envio de mail
                if (lResult.IsValid)
                {
                    // The confirmation email is queued only when web product condition 17 holds.
                    // Otherwise this stage leaves the result unchanged.
                    lbGetEmailTemplate = (bool)WebProductxWebProductCondition.VerifyCondition(pWebProductId, 17, pConnInfo).ReturnObject;

                    if (lbGetEmailTemplate)
                    {
                        lResult = WebContent.GetWebContentByWebProduct(pFieldWebContent, pConnInfo);// Selecionando Web Content              
                        if (lResult.IsValid)
                        {
                            lsWc_Text = string.Empty;
                            lsWc_Title = string.Empty;
                            lnt_isHTML = 0;

                            ldtbWebContent = (DataTable)lResult.ReturnObject;

                            // With no template row nothing is queued and the result stays valid,
                            // so the order still commits.
                            if (ldtbWebContent.Rows.Count > 0)
                            {
                                lsWc_Text = ldtbWebContent.Rows[0][TableDefinitions.WebContentTd._WC_TEXT.Name].ToString(); // Pegando content
                                // The template title becomes the subject unchanged; placeholders
                                // are replaced only in the body.
                                lsWc_Title = ldtbWebContent.Rows[0][TableDefinitions.WebContentTd._WC_TITLE.Name].ToString(); // Pegando title
                                // Alterar tags no corpo do email                                                            
                                if (lsWc_Text.Contains("{NAME}")) lsWc_Text = lsWc_Text.Replace("{NAME}", pFieldSendMail[TableDefinitions.SendMailsTd._NAME].ToString());
                                // {ORDER} receives the new order id. {VALUE} receives the buy list
                                // total with two decimals, so 25.5 becomes "25.50" with the
                                // current culture's separator. {DATE} and {HOURS} receive the
                                // local time as day/month/year and 24-hour hours:minutes. {NAME}
                                // is read from the caller's NAME field.
                                if (lsWc_Text.Contains("{ORDER}")) lsWc_Text = lsWc_Text.Replace("{ORDER}", lntOdId.ToString());
                                if (lsWc_Text.Contains("{VALUE}")) lsWc_Text = lsWc_Text.Replace("{VALUE}", string.Format("{0:0.00}", pSessionBuyList.Total));
                                if (lsWc_Text.Contains("{DATE}")) lsWc_Text = lsWc_Text.Replace("{DATE}", DateTime.Now.ToString("dd/MM/yyyy"));
                                if (lsWc_Text.Contains("{HOURS}")) lsWc_Text = lsWc_Text.Replace("{HOURS}", DateTime.Now.ToString("HH:mm"));
                                // Definindo se e texto e HTML
                                if (lsWc_Text.Contains("/>")) lnt_isHTML = 1; else lnt_isHTML = 0;
                                // Salvando dados no parametro de envio de e-mail
                                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_BODY, lsWc_Text);
                                // These fields are added to the caller's own pFieldSendMail
                                // collection, which the caller therefore sees filled after the
                                // call.
                                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_SUBJECT, lsWc_Title);
                                // The format flag is 1 when the body contains "/>" anywhere, which
                                // the code takes as HTML; otherwise 0, plain text.
                                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_FORMATTYPE, lnt_isHTML);
                                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_STATUS, TableDefinitions.SendMailsTd.SmaStatus_NotSent);
                                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_REGDATE, DateTime.Now);
                                // The mail row is inserted with status not-sent and a delivery
                                // date of now. It gets lTransaction, so it is committed or rolled
                                // back with the order.
                                lResult = SendMailsDo.Insert(pFieldSendMail, pConnInfo, lTransaction); //insere na tabela SendMails
                            }
                        }
                    }
                }

                if (lResult.IsValid)
                {
                    // The returned collection holds the order, card order and recharge order ids.
                    // An id is 0 when that part was not created.
                    DataFieldCollection newDataField = new DataFieldCollection();
                    newDataField.Add(TableDefinitions.OrderMtTd._OD_ID, lntOdId);
                    newDataField.Add(TableDefinitions.CardOrderMtTd._COM_ID, lntComId);
                    newDataField.Add(TableDefinitions.RechargeOrderMtTd._ROM_TRANID, lntRomTranId);

                    lResult.ReturnObject = newDataField;

                    // This is the only commit. Any invalid result from an earlier stage takes the
                    // Rollback branch.
                    lTransaction.Commit();
                }
                else
                {
                    lTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The transaction may still be null if building it threw. The exception is then
                // stored on the result, not rethrown.
                if (lTransaction != null)
                    lTransaction.Rollback();

                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;

        }

        /// <summary>
        /// Gets or creates the active scheduled payment of an order. Either way, a valid result
        /// carries a DataTable of matching rows, so callers handle both branches alike.
        /// </summary>
        public static OperationResult CreateScheduledPayment(DataFieldCollection pFieldOrder, ConnectionInfo pConnInfo)
        {
            decimal lOdId;

            CYREVIA.Framework.DataBase.DataBase lDataBase;
            CYREVIA.Framework.DataBase.Transaction lTransaction;

            DataTable lDttScPayment;

            DataFieldCollection lDfcFilterScPaymentSearch = new DataFieldCollection();
            DataFieldCollection lDfcFieldScPayment = new DataFieldCollection();

            OperationResult lResult = new OperationResult();

            try
            {
                lOdId = Convert.ToDecimal(pFieldOrder[TableDefinitions.OrderMtTd._OD_ID]);

                lDfcFilterScPaymentSearch.Add(TableDefinitions.ScheduledPaymentTd._OD_ID, lOdId);
                // Only payments with status "A" count. An order whose payments are all inactive
                // gets a fresh row.
                lDfcFilterScPaymentSearch.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, "A");

                lResult = ScheduledPayments.GetScheduledPayment(lDfcFilterScPaymentSearch, pConnInfo);

                if (lResult.IsValid)
                {
                    lDttScPayment = (DataTable)lResult.ReturnObject;

                    if (lDttScPayment.Rows.Count > 0)
                    {
                        // An existing active payment is returned as it stands; nothing is written
                        // and no transaction is opened.
                        lResult.ReturnObject = lDttScPayment;
                    }
                    else
                    {
                        // The database and transaction are created only on this insert branch.
                        lDataBase = Instance.CreateDatabase(pConnInfo);
                        lTransaction = new CYREVIA.Framework.DataBase.Transaction(lDataBase);

                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._OD_ID, pFieldOrder[TableDefinitions.OrderMtTd._OD_ID]);
                        // The new row carries empty strings for bank, dates, number and type
                        // fields, 0 as billet value and -1 as recharge transaction id. Only order,
                        // provider, value, admin tax and status are real.
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._BK_ID, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._CED_ID, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._NN_ID, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._PRV_ID, pFieldOrder[TableDefinitions.OrderMtTd._PRV_ID]);
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_DTVCTO, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_DTPROCESS, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_NN, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_VALUE, pFieldOrder[TableDefinitions.OrderMtTd._OD_VALUE]);
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_TAXAADMINISTRATIVA, pFieldOrder[TableDefinitions.OrderMtTd._OD_ADMINTAX]);
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO, 0);
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_ROMTRANID, -1);
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_DTPAYMENT, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_DTCREDIT, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_TYPE, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_ACTION, "");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, "A");
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                        lDfcFieldScPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_REGUSER, "");

                        lResult = ScheduledPaymentDo.Insert(lTransaction, lDfcFieldScPayment);

                        if (lResult.IsValid)
                        {
                            // The insert result is replaced by a fresh lookup with the same
                            // filter, so the caller receives the table rather than the insert's
                            // return value.
                            lResult = ScheduledPayments.GetScheduledPayment(lDfcFilterScPaymentSearch, pConnInfo);
                        }

                        // A failed insert or re-read rolls back, so no half-created payment row is
                        // committed.
                        if (lResult.IsValid)
                            lTransaction.Commit();
                        else
                            lTransaction.Rollback();
                    }
                }

                return lResult;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
                return lResult;
            }
        }

        /// <summary>
        /// Cancels an order and its parts in one transaction, in this order: order master, recharge
        /// orders, card orders, then the active scheduled payment. Each stage returns at once after
        /// a rollback on failure. Cancellation is refused when web product condition 22 holds and
        /// the order already has an active scheduled payment.
        /// </summary>
        public static OperationResult Cancel(DataFieldCollection pOrderMtValue, ConnectionInfo pConnInfo)
        {
            CYREVIA.Framework.DataBase.DataBase lDataBase = null;
            CYREVIA.Framework.DataBase.Transaction lTransaction = null;
            DataTable lDtOrder = null;
            DataTable lDtCardOrder = new DataTable();
            DataFieldCollection lRonWhere = new DataFieldCollection();
            DataFieldCollection lCardOrderMt = new DataFieldCollection();
            decimal lOdId = 0;

            OperationResult lResult = new OperationResult();

            try
            {
                lDataBase = new CYREVIA.Framework.DataBase.DataBase((CYREVIA.Framework.DataBase.DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                lTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                // The WPD_ID entry must hold a boxed decimal, because the direct cast unboxes it
                // and any other type throws.
                bool lbCancelMtOrder = Convert.ToBoolean(WebProductxWebProductCondition.VerifyCondition((decimal)pOrderMtValue[TableDefinitions.WebProductTd._WPD_ID], 22, pConnInfo).ReturnObject);

                DataTable lDtBilletInformation = new DataTable();
                DataFieldCollection lFilterScheduledPayment = new DataFieldCollection();
                lFilterScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._OD_ID, (Convert.ToDecimal(pOrderMtValue[TableDefinitions.OrderMtTd._OD_ID])));
                lFilterScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, "A");
                // The order's active scheduled payments are fetched first. They decide whether
                // cancellation is allowed and which payment is inactivated at the end.
                lResult = BilletBankOption.SearchScheduledPayment(lFilterScheduledPayment, pConnInfo);
                {
                    if (lResult.IsValid)
                    {
                        lDtBilletInformation = (DataTable)lResult.ReturnObject;
                    }
                    else
                    {
                        lTransaction.Rollback();
                        return lResult;
                    }
                }
               
                // Refusal case: condition 22 true and at least one active payment row. Nothing has
                // been written yet, so the rollback only closes the transaction.
                if (lbCancelMtOrder && ((lDtBilletInformation != null) && (lDtBilletInformation.Rows.Count > 0)))
                {
                    lResult.AddErrorMessage("VerifyCanCancelOrder");
                    lTransaction.Rollback();
                    return lResult;
                }

                //Cancela OrderMt                
                lResult = OrderMtDo.Cancel(lDataBase, lTransaction, pOrderMtValue);

                // The stages below repeat the same check, so a failure in any of them rolls back
                // the order master cancellation as well.
                if (!lResult.IsValid)
                {
                    lTransaction.Rollback();
                    return lResult;
                }

                //Cancela RechargeOrderMt
                lResult = OrderMt.ReturnRechargeOrderByOrderMt(pOrderMtValue, pConnInfo);

                // Recharge orders are fetched with pConnInfo. The cancellations that follow run on
                // lTransaction.
                if (lResult.IsValid)
                    lDtOrder = (DataTable)lResult.ReturnObject;

                foreach (DataRow lRow in lDtOrder.Rows)
                {
                    lRonWhere.Clear();
                    // Each recharge order is cancelled by provider, transaction id and sequence
                    // number, with the order's registering user recorded.
                    lRonWhere.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID, Convert.ToDecimal(lRow[TableDefinitions.RechargeOrderMtTd._PRV_ID.Name]));
                    lRonWhere.Add(TableDefinitions.RechargeOrderMtTd._ROM_TRANID, Convert.ToDecimal(lRow[TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name]));
                    lRonWhere.Add(TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR, Convert.ToDecimal(lRow[TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR.Name]));
                    lRonWhere.Add(TableDefinitions.RechargeOrderMtTd._ROM_REGUSER, pOrderMtValue[TableDefinitions.OrderMtTd._OD_REGUSER].ToString());

                    lResult = WebSales.RechargeOrderMt.Cancel(pConnInfo, lTransaction, lRonWhere);

                    if (!lResult.IsValid)
                        break;
                }

                if (!lResult.IsValid)
                {
                    lTransaction.Rollback();
                    return lResult;
                }

                // Cancela pedido de cartao
                lResult = OrderMt.ReturnCardOrderByOrderMt(pOrderMtValue, pConnInfo);

                // Card orders linked to the order are fetched the same way and cancelled one by
                // one by COM_ID.
                if (lResult.IsValid)
                    lDtCardOrder = (DataTable)lResult.ReturnObject;

                foreach (DataRow lRow in lDtCardOrder.Rows)
                {
                    lCardOrderMt.Clear();
                    lCardOrderMt.Add(TableDefinitions.CardOrderMtTd._COM_ID, Convert.ToDecimal(lRow[TableDefinitions.CardOrderMtTd._COM_ID.Name]));

                    lResult = CardOrderMtDo.Cancel(lDataBase, lTransaction, lCardOrderMt);

                    if (!lResult.IsValid)
                        break;
                }

                if (!lResult.IsValid)
                {
                    lTransaction.Rollback();
                    return lResult;
                }

                //Inativa o scheduled payment para mandar na geração do arquivo do boleto para não registrar o mesmo
                if (lDtBilletInformation != null && lDtBilletInformation.Rows != null && lDtBilletInformation.Rows.Count > 0)
                {
                    // Only the first active payment row is inactivated, even if the lookup
                    // returned several.
                    decimal lSpId = lDtBilletInformation.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_ID.Name].DBToDecimal();
                    decimal lFlReturnFile = lDtBilletInformation.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED.Name].DBToDecimal();

                    DataFieldCollection updateScheduledPayment = new DataFieldCollection();

                    updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_ID, lSpId);
                    // The payment is set to status "I" with update flag 2 under a fixed
                    // registering user. Its file-generated flag is kept, except that 1 becomes 6:
                    // a flag of 1 is stored as 6, while 0 stays 0.
                    updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._FL_UPDONLYSTATUS, 2);
                    updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, "I");
                    updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_REGUSER, "VTWEB");

                    //Se já gerou o arquivo retorno, seta como cancelado pelo gateway
                    if (lFlReturnFile.Equals(1m))
                        updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, 6);
                    else
                        updateScheduledPayment.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, lFlReturnFile);

                    // No database object is passed, only lTransaction, so this update commits or
                    // rolls back with the cancellations above.
                    lResult = ScheduledPayments.CancelScheduledPayment(updateScheduledPayment, null, lTransaction);
                }

                // The final result, from the payment update or the last cancellation stage when no
                // payment existed, decides commit or rollback.
                if (lResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();
                    
            }
            catch (Exception ex)
            {
                // An exception is recorded on the result; callers detect it through the result
                // rather than by catching.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

    }
}
