/*
 * Moves purse credits from an origin card to a destination card inside one database transaction,
 * either by handing the work to a stored-procedure path or by doing the bookkeeping row by row. In
 * the row path, purse entries are sorted by date and filtered by application. Accepted entries
 * that share a date are grouped into one recharge order, which is saved, credited and debited on
 * the provider account, and released each time the date changes and once more after the loop. Each
 * accepted entry also writes card account movements, advances per-application sequence counters
 * and marks the credit transfer as effected. Pending recharge items are then re-pointed to the
 * destination card, and a final procedure decides commit or rollback; any exception rolls back and
 * is rethrown wrapped.
 */
using System;
using System.Data;
using System.Linq;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class CardTransfer
    {
        /// <summary>
        /// Calcula a quantidade dos créditos devidos a clientes devendo transferi-los do cartão origem 
        /// para o cartão destino.
        /// </summary>
        /// <param name="pREGUSER">usuário da operação</param>
        public void ReleaseTransferCredit(string pREGUSER)
        {
            // Every read and write below goes through this one transaction, and nothing is
            // committed until the single decision point at the end. A failure at any step
            // therefore undoes every order, account row, series row and counter update made before
            // it, so new database work added to this method must also use lTranDB to stay inside
            // that guarantee.
            Transaction lTranDB = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Starts true. The procedure path overwrites it with the procedure's IsValid. The
                // row path changes it only through the final CallCardCreditTransferProc call, so
                // that path commits unless that call returns false.
                bool lsuccess = true;
                // The system parameter picks the path: only the exact string "1" selects the
                // procedure path, and any other value, including empty, runs the row-by-row
                // bookkeeping below.
                if (SystemParameters.CREDITTRANSFERBYPROC == "1")
                {
                    // The procedure runs on the same transaction with only the origin card, and
                    // its IsValid result alone decides commit or rollback. None of the row-path
                    // steps below run in this case.
                    DataObjects.OperationResult lresult = this.CallCreditTransferByProc(lTranDB, this.OriginCard);
                    lsuccess = lresult.IsValid;
                }
                else
                {
                    // lOrder is the order being filled for the current date group. lOriginalOrder
                    // is the latest source order built from an entry with a full key, and its
                    // RVG_ID is copied onto the order being saved when positive.
                    Order lOrder = null;
                    Order lOriginalOrder = null;
                    // lLastDate holds the date of the current group. Starting at DateTime.MinValue
                    // makes the first accepted entry open a group, as long as no entry carries
                    // that date.
                    DateTime lLastDate = DateTime.MinValue;
                    // Reset to 1 whenever a new date group opens, and increased by one for each
                    // non-negative entry.
                    decimal lRODSEQNBR = 1;
                    // Holds the last accepted entry. When a group is flushed, its PRV_ID,
                    // ROM_TRANID, ROM_SEQNBR and ROD_SEQNBR identify the source recharge item to
                    // link and mark as transferred.
                    PurseCard lLastPurseOrder = null;
                    // Set only when an order is flushed in the middle of the loop, to the date of
                    // the entry that opened the next group. If it is still MinValue at the end,
                    // the final order keeps the date it was loaded with.
                    DateTime lmaxdate = DateTime.MinValue;

                    // Grouping depends on this sort, because a new order opens only when an
                    // entry's date differs from the previous accepted entry's. Without the sort,
                    // entries with equal dates separated by other dates would be split across
                    // several orders.
                    this.PurseCards.Sort(SortPurseCard.DateCompare);
                    //somente se o parametro do Plug In estiver desativado
                    bool allowAdd;
                    // Read once before the loop. The value "0" turns on a per-entry check that the
                    // destination card holds the entry's target application, and any other value
                    // lets every entry through this first filter.
                    string lallow = Settings.ReturnSPValue("ALLOWTRSFWITHOUTAPP", "VTWEB");
                    foreach (PurseCard lPurseCard in this.PurseCards)
                    {
                        // Reset for each entry so that one entry's rejection does not carry over
                        // to the next.
                        allowAdd = true;
                        if (lallow == "0")
                        {
                            allowAdd = false;
                            // The destination card's applications are fetched again for every
                            // entry. A null table leaves allowAdd false, so the entry is skipped.
                            DataTable ltableApplications = DestinationCard.GetCardApplications(lTranDB);
                            if (ltableApplications != null)
                                foreach (DataRow ldr in ltableApplications.Rows)
                                {
                                    // Example: an entry with APP_ID_DEST 10 passes only if some
                                    // row has APP_ID 10. The break stops at the first match.
                                    if (lPurseCard.APP_ID_DEST == Convert.ToDecimal(ldr["APP_ID"]))
                                    {
                                        allowAdd = true;
                                        break;
                                    }
                                }
                        }

                        if (allowAdd)
                        {
                            // Per-entry state for the credit series block below: the transaction
                            // number drawn there, and a flag that the origin card account insert
                            // reads to attach the series keys.
                            decimal lcsamtrannbr = 0;
                            bool lusecreditseries = false;
                            string lcsamquery = string.Empty;

                            // Lists the applications linked to the origin card's issuer, design
                            // and serial with status H or I. If the entry's destination
                            // application is among them, the entry is not processed.
                            SelectCommand ldata = new SelectCommand(
                                @"SELECT APP_ID
                                                         FROM CARDSXUSERSXAPPLICATIONS
                                                        WHERE ISS_ID  = >>ISS_ID
                                                          AND  CD_ID  = >>CD_ID
                                                          AND CRD_SNR = >>CRD_SNR
                                                          AND CRDUSRAPP_STATUS IN ('H','I') ");
                            ldata.Fields.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID);
                            ldata.Fields.Add("CD_ID", this.OriginCard.Design.CD_ID);
                            ldata.Fields.Add("CRD_SNR", this.OriginCard.CRD_SNR);
                            DataTable ldt = ldata.ReturnData(lTranDB);
                            // An entry goes ahead only when its destination application is absent
                            // from that query result and present in the destination card's loaded
                            // CardApplications list.
                            bool existsInDTACCESS = false, existsInCLASS = false;
                            // An empty result leaves existsInDTACCESS false, and the in-memory
                            // check then decides alone.
                            if (ldt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in ldt.Rows)
                                {
                                    if (Convert.ToDecimal(dr["APP_ID"]) == lPurseCard.APP_ID_DEST)
                                    {
                                        existsInDTACCESS = true;
                                        break;
                                    }
                                }
                            }

                            // The in-memory list is searched only when the database check found
                            // nothing, because a database match already excludes the entry.
                            if (!existsInDTACCESS)
                            {
                                foreach (CYREVIA.Mercury.Library.Interface.IObject lobj in this.DestinationCard.CardApplications)
                                {
                                    // The cast expects every element of CardApplications to be a
                                    // CardApplication. Any other type throws InvalidCastException,
                                    // which the catch below turns into a full rollback.
                                    CardApplication lapp = (CardApplication)lobj;
                                    if (lapp.APP_ID == lPurseCard.APP_ID_DEST)
                                    {
                                        existsInCLASS = true;
                                        break;
                                    }
                                }
                            }
                            if (!existsInDTACCESS && existsInCLASS)
                            {

                                 
                                // A date change closes the current group. The pending order is
                                // saved and released first, and then a new empty order is opened
                                // for this entry's date.
                                if (lLastDate != lPurseCard.DATE)
                                {
                                    // lOrder is null only before the first group. An order with no
                                    // items is dropped without being saved; this happens when
                                    // every entry in its group was zero or negative.
                                    if (lOrder != null)
                                    {
                                        if (lOrder.Items.Count() > 0)
                                        {
                                            // Copies the RVG_ID of the most recent source order
                                            // found, and only when it is positive.
                                            if (lOriginalOrder != null && lOriginalOrder.RVG_ID > 0)
                                                lOrder.RVG_ID = lOriginalOrder.RVG_ID;

                                            // Order.Add persists the order inside the transaction.
                                            // The instance is then reloaded by ROM_RECEIPTNBR, so
                                            // TransactionID, SequenceID and the balance below come
                                            // from the stored row and not from the in-memory
                                            // object.
                                            Order.Add(lOrder,
                                                        pREGUSER,
                                                        lTranDB);

                                            lOrder = new Order(lOrder.ROM_RECEIPTNBR, lTranDB);
                                            // The reloaded order takes the date of the entry that
                                            // triggered the flush, which is the first entry of the
                                            // next group.
                                            lOrder.Date = lPurseCard.DATE;
                                            lmaxdate = lPurseCard.DATE;

                                            // The order's provider account, which is provider
                                            // 99999 as set below, gets a credit and then a debit,
                                            // each for the active-order balance times 100 and each
                                            // tagged with the order's TransactionID. Example: a
                                            // balance of 12.50 sends 1250 in each call.
                                            RechargeProviderAccountMt lRechargeProviderAccount = new RechargeProviderAccountMt(lOrder.ProviderID, lTranDB);
                                            lRechargeProviderAccount.Credit(lTranDB, lOrder.ReturnBalanceActiveOrders(lTranDB) * 100,
                                                                            "CARD_TRANSFER", 4, 2, "TRANS CREDITO", lOrder.TransactionID);

                                            // The balance is queried again here rather than reused
                                            // from the credit call. The trailing false is passed
                                            // only to the debit.
                                            lRechargeProviderAccount.Debit(lTranDB,
                                                                            lOrder.ReturnBalanceActiveOrders(lTranDB) * 100,
                                                                            "CARD_TRANSFER",
                                                                            4,
                                                                            2,
                                                                            "TRANS CREDITO",
                                                                            lOrder.TransactionID, false);

                                            // Sets the order to PayRelease status. The same status
                                            // and true flag are used in the flush after the loop.
                                            Order.Update(lTranDB,
                                                        lOrder,
                                                        pREGUSER,
                                                        OrderStatusType.PayRelease,
                                                        true);

                                            // Only entries that came from an existing recharge
                                            // item, meaning a non-zero PRV_ID, are linked back.
                                            // lLastPurseOrder is still the last entry of the group
                                            // being closed, because it is updated only after this
                                            // block.
                                            if (lLastPurseOrder.PRV_ID != 0)
                                            {
                                                // Links the detail rows of the new order to the
                                                // source item's keys. The rows are selected by the
                                                // order's provider and transaction with ROM_SEQNBR
                                                // equal to SequenceID + 1, so a SequenceID of 3
                                                // updates rows with ROM_SEQNBR 4.
                                                UpdateCommand lUpdateRechargeOrderDT = new UpdateCommand("RECHARGEORDERDT");
                                                lUpdateRechargeOrderDT.Condition = " WHERE PRV_ID=<<PRV_ID_WHERE AND ROM_TRANID=<<ROM_TRANID_WHERE AND ROM_SEQNBR=<<ROM_SEQNBR_WHERE";
                                                lUpdateRechargeOrderDT.Conditions.Add("PRV_ID_WHERE", lOrder.ProviderID);
                                                lUpdateRechargeOrderDT.Conditions.Add("ROM_TRANID_WHERE", lOrder.TransactionID);
                                                lUpdateRechargeOrderDT.Conditions.Add("ROM_SEQNBR_WHERE", lOrder.SequenceID + 1);

                                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKPRVID", lLastPurseOrder.PRV_ID);
                                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKROMTRANID", lLastPurseOrder.ROM_TRANID);
                                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKROMSEQNBR", lLastPurseOrder.ROM_SEQNBR);
                                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKRODSEQNBR", lLastPurseOrder.ROD_SEQNBR);
                                                lUpdateRechargeOrderDT.Execute(lTranDB);

                                                // Marks the source detail row as Transferred. Its
                                                // key here is PRV_ID, ROM_TRANID and ROD_SEQNBR,
                                                // with no ROM_SEQNBR.
                                                UpdateCommand luc = new UpdateCommand("RECHARGEORDERDT");
                                                luc.Fields.Add("ROD_STATUS", (int)OrderItemStatusType.Transferred);
                                                luc.Condition = "WHERE PRV_ID=<<PRV_ID AND ROM_TRANID=<<ROM_TRANID AND ROD_SEQNBR=<<ROD_SEQNBR";
                                                luc.Conditions.Add("PRV_ID", lLastPurseOrder.PRV_ID);
                                                luc.Conditions.Add("ROM_TRANID", lLastPurseOrder.ROM_TRANID);
                                                luc.Conditions.Add("ROD_SEQNBR", lLastPurseOrder.ROD_SEQNBR);
                                                luc.Execute(lTranDB);
                                            }

                                        }
                                    }
                                    lOrder = null;
                                    // The new order for this date is built from the entry's DATE
                                    // and EXPDATE, the current time, a leading 0 and the flag "N".
                                    // Its items are added below as entries of the same date
                                    // arrive.
                                    lOrder = new Order(0,
                                        DateTime.Now,
                                        lPurseCard.DATE,
                                        lPurseCard.EXPDATE,
                                        "N");
                                    // The counter restarts for the new group, and lLastDate moves
                                    // to this date so that following entries with the same date
                                    // join this order.
                                    lRODSEQNBR = 1;
                                    lLastDate = lPurseCard.DATE;
                                }

                                // A source order is loaded only when the entry carries a full
                                // positive key. Otherwise the previous lOriginalOrder stays, so a
                                // later group can inherit an earlier entry's RVG_ID.
                                if (lPurseCard.PRV_ID > 0
                                    && lPurseCard.ROM_TRANID > 0
                                    && lPurseCard.ROM_SEQNBR > 0)
                                    lOriginalOrder = new Order(lPurseCard.PRV_ID, lPurseCard.ROM_TRANID, lPurseCard.ROM_SEQNBR);

                                // Set for every accepted entry, so every saved order has provider
                                // 99999. The provider account credited and debited on release is
                                // therefore that provider's account.
                                lOrder.ProviderID = 99999;


                                // Only positive values become order items; zero and negative
                                // entries appear only as card account rows below. The item gets
                                // VALUE / 100 and VALUE, so 1500 gives 15 and 1500.
                                if (lPurseCard.VALUE > 0)
                                    lOrder.Items.Add(new OrderItem(this.DestinationCard.RI_ID,
                                        lPurseCard.VALUE / 100,//gambi carga do cartao destino
                                        lPurseCard.VALUE,
                                        lPurseCard.APP_ID_DEST,
                                        lPurseCard.ISS_ID_DEST,
                                        this.DestinationCard.Code,
                                        lPurseCard.RDT_ID));

                                // Credit series bookkeeping runs only for positive entries whose
                                // CRS_ID is non-zero and found by ExistsCreditSeries.
                                if (lPurseCard.CRS_ID != 0 && lPurseCard.VALUE > 0 && CreditSeries.ExistsCreditSeries(lPurseCard.CRS_ID, lTranDB))
                                {
                                    List<DBItem> lCreditPartnerParameters = new List<DBItem>();
                                    lCreditPartnerParameters.Add(new DBItem("CRS_ID", lPurseCard.CRS_ID));
                                    // Draws the next CRS_CSAMTRANNBR for this CRS_ID. That number
                                    // is written back to the series row and used as the key of the
                                    // master and detail rows below.
                                    lcsamtrannbr = Mercury.Library.DataBase.Max.NextValue("creditseries", "CRS_CSAMTRANNBR", lTranDB, lCreditPartnerParameters);

                                    UpdateCommand lupdatecreditseries = new UpdateCommand("creditseries");
                                    lupdatecreditseries.Fields.Add("CRS_CSAMTRANNBR", lcsamtrannbr, ItemType.Number);
                                    lupdatecreditseries.Condition = " where crs_id = <<CRS_ID";
                                    lupdatecreditseries.Conditions.Add("CRS_ID", lPurseCard.CRS_ID, ItemType.Number);
                                    lupdatecreditseries.Execute(lTranDB);

                                    // Master row of the series movement, with status "A" and the
                                    // current time as both date and registration date.
                                    InsertCommand linsertcsam = new InsertCommand("creditSeriesAccountMT");
                                    linsertcsam.Fields.Add("CRS_ID", lPurseCard.CRS_ID, ItemType.Number);
                                    linsertcsam.Fields.Add("CSAM_TRANNBR", lcsamtrannbr, ItemType.Number);
                                    linsertcsam.Fields.Add("CSAM_DATE", DateTime.Now, ItemType.Date);
                                    linsertcsam.Fields.Add("CSAM_STATUS", "A", ItemType.String);
                                    linsertcsam.Fields.Add("CSAM_REGDATE", DateTime.Now, ItemType.Date);
                                    linsertcsam.Fields.Add("CSAM_REGUSER", pREGUSER, ItemType.String);
                                    linsertcsam.Execute(lTranDB);

                                    // A single detail row with sequence 1 records the transfer
                                    // type, the origin application and issuer, the full amount and
                                    // the origin card's issuer, design and serial. The origin card
                                    // account insert later repeats CRS_ID, CSAM_TRANNBR and
                                    // sequence 1 to point at it.
                                    InsertCommand linsertcsad = new InsertCommand("creditseriesaccountdt");
                                    linsertcsad.Fields.Add("CRS_ID", lPurseCard.CRS_ID, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAM_TRANNBR", lcsamtrannbr, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_SEQNBR", 1, ItemType.Number);
                                    linsertcsad.Fields.Add("SAMTTP_ID", (int)CreditSeriesAccountTransactionType.TransferCard, ItemType.Number);
                                    linsertcsad.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    linsertcsad.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_AMOUNT", lPurseCard.VALUE, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_CARDTYPE", (int)CreditSeriesAccountCardType.Full, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_CARDKEY1", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_CARDKEY2", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_CARDKEY3", this.OriginCard.CRD_SNR, ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_CRYPT_REC", "000000000000000000000000", ItemType.Number);
                                    linsertcsad.Fields.Add("CSAD_CRYPT_SIGN", "000000000000", ItemType.Number);
                                    linsertcsad.Execute(lTranDB);

                                    // Read only in the non-negative branch below, where it adds
                                    // the series keys to the origin card account row.
                                    lusecreditseries = true;
                                }

                                // Negative entries take a two-sided path: a "D" row on the
                                // destination card and a "C" row on the origin card, both for the
                                // positive amount. Example: VALUE -300 writes 300 on each card.
                                if (lPurseCard.VALUE < 0)
                                {
                                    #region DEBITO - CRÉDITO
                                    // Reads the CRDUSRAPP_CACSEQNBR counter of one card
                                    // application row, keyed by user, image, application issuer
                                    // and ID, CIAPP_SEQNBR and the card's three keys.
                                    lcsamquery = @"SELECT 
											        CRDUSRAPP_CACSEQNBR 
									        FROM 
											        CARDSXUSERSXAPPLICATIONS
                                                  WHERE 
											        USR_ID = >>USR_ID				AND 
											        CI_ID = >>CI_ID					AND 
											        APP_ISS_ID = >>APP_ISS_ID		AND 
											        APP_ID = >>APP_ID				AND 
											        CIAPP_SEQNBR = >>CIAPP_SEQNBR	AND 
											        ISS_ID = >>ISS_ID				AND 
											        CD_ID = >>CD_ID					AND 
											        CRD_SNR = >>CRD_SNR";

                                    // Finds the origin card image's CIAPP_SEQNBR for the origin
                                    // application, which becomes part of the key in the counter
                                    // read and update.
                                    SelectCommand lSelectCIAPPSEQNBR = new SelectCommand(QUERYCIAPP_SEQNBR);
                                    lSelectCIAPPSEQNBR.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lSelectCIAPPSEQNBR.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lSelectCIAPPSEQNBR.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);

                                    // Convert.ToDecimal turns a null result into 0 but throws on
                                    // DBNull, and a throw rolls everything back.
                                    decimal lciapp_seqnbr = Convert.ToDecimal(lSelectCIAPPSEQNBR.ReturnScalar(lTranDB));
                                    // Saved so the origin key can be restored after the
                                    // destination lookups overwrite lciapp_seqnbr.
                                    decimal lciapp_seqnbr_orig = lciapp_seqnbr;

                                    SelectCommand lScCode = new SelectCommand(lcsamquery);
                                    lScCode.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lScCode.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lScCode.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lScCode.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lScCode.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lScCode.Fields.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lScCode.Fields.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lScCode.Fields.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);

                                    object returnCommand = lScCode.ReturnScalar(lTranDB);
                                    // No row or a NULL counter counts as 0, so the first movement
                                    // for an application gets sequence 1.
                                    if (returnCommand == System.DBNull.Value || returnCommand == null)
                                        returnCommand = 0;

                                    decimal lcac_seqnbr = Convert.ToDecimal(returnCommand);
                                    // Example: a stored counter of 7 becomes 8 here.
                                    lcac_seqnbr++;

                                    // Writes the advanced origin counter back. Later in this
                                    // branch the origin counter is read again and advanced once
                                    // more before the origin row is inserted, so a stored 7 ends
                                    // at 9.
                                    UpdateCommand lUpdateCard = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                                    lUpdateCard.Fields.Add("CRDUSRAPP_CACSEQNBR", lcac_seqnbr, ItemType.Number);
                                    lUpdateCard.Condition = @" WHERE 
							        USR_ID = <<USR_ID				AND 
							        CI_ID = <<CI_ID					AND 
							        APP_ISS_ID = <<APP_ISS_ID		AND 
							        APP_ID = <<APP_ID				AND 
							        CIAPP_SEQNBR = <<CIAPP_SEQNBR	AND 
							        ISS_ID = <<ISS_ID				AND 
							        CD_ID = <<CD_ID					AND 
							        CRD_SNR = <<CRD_SNR";
                                    lUpdateCard.Conditions.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lUpdateCard.Conditions.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);
                                    lUpdateCard.Execute(lTranDB);

                                    // The same CIAPP_SEQNBR lookup is repeated for the destination
                                    // card and the destination application, reusing the variables.
                                    lSelectCIAPPSEQNBR = new SelectCommand(QUERYCIAPP_SEQNBR);
                                    lSelectCIAPPSEQNBR.Fields.Add("USR_ID", this.DestinationCard.USR_ID, ItemType.Number);
                                    lSelectCIAPPSEQNBR.Fields.Add("CI_ID", this.DestinationCard.Image.CI_ID, ItemType.Number);
                                    lSelectCIAPPSEQNBR.Fields.Add("APP_ID", lPurseCard.APP_ID_DEST, ItemType.Number);
                                    lciapp_seqnbr = Convert.ToDecimal(lSelectCIAPPSEQNBR.ReturnScalar(lTranDB));


                                    lcsamquery = @"SELECT 
										        CRDUSRAPP_CACSEQNBR 
								        FROM 
										        CARDSXUSERSXAPPLICATIONS
                                           WHERE 
										        USR_ID = >>USR_ID				AND 
										        CI_ID = >>CI_ID					AND 
										        APP_ISS_ID = >>APP_ISS_ID		AND 
										        APP_ID = >>APP_ID				AND 
										        CIAPP_SEQNBR = >>CIAPP_SEQNBR	AND 
										        ISS_ID = >>ISS_ID				AND 
										        CD_ID = >>CD_ID					AND 
										        CRD_SNR = >>CRD_SNR";

                                    // Reads the destination application's counter, with no row or
                                    // NULL again treated as 0.
                                    lScCode = new SelectCommand(lcsamquery);
                                    lScCode.Fields.Add("USR_ID", this.DestinationCard.USR_ID, ItemType.Number);
                                    lScCode.Fields.Add("CI_ID", this.DestinationCard.Image.CI_ID, ItemType.Number);
                                    lScCode.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_DEST, ItemType.Number);
                                    lScCode.Fields.Add("APP_ID", lPurseCard.APP_ID_DEST, ItemType.Number);
                                    lScCode.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lScCode.Fields.Add("ISS_ID", this.DestinationCard.Issuer.ISS_ID, ItemType.Number);
                                    lScCode.Fields.Add("CD_ID", this.DestinationCard.Design.CD_ID, ItemType.Number);
                                    lScCode.Fields.Add("CRD_SNR", this.DestinationCard.CRD_SNR, ItemType.Number);

                                    returnCommand = lScCode.ReturnScalar(lTranDB);
                                    if (returnCommand == System.DBNull.Value || returnCommand == null)
                                        returnCommand = 0;

                                    lcac_seqnbr = Convert.ToDecimal(returnCommand);

                                    lcac_seqnbr++;
                                    // Destination row: type "D", status "O", attribute
                                    // PropertyRechargePurse, the negated VALUE as a positive
                                    // amount, and the counter just advanced as CAC_SEQNBR.
                                    InsertCommand lInsertCard = new InsertCommand("CARDACCOUNT");
                                    lInsertCard.Fields.Add("ISS_ID", this.DestinationCard.Issuer.ISS_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("CD_ID", this.DestinationCard.Design.CD_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("CRD_SNR", this.DestinationCard.CRD_SNR, ItemType.Number);
                                    lInsertCard.Fields.Add("USR_ID", this.DestinationCard.USR_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("CI_ID", this.DestinationCard.Image.CI_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_DEST, ItemType.Number);
                                    lInsertCard.Fields.Add("APP_ID", lPurseCard.APP_ID_DEST, ItemType.Number);
                                    lInsertCard.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lInsertCard.Fields.Add("CAC_SEQNBR", lcac_seqnbr, ItemType.Number);
                                    lInsertCard.Fields.Add("ATT_ID", (int)AccountAttribute.PropertyRechargePurse, ItemType.Number);
                                    lInsertCard.Fields.Add("CAC_TYPE", "D", ItemType.String);
                                    lInsertCard.Fields.Add("CAC_TRANVALUE", (lPurseCard.VALUE * -1), ItemType.Number);
                                    lInsertCard.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
                                    lInsertCard.Fields.Add("CAC_STATUS", "O", ItemType.String);
                                    lInsertCard.Fields.Add("CAC_PARTFARESEQNBR", 0, ItemType.Number);


                                    lInsertCard.Execute(lTranDB);

                                    // Stores the sequence just used, so the next movement on the
                                    // destination application continues from it.
                                    lUpdateCard = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                                    lUpdateCard.Fields.Add("CRDUSRAPP_CACSEQNBR", lcac_seqnbr, ItemType.Number);
                                    lUpdateCard.Condition = @" WHERE 
										        USR_ID = <<USR_ID				AND 
										        CI_ID = <<CI_ID					AND 
										        APP_ISS_ID = <<APP_ISS_ID		AND 
										        APP_ID = <<APP_ID				AND 
										        CIAPP_SEQNBR = <<CIAPP_SEQNBR	AND 
										        ISS_ID = <<ISS_ID				AND 
										        CD_ID = <<CD_ID					AND 
										        CRD_SNR = <<CRD_SNR ";
                                    lUpdateCard.Conditions.Add("USR_ID", this.DestinationCard.USR_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CI_ID", this.DestinationCard.Image.CI_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ISS_ID", lPurseCard.ISS_ID_DEST, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ID", lPurseCard.APP_ID_DEST, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lUpdateCard.Conditions.Add("ISS_ID", this.DestinationCard.Issuer.ISS_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CD_ID", this.DestinationCard.Design.CD_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CRD_SNR", this.DestinationCard.CRD_SNR, ItemType.Number);
                                    lUpdateCard.Execute(lTranDB);

                                    // Restores the origin CIAPP_SEQNBR saved before the
                                    // destination lookups, so the following read and update
                                    // address the origin row again.
                                    lciapp_seqnbr = lciapp_seqnbr_orig;
                                    lScCode = new SelectCommand(lcsamquery);
                                    lScCode.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lScCode.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lScCode.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lScCode.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lScCode.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lScCode.Fields.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lScCode.Fields.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lScCode.Fields.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);

                                    // Reads the origin counter written earlier in this branch, for
                                    // example 8, which is then advanced to 9 for the origin row.
                                    returnCommand = lScCode.ReturnScalar(lTranDB);
                                    if (returnCommand == System.DBNull.Value || returnCommand == null)
                                        returnCommand = 0;

                                    lcac_seqnbr = Convert.ToDecimal(returnCommand);

                                    lcac_seqnbr++;

                                    // Stores the new origin sequence before the row that uses it
                                    // is inserted.
                                    lUpdateCard = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                                    lUpdateCard.Fields.Add("CRDUSRAPP_CACSEQNBR", lcac_seqnbr, ItemType.Number);
                                    lUpdateCard.Condition = @" WHERE 
										        USR_ID = <<USR_ID				AND 
										        CI_ID = <<CI_ID					AND 
										        APP_ISS_ID = <<APP_ISS_ID		AND 
										        APP_ID = <<APP_ID				AND 
										        CIAPP_SEQNBR = <<CIAPP_SEQNBR	AND 
										        ISS_ID = <<ISS_ID				AND 
										        CD_ID = <<CD_ID					AND 
										        CRD_SNR = <<CRD_SNR ";
                                    lUpdateCard.Conditions.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lUpdateCard.Conditions.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);
                                    lUpdateCard.Execute(lTranDB);

                                    // Origin row: type "C", status "C", attribute RechargePurse,
                                    // the same positive amount as the destination row, and the
                                    // origin counter as CAC_SEQNBR.
                                    lInsertCard = new InsertCommand("CARDACCOUNT");
                                    lInsertCard.Fields.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);
                                    lInsertCard.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lInsertCard.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lInsertCard.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lInsertCard.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lInsertCard.Fields.Add("CAC_SEQNBR", lcac_seqnbr, ItemType.Number);
                                    lInsertCard.Fields.Add("ATT_ID", (int)AccountAttribute.RechargePurse, ItemType.Number);
                                    lInsertCard.Fields.Add("CAC_TYPE", "C", ItemType.String);
                                    lInsertCard.Fields.Add("CAC_TRANVALUE", (lPurseCard.VALUE * -1), ItemType.Number);
                                    lInsertCard.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
                                    lInsertCard.Fields.Add("CAC_STATUS", "C", ItemType.String);
                                    lInsertCard.Fields.Add("CAC_PARTFARESEQNBR", 0, ItemType.Number);
                                    lInsertCard.Execute(lTranDB);
                                    #endregion
                                }
                                else
                                {
                                    #region CRÉDITO - DÉBITO
                                    // Zero and positive entries write only to the origin card, and
                                    // its counter is advanced once.
                                    lcsamquery = @"SELECT 
											        CRDUSRAPP_CACSEQNBR 
									        FROM 
											        CARDSXUSERSXAPPLICATIONS
                                                  WHERE 
											        USR_ID = >>USR_ID				AND 
											        CI_ID = >>CI_ID					AND 
											        APP_ISS_ID = >>APP_ISS_ID		AND 
											        APP_ID = >>APP_ID				AND 
											        CIAPP_SEQNBR = >>CIAPP_SEQNBR	AND 
											        ISS_ID = >>ISS_ID				AND 
											        CD_ID = >>CD_ID					AND 
											        CRD_SNR = >>CRD_SNR";

                                    // Same origin CIAPP_SEQNBR lookup as in the negative branch. A
                                    // null result becomes 0, and DBNull throws.
                                    SelectCommand lSelectCIAPPSEQNBR = new SelectCommand(QUERYCIAPP_SEQNBR);
                                    lSelectCIAPPSEQNBR.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lSelectCIAPPSEQNBR.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lSelectCIAPPSEQNBR.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);

                                    decimal lciapp_seqnbr = Convert.ToDecimal(lSelectCIAPPSEQNBR.ReturnScalar(lTranDB));

                                    SelectCommand lScCode = new SelectCommand(lcsamquery);
                                    lScCode.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lScCode.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lScCode.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lScCode.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lScCode.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lScCode.Fields.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lScCode.Fields.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lScCode.Fields.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);

                                    object returnCommand = lScCode.ReturnScalar(lTranDB);
                                    if (returnCommand == System.DBNull.Value || returnCommand == null)
                                        returnCommand = 0;

                                    decimal lcac_seqnbr = Convert.ToDecimal(returnCommand);
                                    // Example: a stored 7 becomes 8, which is written back and
                                    // used as CAC_SEQNBR for the origin row.
                                    lcac_seqnbr++;

                                    // The counter is stored even when VALUE is 0 and no row is
                                    // inserted below, so zero entries still use up a sequence
                                    // number.
                                    UpdateCommand lUpdateCard = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                                    lUpdateCard.Fields.Add("CRDUSRAPP_CACSEQNBR", lcac_seqnbr, ItemType.Number);
                                    lUpdateCard.Condition = @" WHERE 
							        USR_ID = <<USR_ID				AND 
							        CI_ID = <<CI_ID					AND 
							        APP_ISS_ID = <<APP_ISS_ID		AND 
							        APP_ID = <<APP_ID				AND 
							        CIAPP_SEQNBR = <<CIAPP_SEQNBR	AND 
							        ISS_ID = <<ISS_ID				AND 
							        CD_ID = <<CD_ID					AND 
							        CRD_SNR = <<CRD_SNR";
                                    lUpdateCard.Conditions.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                    lUpdateCard.Conditions.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                    lUpdateCard.Conditions.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                    lUpdateCard.Conditions.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);
                                    lUpdateCard.Execute(lTranDB);

                                    // Zero entries insert no account row.
                                    if (lPurseCard.VALUE != 0)
                                    {
                                        InsertCommand lInsertCard = new InsertCommand("CARDACCOUNT");
                                        lInsertCard.Fields.Add("ISS_ID", this.OriginCard.Issuer.ISS_ID, ItemType.Number);
                                        lInsertCard.Fields.Add("CD_ID", this.OriginCard.Design.CD_ID, ItemType.Number);
                                        lInsertCard.Fields.Add("CRD_SNR", this.OriginCard.CRD_SNR, ItemType.Number);
                                        lInsertCard.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                        lInsertCard.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                        lInsertCard.Fields.Add("APP_ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                        lInsertCard.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                        lInsertCard.Fields.Add("CIAPP_SEQNBR", lciapp_seqnbr, ItemType.Number);
                                        lInsertCard.Fields.Add("CAC_SEQNBR", lcac_seqnbr, ItemType.Number);
                                        lInsertCard.Fields.Add("ATT_ID", (int)AccountAttribute.RechargePurse, ItemType.Number);
                                        // Links the row to the credit series movement created
                                        // above for this same entry, using sequence 1 of its
                                        // detail.
                                        if (lusecreditseries)
                                        {
                                            lInsertCard.Fields.Add("CRS_ID", lPurseCard.CRS_ID, ItemType.Number);
                                            lInsertCard.Fields.Add("CSAM_TRANNBR", lcsamtrannbr, ItemType.Number);
                                            lInsertCard.Fields.Add("CSAD_SEQNBR", 1, ItemType.Number);
                                        }

                                        // A positive value is written as type "D" with the amount
                                        // unchanged, so 1500 stays 1500.
                                        if (lPurseCard.VALUE > 0)
                                        {
                                            lInsertCard.Fields.Add("CAC_TYPE", "D", ItemType.String);
                                            lInsertCard.Fields.Add("CAC_TRANVALUE", lPurseCard.VALUE, ItemType.Number);
                                        }
                                        else
                                        {
                                            lInsertCard.Fields.Add("CAC_TYPE", "C", ItemType.String);
                                            lInsertCard.Fields.Add("CAC_TRANVALUE", (lPurseCard.VALUE * -1), ItemType.Number);
                                        }

                                        lInsertCard.Fields.Add("CAC_TRANDATE", DateTime.Now, ItemType.Date);
                                        lInsertCard.Fields.Add("CAC_STATUS", "C", ItemType.String);
                                        lInsertCard.Fields.Add("CAC_PARTFARESEQNBR", 0, ItemType.Number);

                                        // gCT_ID is stored in CAC_KEY5 only when it is non-zero.
                                        if (this.gCT_ID != 0)
                                            lInsertCard.Fields.Add("CAC_KEY5", this.gCT_ID, ItemType.Number);

                                        lInsertCard.Execute(lTranDB);
                                    }

                                    lRODSEQNBR++;

                                    #endregion
                                }

                                // Remembered for the next flush, which links and marks the source
                                // item of the last entry before a date change or the end of the
                                // loop.
                                lLastPurseOrder = lPurseCard;

                                SelectCommand ls = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                                ls.Fields.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                ls.Fields.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                ls.Fields.Add("ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                ls.Fields.Add("APP_ID", lPurseCard.APP_ID_ORIG, ItemType.Number);
                                decimal ciapp_seqnbr_orig = Convert.ToDecimal(ls.ReturnScalar(lTranDB));

                                string query = string.Format("select ciapp_seqnbr from cardimagesxapplications where usr_id = {0} and ci_id ={1} and iss_id = {2} and app_id = {3}", this.DestinationCard.USR_ID, this.DestinationCard.Image.CI_ID, lPurseCard.ISS_ID_ORIG, lPurseCard.APP_ID_ORIG);
                                SelectCommand lsDest = new SelectCommand(QUERY_ORIGINALCIAPSEQNBR);
                                lsDest.Fields.Add("USR_ID", this.DestinationCard.USR_ID, ItemType.Number);
                                lsDest.Fields.Add("CI_ID", this.DestinationCard.Image.CI_ID, ItemType.Number);
                                lsDest.Fields.Add("ISS_ID", lPurseCard.ISS_ID_DEST, ItemType.Number);
                                lsDest.Fields.Add("APP_ID", lPurseCard.APP_ID_DEST, ItemType.Number);
                                decimal ciapp_seqnbr_dest = Convert.ToDecimal(ls.ReturnScalar(lTranDB));

                                //Atualiza o carregamento as COBRA JÁ FEITO O CARREGAMENTO
                                UpdateCommand lUpdCreditTransfer = new UpdateCommand("CREDITTRANSFER");
                                // Marks matching CREDITTRANSFER rows with code "S", the current
                                // time and the operator. The match uses user, image and
                                // application issuer on both sides, with no application ID. It
                                // runs once per accepted entry, so later entries stamp the same
                                // rows again.
                                lUpdCreditTransfer.Fields.Add("CTS_CODE", "S", ItemType.String);
                                lUpdCreditTransfer.Fields.Add("CT_EFFECTDATE", DateTime.Now, ItemType.Date);
                                lUpdCreditTransfer.Fields.Add("CT_REGUSER", pREGUSER, ItemType.String);
                                lUpdCreditTransfer.Condition = @"WHERE 
															USR_ID_ORIG = <<USR_ID		AND 
															CI_ID_ORIG = <<CI_ID		AND 
															APP_ISS_ID_ORIG = <<ISS_ID	AND 
															USR_ID_DST = <<USR_ID2		AND 
															CI_ID_DST = <<CI_ID2		AND 
															APP_ISS_ID_DST = <<ISS_ID2";
                                lUpdCreditTransfer.Conditions.Add("USR_ID", this.OriginCard.USR_ID, ItemType.Number);
                                lUpdCreditTransfer.Conditions.Add("CI_ID", this.OriginCard.Image.CI_ID, ItemType.Number);
                                lUpdCreditTransfer.Conditions.Add("ISS_ID", lPurseCard.ISS_ID_ORIG, ItemType.Number);
                                lUpdCreditTransfer.Conditions.Add("USR_ID2", this.DestinationCard.USR_ID, ItemType.Number);
                                lUpdCreditTransfer.Conditions.Add("CI_ID2", this.DestinationCard.Image.CI_ID, ItemType.Number);
                                lUpdCreditTransfer.Conditions.Add("ISS_ID2", lPurseCard.ISS_ID_DEST, ItemType.Number);
                                lUpdCreditTransfer.Execute(lTranDB);
                            }
                        }
                    }

                    // The last group is flushed here in the same way as inside the loop, since no
                    // later date change would trigger it. lLastPurseOrder is the final accepted
                    // entry.
                    if (lOrder != null)
                    {
                        if (lOrder.Items.Count() > 0)
                        {
                            // The source order is rebuilt from the last entry only if its key is
                            // complete; otherwise the earlier lOriginalOrder is used.
                            if (lLastPurseOrder.PRV_ID > 0
                                        && lLastPurseOrder.ROM_TRANID > 0
                                        && lLastPurseOrder.ROM_SEQNBR > 0) lOriginalOrder = new Order(lLastPurseOrder.PRV_ID, lLastPurseOrder.ROM_TRANID, lLastPurseOrder.ROM_SEQNBR);
                            if (lOriginalOrder != null && lOriginalOrder.RVG_ID > 0) lOrder.RVG_ID = lOriginalOrder.RVG_ID;
                            
                            Order.Add(lOrder,
                                        pREGUSER,
                                        lTranDB);

                            lOrder = new Order(lOrder.ROM_RECEIPTNBR, lTranDB);
                            // Uses lmaxdate when a flush happened inside the loop, and otherwise
                            // keeps the date the reloaded order already has.
                            lOrder.Date = lmaxdate != DateTime.MinValue ? lmaxdate : lOrder.Date;

                            // Same credit and debit as in the loop: the active-order balance times
                            // 100 on provider 99999's account, both tagged with the order's
                            // TransactionID.
                            RechargeProviderAccountMt lRechargeProviderAccount = new RechargeProviderAccountMt(lOrder.ProviderID, lTranDB);
                            lRechargeProviderAccount.Credit(lTranDB, lOrder.ReturnBalanceActiveOrders(lTranDB) * 100,
                                                            "CARD_TRANSFER", 4, 2, "TRANS CREDITO", lOrder.TransactionID);

                            lRechargeProviderAccount.Debit(lTranDB,
                                                            lOrder.ReturnBalanceActiveOrders(lTranDB) * 100,
                                                            "CARD_TRANSFER",
                                                            4,
                                                            2,
                                                            "TRANS CREDITO",
                                                            lOrder.TransactionID, false);


                            // Releases the final order with PayRelease status.
                            Order.Update(lTranDB,
                                        lOrder,
                                        pREGUSER,
                                        OrderStatusType.PayRelease,
                                        true);

                            // Links the new order's rows with ROM_SEQNBR SequenceID + 1 to the
                            // last entry's source item, then marks that item Transferred.
                            if (lLastPurseOrder.PRV_ID != 0)
                            {
                                UpdateCommand lUpdateRechargeOrderDT = new UpdateCommand("RECHARGEORDERDT");
                                lUpdateRechargeOrderDT.Condition = " WHERE PRV_ID=<<PRV_ID_WHERE AND ROM_TRANID=<<ROM_TRANID_WHERE AND ROM_SEQNBR=<<ROM_SEQNBR_WHERE";
                                lUpdateRechargeOrderDT.Conditions.Add("PRV_ID_WHERE", lOrder.ProviderID);
                                lUpdateRechargeOrderDT.Conditions.Add("ROM_TRANID_WHERE", lOrder.TransactionID);
                                lUpdateRechargeOrderDT.Conditions.Add("ROM_SEQNBR_WHERE", lOrder.SequenceID + 1);

                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKPRVID", lLastPurseOrder.PRV_ID);
                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKROMTRANID", lLastPurseOrder.ROM_TRANID);
                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKROMSEQNBR", lLastPurseOrder.ROM_SEQNBR);
                                lUpdateRechargeOrderDT.Fields.Add("ROD_LNKRODSEQNBR", lLastPurseOrder.ROD_SEQNBR);
                                lUpdateRechargeOrderDT.Execute(lTranDB);

                                UpdateCommand luc = new UpdateCommand("RECHARGEORDERDT");
                                luc.Fields.Add("ROD_STATUS", (int)OrderItemStatusType.Transferred);
                                luc.Condition = "WHERE PRV_ID=<<PRV_ID AND ROM_TRANID=<<ROM_TRANID AND ROD_SEQNBR=<<ROD_SEQNBR";
                                luc.Conditions.Add("PRV_ID", lLastPurseOrder.PRV_ID);
                                luc.Conditions.Add("ROM_TRANID", lLastPurseOrder.ROM_TRANID);
                                luc.Conditions.Add("ROD_SEQNBR", lLastPurseOrder.ROD_SEQNBR);
                                luc.Execute(lTranDB);
                            }
                        }
                    }

                    // Moves recharge items from the origin card to the destination card. Only rows
                    // whose master order has ROM_STATUS N or P and ROM_RECSTAT A are rewritten,
                    // and items of other orders keep the origin card. This runs once after the
                    // loop, even if no entry was accepted.
                    SqlQuery lsql = new SqlQuery(lTranDB, @"UPDATE 
													    RECHARGEORDERDT 
                                                     SET 
													    ISS_ID = >>ISS_ID,
													    CD_ID = >>CD_ID, 
													    CRD_SNR = >>CRD_SNR  
                                                     WHERE 
													    ISS_ID = >>ISS_ID2		AND 
													    CD_ID = >>CD_ID2		AND 
													    CRD_SNR = >>CRD_SNR2	AND 
													    (SELECT 
														    COUNT(1) 
													    FROM 
														    RECHARGEORDERMT 
													    WHERE 
														    RECHARGEORDERMT.PRV_ID = RECHARGEORDERDT.PRV_ID				AND 
														    RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID		AND 
														    RECHARGEORDERMT.ROM_SEQNBR = RECHARGEORDERDT.ROM_SEQNBR		AND 
														    RECHARGEORDERMT.ROM_STATUS IN ('N','P')						AND 
														    RECHARGEORDERMT.ROM_RECSTAT = 'A') > 0");

                    // The SET values come from the destination card, and the WHERE values with the
                    // suffix 2 come from the origin card.
                    lsql.AddParameter("ISS_ID", this.DestinationCard.Issuer.ISS_ID);
                    lsql.AddParameter("CD_ID", this.DestinationCard.Design.CD_ID);
                    lsql.AddParameter("CRD_SNR", this.DestinationCard.CRD_SNR);
                    lsql.AddParameter("ISS_ID2", this.OriginCard.Issuer.ISS_ID);
                    lsql.AddParameter("CD_ID2", this.OriginCard.Design.CD_ID);
                    lsql.AddParameter("CRD_SNR2", this.OriginCard.CRD_SNR);
                    // Runs on lTranDB, so the change is part of the same commit or rollback.
                    lsql.ExecuteNonQuery();

                    // The final procedure runs only when both cards are set, and its result
                    // replaces lsuccess.
                    if (this.OriginCard != null && this.DestinationCard != null)
                        lsuccess = this.CallCardCreditTransferProc(lTranDB);
                }

                // The single commit or rollback point for both paths. A false result undoes
                // everything done so far, including the saved orders, account rows and counters.
                if (lsuccess)
                    lTranDB.Commit();
                else
                    lTranDB.Rollback();
            }
            catch (Exception ex)
            {
                // Rolls back, then rethrows a generic Exception that keeps the original error as
                // InnerException, so callers must look there for the real cause.
                lTranDB.Rollback();
                throw new Exception("Erro ao efetuar a inserção dos dados de transferencia de um cartão", ex);
            }
        }//fim metodo ReleaseTransferCredit
    }
}
