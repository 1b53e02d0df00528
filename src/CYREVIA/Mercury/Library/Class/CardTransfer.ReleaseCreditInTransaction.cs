/*
 * Releases the credit of a card-to-card transfer inside the caller's transaction. When the
 * CREDITTRANSFERBYPROC parameter is "1" the whole job goes to a stored procedure; otherwise it is
 * done statement by statement. On that in-code path the purse entries are sorted by date and
 * walked once: entries that pass the destination-application check are grouped by DATE into
 * recharge orders, and each one also writes card account rows, counter updates, optional credit
 * series records and a status change on the credit transfer rows. The order being built, its date
 * and the last accepted entry are carried across iterations, so a date change, and the end of the
 * loop, store the pending order, reload it, post it to the provider account, release it and link
 * its details back to the source credit. Afterwards, pending recharge order details still on the
 * origin card are moved to the destination card, and a card transfer procedure decides the
 * returned flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.DataBase;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.Globalization;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class CardTransfer
    {
        #region "Public Methods"

        /// <summary>
        /// Carteira de transferencia de credito
        /// </summary>
        /// <remarks>
        /// Cria um pedido de carga, uma operação de cancelamento do pedido e efetua o credito de saldo
        /// </remarks>
        public bool ReleaseTransferCredit(String pREGUSER, Transaction pTransaction)
        {
            // objOrder holds the order being built for the current date group. It stays null until
            // the first accepted item, is stored whenever the date changes, and the last group is
            // stored after the loop.
            Order objOrder = null;
            // Declared outside the loop, so an item whose PRV_ID, ROM_TRANID or ROM_SEQNBR is not
            // positive leaves the previous item's origin order in place. That earlier order's
            // RVG_ID is then the one copied at the next flush.
            Order objOrderOrigin = null;
            // The DATE of the group being built. Starting at DateTime.MinValue means the first
            // accepted item with any other date opens a new order.
            DateTime creditTransferDate = DateTime.MinValue;
            // Reset to 1 each time a new order is opened for a date group.
            decimal sequenceOrder = 1;
            // Set to each accepted item at the end of its iteration, so when a group is flushed it
            // is that group's last accepted item, whose key is written as the link on the stored
            // order's details.
            PurseCard objPurseCardCreditReturn = null;
            // Keeps the date applied at the last in-loop flush. The final flush uses it only if it
            // was ever set; otherwise the reloaded order keeps its own date.
            DateTime orderDate = DateTime.MinValue;
            //Inicia a flag de sucesso da operacao            
            bool isSuccess = true;
            // Everything below runs on the caller's pTransaction, and nothing here commits or
            // rolls it back, so after an exception that decision stays with the caller.
            try
            {
                // Only the value "1" routes the transfer to CallCreditTransferByProc and skips the
                // whole in-code path below; any other value takes the in-code path.
                if (SystemParameters.CREDITTRANSFERBYPROC == "1")
                {
                    // The procedure's IsValid becomes the return value, so a failed procedure run
                    // is reported as false instead of being thrown.
                    OperationResult r = CallCreditTransferByProc(pTransaction, this.OriginCard);
                    // On this path no order, card account or credit series rows are written by
                    // this method; all of that is left to the procedure.
                    isSuccess = r.IsValid;
                }
                else
                {
                    //Ordena o array para que o primeiro registro seja sempre o primeiro de andamento da transferencia
                    PurseCards.Sort(SortPurseCard.DateCompare);


                    // PurseCards was sorted by date just above, and the grouping below depends on
                    // that order. A new order starts every time an item's DATE differs from the
                    // previous accepted one, so unsorted entries sharing a date would be split
                    // across several orders.
                    bool flagTransferWithoutSameApp;
                    // Only the value "0" turns on the check that the destination card holds the
                    // item's destination application; any other value lets every item through to
                    // the writes.
                    string allowTransferWithoutApp = Settings.ReturnSPValue("ALLOWTRSFWITHOUTAPP", "VTWEB");

                    // Per accepted item, in this order: close the previous order when the date
                    // changes, add an order item, write credit series and card account rows,
                    // remember the item for linking, then mark the credit transfer rows.
                    foreach (PurseCard item in PurseCards)
                    {
                        // Reset for each item so that one rejected item's result does not carry
                        // over to the next.
                        flagTransferWithoutSameApp = true;
                        if (allowTransferWithoutApp == "0")
                        {
                            // With the check on, the item is rejected unless a matching
                            // application row is found below.
                            flagTransferWithoutSameApp = false;
                            // The destination card's applications are fetched again for every
                            // item. If the call returns null the flag stays false and the item is
                            // skipped without any write.
                            DataTable dt = DestinationCard.GetCardApplications(pTransaction);
                            if (dt != null)
                            {
                                foreach (DataRow drApp in dt.Rows)
                                {
                                    // Matching is by APP_ID alone. For example, an item with
                                    // APP_ID_DEST 7 passes if any row of dt has APP_ID 7, and the
                                    // search stops at the first such row.
                                    if (item.APP_ID_DEST == Convert.ToDecimal(drApp["APP_ID"]))
                                    {
                                        flagTransferWithoutSameApp = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // Rejected items do not touch objOrder, creditTransferDate or
                        // objPurseCardCreditReturn, so they neither open nor close a date group.
                        if (flagTransferWithoutSameApp)
                        {
                            // csaAmountTransaction and flagDistributionSeries are filled by the
                            // credit series block and read when the origin card account row is
                            // written, so that row can point at the series transaction.
                            decimal csaAmountTransaction = 0;
                            bool flagDistributionSeries = false;
                            string query = string.Empty;
                            ///Pega o pedido de carga da PurseCard
                            if (item.PRV_ID > 0 && item.ROM_TRANID > 0 && item.ROM_SEQNBR > 0)
                                objOrderOrigin = new Order(item.PRV_ID, item.ROM_TRANID, item.ROM_SEQNBR);

                            // A date change closes the pending group. Its order, if it has items,
                            // is stored, posted and released before a fresh order is created for
                            // the new date; items with the same DATE as the previous accepted one
                            // skip this block and join the same order.
                            if (creditTransferDate != item.DATE)
                            {
                                // objOrder is null only before the first accepted item, so the
                                // first group opens without any flush.
                                if (objOrder != null)
                                {
                                    // An order with no items is dropped without being stored. This
                                    // happens when every item of the group had a VALUE of zero or
                                    // less, since only positive values add order items.
                                    if (objOrder.Items.Count() > 0)
                                    {
                                        // objOrderOrigin here was taken from the current item, the
                                        // first of the new group, or from an earlier item when
                                        // this one had no usable origin keys.
                                        if (objOrderOrigin != null && objOrderOrigin.RVG_ID > 0)
                                            objOrder.RVG_ID = objOrderOrigin.RVG_ID;

                                        ///Insere o pedido na base
                                        Order.Add(objOrder, pREGUSER, pTransaction);
                                        // Order.Add stores the built order. It is then reloaded by
                                        // its receipt number, and the following steps use the
                                        // reloaded instance's ProviderID, TransactionID and
                                        // SequenceID.
                                        objOrder = new Order(objOrder.ROM_RECEIPTNBR, pTransaction);
                                        // The reloaded order takes the current item's DATE, that
                                        // is, the date of the group about to start, and orderDate
                                        // remembers it for the final flush.
                                        objOrder.Date = item.DATE;
                                        orderDate = item.DATE;
                                        ///Credita o saldo na conta do provedor
                                        RechargeProviderAccountMt objRechargeProviderAccountMt = new RechargeProviderAccountMt(objOrder.ProviderID, pTransaction);
                                        // The balance of active orders is multiplied by 100 before
                                        // posting, so a balance of 12.50 is posted as 1250. The
                                        // same product is computed again for the debit on the next
                                        // line, so both movements carry the same amount.
                                        objRechargeProviderAccountMt.Credit(pTransaction, objOrder.ReturnBalanceActiveOrders(pTransaction) * 100, "CARD_TRANSFER", 4, 2, "TRANS CREDITO", objOrder.TransactionID);///Como a operação de cancelamento é apenas de transferencia de cartão, deve-se efetuar todo os calculos e apenas manter o saldo do cartão tanto para impressão como para relatórios.
                                        objRechargeProviderAccountMt.Debit(pTransaction, objOrder.ReturnBalanceActiveOrders(pTransaction) * 100, "CARD_TRANSFER", 4, 2, "TRANS CREDITO", objOrder.TransactionID);///Como a operação de cancelamento é apenas de transferencia de cartão, deve-se efetuar todo os calculos e apenas manter o saldo do cartão tanto para impressão como para relatórios.
                                        // _CT_IDOrig is put on the order before Order.Update, so
                                        // the release carries the credit transfer id.
                                        objOrder.CreditTransferID = _CT_IDOrig;
                                        ///Processa o pedido
                                        Order.Update(pTransaction, objOrder, pREGUSER, OrderStatusType.PayRelease, true);
                                        // objPurseCardCreditReturn is the last accepted item of
                                        // the group being closed. A PRV_ID of zero means it has no
                                        // source order, and the three linking steps below are
                                        // skipped.
                                        if (objPurseCardCreditReturn.PRV_ID != 0)
                                        {
                                            ///Atualiza a origem dos creditos
                                            UpdateCommand updtSource = new UpdateCommand(DataBaseSchema.RechargeOrderDetailTable);

                                            // The detail rows updated are those of the stored
                                            // order with ROM_SEQNBR one past its SequenceID; for
                                            // example, a SequenceID of 4 updates rows with
                                            // ROM_SEQNBR 5.
                                            updtSource.Condition = " WHERE PRV_ID=<<PRV_ID_WHERE AND ROM_TRANID=<<ROM_TRANID_WHERE AND ROM_SEQNBR=<<ROM_SEQNBR_WHERE";
                                            updtSource.Conditions.Add("PRV_ID_WHERE", objOrder.ProviderID);
                                            updtSource.Conditions.Add("ROM_TRANID_WHERE", objOrder.TransactionID);
                                            updtSource.Conditions.Add("ROM_SEQNBR_WHERE", objOrder.SequenceID + 1);


                                            // The four ROD_LNK columns receive the full key of the
                                            // source detail row, so the new order's details point
                                            // back to the credit they were made from.
                                            updtSource.Fields.Add("ROD_LNKPRVID", objPurseCardCreditReturn.PRV_ID);
                                            updtSource.Fields.Add("ROD_LNKROMTRANID", objPurseCardCreditReturn.ROM_TRANID);
                                            updtSource.Fields.Add("ROD_LNKROMSEQNBR", objPurseCardCreditReturn.ROM_SEQNBR);
                                            updtSource.Fields.Add("ROD_LNKRODSEQNBR", objPurseCardCreditReturn.ROD_SEQNBR);

                                            updtSource.Execute(pTransaction);

                                            ///Atualiza o pedido de estorno que consome o credito
                                            updtSource = new UpdateCommand(DataBaseSchema.RechargeOrderDetailTable);
                                            // The source detail row is then set to
                                            // OrderItemStatusType.Cancel. It is matched on PRV_ID,
                                            // ROM_TRANID and ROD_SEQNBR only, without ROM_SEQNBR.
                                            updtSource.Fields.Add("ROD_STATUS", (int)OrderItemStatusType.Cancel);
                                            updtSource.Condition = "WHERE PRV_ID=<<PRV_ID AND ROM_TRANID=<<ROM_TRANID AND ROD_SEQNBR=<<ROD_SEQNBR";

                                            updtSource.Conditions.Add("PRV_ID", objPurseCardCreditReturn.PRV_ID);
                                            updtSource.Conditions.Add("ROM_TRANID", objPurseCardCreditReturn.ROM_TRANID);
                                            updtSource.Conditions.Add("ROD_SEQNBR", objPurseCardCreditReturn.ROD_SEQNBR);

                                            updtSource.Execute(pTransaction);

                                            ///Pega o estado original do pedido de estorno
                                            SelectCommand objSQuery = new SelectCommand(gQUERYGETATT_ID);
                                            // gQUERYGETATT_ID is filled with the four key parts of
                                            // the source detail row and returns one value, used
                                            // below as the account attribute.
                                            objSQuery.Fields.Add(new DBItem("PRV_ID", objPurseCardCreditReturn.PRV_ID));
                                            objSQuery.Fields.Add(new DBItem("ROM_TRANID", objPurseCardCreditReturn.ROM_TRANID));
                                            objSQuery.Fields.Add(new DBItem("ROM_SEQNBR", objPurseCardCreditReturn.ROM_SEQNBR));
                                            objSQuery.Fields.Add(new DBItem("ROD_SEQNBR", objPurseCardCreditReturn.ROD_SEQNBR));
                                            // Convert.ToDecimal turns a null reference into zero,
                                            // so a null result and a zero result both reach the
                                            // fallback below.
                                            decimal attributeOrder = Convert.ToDecimal(objSQuery.ReturnScalar(pTransaction));

                                            //CASO DER PROBLEMA NO PARAMETRO
                                            if (attributeOrder == 0)
                                            {
                                                // A zero attribute is replaced by 2, so the update
                                                // below never writes zero into ATT_ID.
                                                attributeOrder = 2;
                                            }
                                            ///Atualiza a conta do cartão
                                            UpdateCommand objUpdateCommand = new UpdateCommand(DataBaseSchema.CardAccountTable);
                                            // Only card account rows whose ATT_ID is 2 or 3 are
                                            // changed. CAC_KEY1 to CAC_KEY3 take the order's
                                            // ProviderID, TransactionID and SequenceID plus one,
                                            // the same key used for the detail link above.
                                            objUpdateCommand.Condition = " WHERE CAC_KEY1=<<CAC_KEY1 AND CAC_KEY2=<<CAC_KEY2 AND CAC_KEY3=<<CAC_KEY3 AND CAC_KEY4=<<CAC_KEY4 AND ATT_ID IN (2, 3) ";

                                            objUpdateCommand.Conditions.Add("CAC_KEY1", objOrder.ProviderID);
                                            objUpdateCommand.Conditions.Add("CAC_KEY2", objOrder.TransactionID);
                                            objUpdateCommand.Conditions.Add("CAC_KEY3", objOrder.SequenceID + 1);
                                            // CAC_KEY4 is fixed at 1 in this match.
                                            objUpdateCommand.Conditions.Add("CAC_KEY4", 1);

                                            // Those rows take the attribute read from the source
                                            // detail, replacing their 2 or 3.
                                            objUpdateCommand.Fields.Add("ATT_ID", attributeOrder);

                                            objUpdateCommand.Execute(pTransaction);

                                        }
                                    }
                                }
                                ///Inicia um novo pedido
                                objOrder = null;
                                // The new order takes the item's DATE and EXPDATE. Because
                                // creditTransferDate is updated right after, later items with the
                                // same DATE join this order.
                                objOrder = new Order(0, DateTime.Now, item.DATE, item.EXPDATE, "N");
                                sequenceOrder = 1;
                                creditTransferDate = item.DATE;
                            }

                            ///Se transferencia
                            objOrder.ProviderID = 99999;

                            // Only positive values become order items. An item of 1500 adds an
                            // OrderItem carrying 15 (VALUE divided by 100) and 1500; zero and
                            // negative values add nothing here but still write card account rows
                            // below.
                            if (item.VALUE > 0)
                                objOrder.Items.Add(new OrderItem(DestinationCard.RI_ID, item.VALUE / 100, item.VALUE, item.APP_ID_DEST, item.ISS_ID_DEST, DestinationCard.Code, item.RDT_ID));

                            // A credit series entry is written only for a positive VALUE with a
                            // non-zero CRS_ID; because of the && order, ExistsCreditSeries is
                            // queried only when those two checks hold.
                            if (item.CRS_ID != 0 && item.VALUE > 0 && CreditSeries.ExistsCreditSeries(item.CRS_ID, pTransaction))
                            {
                                ///Pesquisa o próximo número do modificador da série e apdate o novo número                                
                                List<DBItem> dbItens = new List<DBItem>();
                                // This filter makes Max.NextValue compute the next number within
                                // this CRS_ID only.
                                dbItens.Add(new DBItem("CRS_ID", item.CRS_ID));

                                // The next CRS_CSAMTRANNBR is computed and then stored back on the
                                // series row, so a later item for the same series in this
                                // transaction gets a higher number.
                                csaAmountTransaction = Max.NextValue("CREDITSERIES", "CRS_CSAMTRANNBR", pTransaction, dbItens);

                                UpdateCommand objUpdateCreditSeries = new UpdateCommand(DataBaseSchema.CreditSeriesTable);
                                objUpdateCreditSeries.Fields.Add("CRS_CSAMTRANNBR", csaAmountTransaction, ItemType.Decimal);
                                objUpdateCreditSeries.Condition = " where crs_id = <<CRS_ID";
                                objUpdateCreditSeries.Conditions.Add("CRS_ID", item.CRS_ID, ItemType.Decimal);
                                objUpdateCreditSeries.Execute(pTransaction);

                                ///Insere a conta pai com as movimentações                                    
                                InsertCommand objICreditSeries = new InsertCommand(DataBaseSchema.CreditSeriesAccountMasterTable);
                                // The master row is keyed by CRS_ID and the new transaction
                                // number, dated now and in status "A".
                                objICreditSeries.Fields.Add("CRS_ID", item.CRS_ID, ItemType.Decimal);
                                objICreditSeries.Fields.Add("CSAM_TRANNBR", csaAmountTransaction, ItemType.Decimal);
                                objICreditSeries.Fields.Add("CSAM_DATE", DateTime.Now, ItemType.Date);
                                objICreditSeries.Fields.Add("CSAM_STATUS", "A", ItemType.String);
                                objICreditSeries.Fields.Add("CSAM_REGDATE", DateTime.Now, ItemType.Date);
                                objICreditSeries.Fields.Add("CSAM_REGUSER", pREGUSER, ItemType.String);
                                objICreditSeries.Execute(pTransaction);
                                ///insere a conta detalhe
                                InsertCommand objICreditSeriesAccountDetail = new InsertCommand(DataBaseSchema.CreditSeriesAccountDetailTable);
                                objICreditSeriesAccountDetail.Fields.Add("CRS_ID", item.CRS_ID, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAM_TRANNBR", csaAmountTransaction, ItemType.Decimal);
                                // The detail row is sequence 1 under that master. It records the
                                // origin application, the full VALUE, and the origin card's
                                // issuer, design and serial as its card keys.
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_SEQNBR", 1, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("SAMTTP_ID", (int)CreditSeriesAccountTransactionType.TransferCard, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_AMOUNT", item.VALUE, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_CARDTYPE", (int)CreditSeriesAccountCardType.Full, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_CARDKEY1", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_CARDKEY2", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_CARDKEY3", OriginCard.CRD_SNR, ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_CRYPT_REC", "000000000000000000000000", ItemType.Decimal);
                                objICreditSeriesAccountDetail.Fields.Add("CSAD_CRYPT_SIGN", "000000000000", ItemType.Decimal);
                                objICreditSeriesAccountDetail.Execute(pTransaction);

                                // Marks that a series transaction exists for this item, so the
                                // origin card account row written in the non-negative branch links
                                // to it.
                                flagDistributionSeries = true;
                            }

                            // A negative VALUE reverses a transfer. The destination card gets a
                            // debit row and the origin card a credit row, each for the absolute
                            // value, and both cards' account counters are advanced.
                            if (item.VALUE < 0)
                            {
                                // The select text uses >> placeholders named like the entries
                                // added to Fields, while the update conditions below use <<
                                // placeholders named like the entries added to Conditions.
                                query = "SELECT " +
                                    "\t\t\t\t\t\t\t\t\t\t    CRDUSRAPP_CACSEQNBR " +
                                    "\t\t\t\t\t\t\t\t\t    FROM " +
                                    "\t\t\t\t\t\t\t\t\t\t    CARDSXUSERSXAPPLICATIONS" +
                                    "\t\t\t\t\t\t\t\t\t    WHERE " +
                                    "\t\t\t\t\t\t\t\t\t\t    USR_ID = >>USR_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CI_ID = >>CI_ID\t\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID = >>APP_ISS_ID\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    APP_ID = >>APP_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = >>CIAPP_SEQNBR\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    ISS_ID = >>ISS_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CD_ID = >>CD_ID\t\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CRD_SNR = >>CRD_SNR";

                                // QUERYCIAPP_SEQNBR returns the CIAPP_SEQNBR for the origin card's
                                // user, image and application. That number is part of the key of
                                // the counter row read next.
                                SelectCommand objNextApp = new SelectCommand(QUERYCIAPP_SEQNBR);
                                objNextApp.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objNextApp.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objNextApp.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                decimal ciapSequence = Convert.ToDecimal(objNextApp.ReturnScalar(pTransaction));
                                // Saved because ciapSequence is reused for the destination card
                                // and has to be restored before the origin credit row is written.
                                decimal ciapSequenceOrig = ciapSequence;

                                SelectCommand objSCard = new SelectCommand(query);
                                objSCard.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objSCard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objSCard.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);

                                object returnCard = objSCard.ReturnScalar(pTransaction);
                                // A missing or NULL counter becomes zero, so the first number
                                // handed out is 1. A stored 7 becomes 8.
                                if ((returnCard == DBNull.Value) || (returnCard == null))
                                    returnCard = 0;


                                decimal cardSequence = Convert.ToDecimal(returnCard);

                                cardSequence += 1;

                                // The origin card's counter is written back here, before any
                                // origin row is inserted in this branch.
                                UpdateCommand objUCard = new UpdateCommand(DataBaseSchema.CardSxUsersXApplicationsTable);
                                objUCard.Fields.Add("CRDUSRAPP_CACSEQNBR", cardSequence, ItemType.Decimal);
                                objUCard.Condition = " WHERE " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    USR_ID = <<USR_ID\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CI_ID = <<CI_ID\t\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID = <<APP_ISS_ID\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    APP_ID = <<APP_ID\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = <<CIAPP_SEQNBR\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    ISS_ID = <<ISS_ID\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CD_ID = <<CD_ID\t\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CRD_SNR = <<CRD_SNR";
                                objUCard.Conditions.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objUCard.Conditions.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objUCard.Conditions.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);

                                objUCard.Execute(pTransaction);

                                ///Inseri o item do cartão
                                /*Account and Statement*/
                                #region Account and Statement

                                SelectCommand objSNextStat = new SelectCommand(QUERYCIAPP_SEQNBR);
                                objSNextStat.Fields.Add("USR_ID", DestinationCard.USR_ID, ItemType.Decimal);
                                objSNextStat.Fields.Add("CI_ID", DestinationCard.Image.CI_ID, ItemType.Decimal);
                                objSNextStat.Fields.Add("APP_ID", item.APP_ID_DEST, ItemType.Decimal);
                                // From here ciapSequence is the destination card's number, looked
                                // up with its own user, image and destination application.
                                ciapSequence = Convert.ToDecimal(objSNextStat.ReturnScalar(pTransaction));

                                query = "SELECT " +
                                    "\t\t\t\t\t\t\t\t    CRDUSRAPP_CACSEQNBR " +
                                    "\t\t\t\t\t\t\t    FROM " +
                                    "\t\t\t\t\t\t\t\t    CARDSXUSERSXAPPLICATIONS" +
                                        "                               WHERE " +
                                    "\t\t\t\t\t\t\t\t    USR_ID = >>USR_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t    CI_ID = >>CI_ID\t\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t    APP_ISS_ID = >>APP_ISS_ID\t\tAND " +
                                    "\t\t\t\t\t\t\t\t    APP_ID = >>APP_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = >>CIAPP_SEQNBR\tAND " +
                                    "\t\t\t\t\t\t\t\t    ISS_ID = >>ISS_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t    CD_ID = >>CD_ID\t\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t    CRD_SNR = >>CRD_SNR";

                                // The same read-and-increment of the counter, now for the
                                // destination card application.
                                objSCard = new SelectCommand(query);
                                objSCard.Fields.Add("USR_ID", DestinationCard.USR_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CI_ID", DestinationCard.Image.CI_ID, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ISS_ID", item.ISS_ID_DEST, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ID", item.APP_ID_DEST, ItemType.Decimal);
                                objSCard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objSCard.Fields.Add("ISS_ID", DestinationCard.Issuer.ISS_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CD_ID", DestinationCard.Design.CD_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CRD_SNR", DestinationCard.CRD_SNR, ItemType.Decimal);

                                returnCard = objSCard.ReturnScalar(pTransaction);
                                if ((returnCard == DBNull.Value) || (returnCard == null))
                                    returnCard = 0;


                                cardSequence = Convert.ToDecimal(returnCard);

                                cardSequence += 1;

                                // The destination row is a "D" entry with ATT_ID
                                // PropertyRechargePurse and status "O".
                                InsertCommand objICard = new InsertCommand(DataBaseSchema.CardAccountTable);
                                objICard.Fields.Add("ISS_ID", DestinationCard.Issuer.ISS_ID, ItemType.Decimal);
                                objICard.Fields.Add("CD_ID", DestinationCard.Design.CD_ID, ItemType.Decimal);
                                objICard.Fields.Add("CRD_SNR", DestinationCard.CRD_SNR, ItemType.Decimal);
                                objICard.Fields.Add("USR_ID", DestinationCard.USR_ID, ItemType.Decimal);
                                objICard.Fields.Add("CI_ID", DestinationCard.Image.CI_ID, ItemType.Decimal);
                                objICard.Fields.Add("APP_ISS_ID", item.ISS_ID_DEST, ItemType.Decimal);
                                objICard.Fields.Add("APP_ID", item.APP_ID_DEST, ItemType.Decimal);
                                objICard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);

                                objICard.Fields.Add("CAC_SEQNBR", cardSequence, ItemType.Decimal);
                                objICard.Fields.Add("ATT_ID", (int)AccountAttribute.PropertyRechargePurse, ItemType.Decimal);
                                objICard.Fields.Add("CAC_TYPE", "D", ItemType.String);
                                // VALUE is negative on this branch, so multiplying by -1 stores a
                                // positive amount: -1500 becomes 1500.
                                objICard.Fields.Add("CAC_TRANVALUE", item.VALUE * -1, ItemType.Decimal);
                                objICard.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
                                objICard.Fields.Add("CAC_STATUS", "O", ItemType.String);
                                objICard.Fields.Add("CAC_PARTFARESEQNBR", 0, ItemType.Decimal);

                                objICard.Execute(pTransaction);


                                // The destination counter is stored with the number just used by
                                // the inserted row, keeping the counter and the row in step.
                                objUCard = new UpdateCommand(DataBaseSchema.CardSxUsersXApplicationsTable);
                                objUCard.Fields.Add("CRDUSRAPP_CACSEQNBR", cardSequence, ItemType.Decimal);
                                objUCard.Condition = " WHERE " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    USR_ID = <<USR_ID\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CI_ID = <<CI_ID\t\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID = <<APP_ISS_ID\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    APP_ID = <<APP_ID\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = <<CIAPP_SEQNBR\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    ISS_ID = <<ISS_ID\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CD_ID = <<CD_ID\t\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CRD_SNR = <<CRD_SNR ";
                                objUCard.Conditions.Add("USR_ID", DestinationCard.USR_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CI_ID", DestinationCard.Image.CI_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ISS_ID", item.ISS_ID_DEST, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ID", item.APP_ID_DEST, ItemType.Decimal);
                                objUCard.Conditions.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objUCard.Conditions.Add("ISS_ID", DestinationCard.Issuer.ISS_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CD_ID", DestinationCard.Design.CD_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CRD_SNR", DestinationCard.CRD_SNR, ItemType.Decimal);

                                objUCard.Execute(pTransaction);

                                // This re-reads the origin card's counter so that the origin
                                // credit row gets the next sequence number after the one written
                                // earlier in this branch, keyed again on the origin's sequence.
                                ciapSequence = ciapSequenceOrig;
                                objSCard = new SelectCommand(query);
                                objSCard.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objSCard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objSCard.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);

                                returnCard = objSCard.ReturnScalar(pTransaction);
                                if ((returnCard == DBNull.Value) || (returnCard == null))
                                    returnCard = 0;


                                cardSequence = Convert.ToDecimal(returnCard);

                                // Worked through: an origin counter of 7 at the start was written
                                // as 8 earlier; re-reading gives 8, so the credit row and the
                                // counter both end at 9.
                                cardSequence += 1;


                                // On the origin side the counter is updated before the insert,
                                // while on the destination side the insert came first. Both end
                                // with the same number in the counter and in the row.
                                objUCard = new UpdateCommand(DataBaseSchema.CardSxUsersXApplicationsTable);
                                objUCard.Fields.Add("CRDUSRAPP_CACSEQNBR", cardSequence, ItemType.Decimal);
                                objUCard.Condition = " WHERE " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    USR_ID = <<USR_ID\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CI_ID = <<CI_ID\t\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID = <<APP_ISS_ID\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    APP_ID = <<APP_ID\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = <<CIAPP_SEQNBR\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    ISS_ID = <<ISS_ID\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CD_ID = <<CD_ID\t\t\t\t\tAND " +
                                                "\t\t\t\t\t\t\t\t\t\t\t    CRD_SNR = <<CRD_SNR ";
                                objUCard.Conditions.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objUCard.Conditions.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objUCard.Conditions.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);

                                objUCard.Execute(pTransaction);


                                // The origin row is a "C" entry with ATT_ID RechargePurse and
                                // status "C", for the same positive amount as the destination
                                // debit.
                                objICard = new InsertCommand(DataBaseSchema.CardAccountTable);
                                objICard.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objICard.Fields.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objICard.Fields.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);
                                objICard.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objICard.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objICard.Fields.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objICard.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objICard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objICard.Fields.Add("CAC_SEQNBR", cardSequence, ItemType.Decimal);
                                objICard.Fields.Add("ATT_ID", (int)AccountAttribute.RechargePurse, ItemType.Decimal);
                                objICard.Fields.Add("CAC_TYPE", "C", ItemType.String);
                                objICard.Fields.Add("CAC_TRANVALUE", item.VALUE * -1, ItemType.Decimal);
                                objICard.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
                                objICard.Fields.Add("CAC_STATUS", "C", ItemType.String);
                                objICard.Fields.Add("CAC_PARTFARESEQNBR", 0, ItemType.Decimal);


                                objICard.Execute(pTransaction);

                                #endregion Account and Statement
                            }
                            else
                            {
                                ///Inseri o item do cartão
                                /*Account and Statement*/
                                #region Account and Statement

                                query = "SELECT " +
                                    "\t\t\t\t\t\t\t\t\t\t    CRDUSRAPP_CACSEQNBR " +
                                    "\t\t\t\t\t\t\t\t\t    FROM " +
                                    "\t\t\t\t\t\t\t\t\t\t    CARDSXUSERSXAPPLICATIONS" +
                                    "\t\t\t\t\t\t\t\t\t    WHERE " +
                                    "\t\t\t\t\t\t\t\t\t\t    USR_ID = >>USR_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CI_ID = >>CI_ID\t\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID = >>APP_ISS_ID\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    APP_ID = >>APP_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = >>CIAPP_SEQNBR\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    ISS_ID = >>ISS_ID\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CD_ID = >>CD_ID\t\t\t\t\tAND " +
                                    "\t\t\t\t\t\t\t\t\t\t    CRD_SNR = >>CRD_SNR";

                                // For zero or positive values only the origin card's account is
                                // written here; the destination side is carried by the order item
                                // added above.
                                SelectCommand objNextApp = new SelectCommand(QUERYCIAPP_SEQNBR);
                                objNextApp.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objNextApp.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objNextApp.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                decimal ciapSequence = Convert.ToDecimal(objNextApp.ReturnScalar(pTransaction));

                                SelectCommand objSCard = new SelectCommand(query);
                                objSCard.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objSCard.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objSCard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objSCard.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objSCard.Fields.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);

                                object returnCard = objSCard.ReturnScalar(pTransaction);
                                if ((returnCard == DBNull.Value) || (returnCard == null))
                                    returnCard = 0;


                                decimal cardSequence = Convert.ToDecimal(returnCard);

                                // The counter is advanced as in the other branch, so a stored 0 or
                                // a missing value yields 1.
                                cardSequence += 1;


                                UpdateCommand objUCard = new UpdateCommand(DataBaseSchema.CardSxUsersXApplicationsTable);
                                objUCard.Fields.Add("CRDUSRAPP_CACSEQNBR", cardSequence, ItemType.Decimal);
                                objUCard.Condition = " WHERE " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    USR_ID = <<USR_ID\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CI_ID = <<CI_ID\t\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID = <<APP_ISS_ID\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    APP_ID = <<APP_ID\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CIAPP_SEQNBR = <<CIAPP_SEQNBR\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    ISS_ID = <<ISS_ID\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CD_ID = <<CD_ID\t\t\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t    CRD_SNR = <<CRD_SNR";
                                objUCard.Conditions.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                objUCard.Conditions.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                objUCard.Conditions.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                objUCard.Conditions.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                objUCard.Conditions.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);

                                // The counter is stored before the VALUE check, so an item of zero
                                // still uses up a number even though no row is inserted.
                                objUCard.Execute(pTransaction);

                                // Zero-value items write no card account row.
                                if (item.VALUE != 0)
                                {
                                    InsertCommand objICard = new InsertCommand(DataBaseSchema.CardAccountTable);
                                    objICard.Fields.Add("ISS_ID", OriginCard.Issuer.ISS_ID, ItemType.Decimal);
                                    objICard.Fields.Add("CD_ID", OriginCard.Design.CD_ID, ItemType.Decimal);
                                    objICard.Fields.Add("CRD_SNR", OriginCard.CRD_SNR, ItemType.Decimal);
                                    objICard.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                                    objICard.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                                    objICard.Fields.Add("APP_ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                                    objICard.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                                    objICard.Fields.Add("CIAPP_SEQNBR", ciapSequence, ItemType.Decimal);
                                    objICard.Fields.Add("CAC_SEQNBR", cardSequence, ItemType.Decimal);
                                    objICard.Fields.Add("ATT_ID", (int)AccountAttribute.RechargePurse, ItemType.Decimal);

                                    // Series columns are added only when this item created a
                                    // series transaction, linking the row to that master and its
                                    // detail sequence 1.
                                    if (flagDistributionSeries)
                                    {
                                        objICard.Fields.Add("CRS_ID", item.CRS_ID, ItemType.Decimal);
                                        objICard.Fields.Add("CSAM_TRANNBR", csaAmountTransaction, ItemType.Decimal);
                                        objICard.Fields.Add("CSAD_SEQNBR", 1, ItemType.Decimal);
                                    }

                                    // A positive VALUE gives a "D" row for VALUE itself; otherwise
                                    // a "C" row is written for the absolute value.
                                    if (item.VALUE > 0)
                                    {
                                        objICard.Fields.Add("CAC_TYPE", "D", ItemType.String);
                                        objICard.Fields.Add("CAC_TRANVALUE", item.VALUE, ItemType.Decimal);
                                    }
                                    else
                                    {
                                        objICard.Fields.Add("CAC_TYPE", "C", ItemType.String);
                                        objICard.Fields.Add("CAC_TRANVALUE", item.VALUE * -1, ItemType.Decimal);
                                    }

                                    objICard.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
                                    objICard.Fields.Add("CAC_STATUS", "C", ItemType.String);
                                    objICard.Fields.Add("CAC_PARTFARESEQNBR", 0, ItemType.Decimal);

                                    // gCT_ID goes into CAC_KEY5 only when it is non-zero;
                                    // otherwise the column is left out of the insert.
                                    if (gCT_ID != 0)
                                        objICard.Fields.Add("CAC_KEY5", gCT_ID, ItemType.Decimal);

                                    objICard.Execute(pTransaction);
                                }

                                sequenceOrder += 1;
                                #endregion Account and Statement
                            }

                            // Remembered after the item's rows are written, so at the next date
                            // change or at the final flush this is the group's last accepted item.
                            objPurseCardCreditReturn = item;
                            SelectCommand objSCardSrc = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                            objSCardSrc.Fields.Add("USR_ID", OriginCard.USR_ID, ItemType.Decimal);
                            objSCardSrc.Fields.Add("CI_ID", OriginCard.Image.CI_ID, ItemType.Decimal);
                            objSCardSrc.Fields.Add("ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                            objSCardSrc.Fields.Add("APP_ID", item.APP_ID_ORIG, ItemType.Decimal);
                            decimal ciapSequenceSrc = Convert.ToDecimal(objSCardSrc.ReturnScalar(pTransaction));

                            //Destino
                            SelectCommand objSCardDst = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                            objSCardDst.Fields.Add("USR_ID", DestinationCard.USR_ID, ItemType.Decimal);
                            objSCardDst.Fields.Add("CI_ID", DestinationCard.Image.CI_ID, ItemType.Decimal);
                            objSCardDst.Fields.Add("ISS_ID", item.ISS_ID_DEST, ItemType.Decimal);
                            objSCardDst.Fields.Add("APP_ID", item.APP_ID_DEST, ItemType.Decimal);
                            decimal ciapSequenceDst = Convert.ToDecimal(objSCardSrc.ReturnScalar(pTransaction));

                            // The credit transfer rows between the two cards are matched on user,
                            // image and application issuer of both sides and set to status "S"
                            // with the current time and user. This runs once per accepted item, so
                            // rows shared by several items are updated more than once.
                            UpdateCommand updCommand = new UpdateCommand(DataBaseSchema.CreditTransferTable);
                            updCommand.Fields.Add(DataBaseSchema.CreditTransferTable.Fields.CTS_Code, "S", ItemType.String);
                            updCommand.Fields.Add(DataBaseSchema.CreditTransferTable.Fields.CT_EffectDate, DateTime.Now, ItemType.Date);                            
                            updCommand.Fields.Add(DataBaseSchema.CreditTransferTable.Fields.CT_RegUser, pREGUSER, ItemType.String);                            
                            updCommand.Condition = "WHERE " +
                                            "\t\t\t\t\t\t\t\t\t\t\t\t\t    USR_ID_ORIG = <<USR_ID\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t\t\t    CI_ID_ORIG = <<CI_ID\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID_ORIG = <<ISS_ID\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t\t\t    USR_ID_DST = <<USR_ID2\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t\t\t    CI_ID_DST = <<CI_ID2\t\t\tAND " +
                                            "\t\t\t\t\t\t\t\t\t\t\t\t\t    APP_ISS_ID_DST = <<ISS_ID2";
                            updCommand.Conditions.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Decimal);
                            updCommand.Conditions.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Decimal);
                            updCommand.Conditions.Add("ISS_ID", item.ISS_ID_ORIG, ItemType.Decimal);
                            updCommand.Conditions.Add("USR_ID2", this.DestinationCard.USR_ID, ItemType.Decimal);
                            updCommand.Conditions.Add("CI_ID2", this.DestinationCard.Image.CI_ID, ItemType.Decimal);
                            updCommand.Conditions.Add("ISS_ID2", item.ISS_ID_DEST, ItemType.Decimal);
                            updCommand.Execute(pTransaction);
                        }
                    }
                    // Final flush for the last date group, using the same steps as the in-loop
                    // flush.
                    if (objOrder != null)
                    {
                        // When objOrder holds items, objPurseCardCreditReturn is not null, because
                        // it is set in the same iteration that creates the order.
                        if (objOrder.Items.Count() != 0)
                        {
                            ///Pega o pedido de carga da PurseCard
                            if (objPurseCardCreditReturn.PRV_ID > 0 && objPurseCardCreditReturn.ROM_TRANID > 0 && objPurseCardCreditReturn.ROM_SEQNBR > 0)
                                objOrderOrigin = new Order(objPurseCardCreditReturn.PRV_ID, objPurseCardCreditReturn.ROM_TRANID, objPurseCardCreditReturn.ROM_SEQNBR);

                            //Projeto Carteiras de Transporte - planilhas de transferencia de cartao
                            if (objOrderOrigin != null && objOrderOrigin.RVG_ID > 0)
                                objOrder.RVG_ID = objOrderOrigin.RVG_ID;

                            // Unlike the in-loop flush, the origin order whose RVG_ID is copied
                            // comes from the last accepted item, not from the item that opens the
                            // next group.
                            Order.Add(objOrder, pREGUSER, pTransaction);

                            objOrder = new Order(objOrder.ROM_RECEIPTNBR, pTransaction);
                            // orderDate is still DateTime.MinValue when no in-loop flush happened,
                            // for example with a single date group; in that case the loaded order
                            // keeps its own date.
                            objOrder.Date = orderDate != DateTime.MinValue ? orderDate : objOrder.Date;
                            RechargeProviderAccountMt objRechargeProviderAccountMt = new RechargeProviderAccountMt(objOrder.ProviderID, pTransaction);
                            // The amount is computed the same way as in the loop and is credited,
                            // then debited; a balance of 8.00 posts 800 both times.
                            objRechargeProviderAccountMt.Credit(pTransaction, objOrder.ReturnBalanceActiveOrders(pTransaction) * 100, "CARD_TRANSFER", 4, 2, "TRANS CREDITO", objOrder.TransactionID);
                            objRechargeProviderAccountMt.Debit(pTransaction, objOrder.ReturnBalanceActiveOrders(pTransaction) * 100, "CARD_TRANSFER", 4, 2, "TRANS CREDITO", objOrder.TransactionID);
                            Order.Update(pTransaction, objOrder, pREGUSER, OrderStatusType.PayRelease, true);
                            // The linking here matches the in-loop flush: the new order's details
                            // get the source link, the source detail is cancelled, and the order's
                            // card account rows take the source attribute.
                            if (objPurseCardCreditReturn.PRV_ID != 0)
                            {
                                
                                ///Atualiza a origem dos creditos
                                UpdateCommand updtSource = new UpdateCommand(DataBaseSchema.RechargeOrderDetailTable);

                                updtSource.Condition = " WHERE PRV_ID=<<PRV_ID_WHERE AND ROM_TRANID=<<ROM_TRANID_WHERE AND ROM_SEQNBR=<<ROM_SEQNBR_WHERE";
                                updtSource.Conditions.Add("PRV_ID_WHERE", objOrder.ProviderID);
                                updtSource.Conditions.Add("ROM_TRANID_WHERE", objOrder.TransactionID);
                                // As in the loop, the rows matched are those with ROM_SEQNBR one
                                // past the reloaded order's SequenceID.
                                updtSource.Conditions.Add("ROM_SEQNBR_WHERE", objOrder.SequenceID + 1);

                                updtSource.Fields.Add("ROD_LNKPRVID", objPurseCardCreditReturn.PRV_ID);
                                updtSource.Fields.Add("ROD_LNKROMTRANID", objPurseCardCreditReturn.ROM_TRANID);
                                updtSource.Fields.Add("ROD_LNKROMSEQNBR", objPurseCardCreditReturn.ROM_SEQNBR);
                                updtSource.Fields.Add("ROD_LNKRODSEQNBR", objPurseCardCreditReturn.ROD_SEQNBR);

                                updtSource.Execute(pTransaction);

                                ///Atualiza o pedido de estorno que consome o credito
                                updtSource = new UpdateCommand(DataBaseSchema.RechargeOrderDetailTable);
                                updtSource.Fields.Add("ROD_STATUS", (int)OrderItemStatusType.Cancel);
                                updtSource.Condition = "WHERE PRV_ID=<<PRV_ID AND ROM_TRANID=<<ROM_TRANID AND ROD_SEQNBR=<<ROD_SEQNBR";

                                updtSource.Conditions.Add("PRV_ID", objPurseCardCreditReturn.PRV_ID);
                                updtSource.Conditions.Add("ROM_TRANID", objPurseCardCreditReturn.ROM_TRANID);
                                updtSource.Conditions.Add("ROD_SEQNBR", objPurseCardCreditReturn.ROD_SEQNBR);

                                updtSource.Execute(pTransaction);

                                ///Pega o estado original do pedido de estorno
                                SelectCommand objSQuery = new SelectCommand(gQUERYGETATT_ID);
                                objSQuery.Fields.Add(new DBItem("PRV_ID", objPurseCardCreditReturn.PRV_ID));
                                objSQuery.Fields.Add(new DBItem("ROM_TRANID", objPurseCardCreditReturn.ROM_TRANID));
                                objSQuery.Fields.Add(new DBItem("ROM_SEQNBR", objPurseCardCreditReturn.ROM_SEQNBR));
                                objSQuery.Fields.Add(new DBItem("ROD_SEQNBR", objPurseCardCreditReturn.ROD_SEQNBR));
                                // Same zero-to-2 fallback as in the loop, for a zero or null
                                // result.
                                decimal attributeOrder = Convert.ToDecimal(objSQuery.ReturnScalar(pTransaction));
                                //CASO DER PROBLEMA NO PARAMETRO
                                if (attributeOrder == 0)
                                {
                                    attributeOrder = 2;
                                }
                                ///Atualiza a conta do cartão
                                UpdateCommand objUpdateCommand = new UpdateCommand(DataBaseSchema.CardAccountTable);
                                // As in the loop, only rows whose ATT_ID is 2 or 3 are rewritten.
                                objUpdateCommand.Condition = " WHERE CAC_KEY1=<<CAC_KEY1 AND CAC_KEY2=<<CAC_KEY2 AND CAC_KEY3=<<CAC_KEY3 AND CAC_KEY4=<<CAC_KEY4 AND ATT_ID IN (2, 3) ";

                                objUpdateCommand.Conditions.Add("CAC_KEY1", objOrder.ProviderID);
                                objUpdateCommand.Conditions.Add("CAC_KEY2", objOrder.TransactionID);
                                objUpdateCommand.Conditions.Add("CAC_KEY3", objOrder.SequenceID + 1);
                                objUpdateCommand.Conditions.Add("CAC_KEY4", 1);

                                objUpdateCommand.Fields.Add("ATT_ID", attributeOrder);

                                objUpdateCommand.Execute(pTransaction);
                            }
                        }
                    }
                    ///Caso especifico de inconsistencia dos pedidos que ficaram sem o caminho de volta para o credito de origem
                    SqlQuery objCallCon = new SqlQuery(pTransaction,
                        "UPDATE " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERDT " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t SET " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    ISS_ID = >>ISS_ID," +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    CD_ID = >>CD_ID, " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    CRD_SNR = >>CRD_SNR  " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t WHERE " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    ISS_ID = >>ISS_ID2\t\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    CD_ID = >>CD_ID2\t\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    CRD_SNR = >>CRD_SNR2\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    (SELECT " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    COUNT(1) " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    FROM " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERMT " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    WHERE " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERMT.PRV_ID = RECHARGEORDERDT.PRV_ID\t\t\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERMT.ROM_SEQNBR = RECHARGEORDERDT.ROM_SEQNBR\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERMT.ROM_STATUS IN ('N','P')\t\t\t\t\tAND " +
                        "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t    RECHARGEORDERMT.ROM_RECSTAT = 'A') > 0 ");
                    // The SET side takes the destination card's issuer, design and serial, and the
                    // WHERE side the origin card's, so matching recharge order details move from
                    // the origin card to the destination card.
                    objCallCon.AddParameter("ISS_ID", this.DestinationCard.Issuer.ISS_ID);
                    objCallCon.AddParameter("CD_ID", this.DestinationCard.Design.CD_ID);
                    objCallCon.AddParameter("CRD_SNR", this.DestinationCard.CRD_SNR);
                    objCallCon.AddParameter("ISS_ID2", this.OriginCard.Issuer.ISS_ID);
                    objCallCon.AddParameter("CD_ID2", this.OriginCard.Design.CD_ID);
                    objCallCon.AddParameter("CRD_SNR2", this.OriginCard.CRD_SNR);
                    // Runs on every in-code call, even when no item was accepted, and touches only
                    // details whose parent order has status N or P and record status A.
                    objCallCon.ExecuteNonQuery();

                    // When both cards are present, the procedure's result replaces the success
                    // flag; otherwise the method returns true.
                    if ((this.OriginCard != null) & (this.DestinationCard != null))
                        isSuccess = CallCardCreditTransferProc(pTransaction);
                }
            }
            catch (Exception ex)
            {
                // Any failure, on either path, is rethrown as a new Exception with the original
                // kept as InnerException, so the cause has to be read from the inner exception.
                throw new Exception("Erro ao efetuar a inserção dos dados de transferencia de um cartão", ex);
            }
            //Retorna a flag de sucesso da operacao            
            return isSuccess;
        }

        #endregion
    }
}
