/*
 * Moves recharge-order credit from one card to another, using the DataBase and Transaction handed
 * in by the caller. The public TransferOrder overloads read each card's keys from row 0 of the
 * origin and destination tables. They then either record a whole-card transfer through
 * TransferOrderTotal, or look up the origin card's open and closed order lines and hand them to
 * TransferOrderPartial. TransferOrderPartial clones each chosen line onto the destination provider
 * and card and writes the matching CardAccount, credit-series and CreditTransfer rows. It queues
 * provider debits while it loops and books them afterwards with one credit under a reserved block
 * of ids. Each step attaches its OperationResult to the caller's result as a child, most steps
 * return or break once that result is invalid, and exceptions are stored as OperationException
 * rather than thrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no state; each method builds DataFieldCollection filters or value sets, calls
    /// table-specific Do and Br helpers, and gathers their OperationResults as children of its own
    /// result. Lookups that feed the transfer are made through pDataBase, while inserts and updates
    /// are mostly given pTransaction.
    /// </summary>
    public static class CreditTransferBr
    {

        /// <summary>
        /// Entry point that takes only connection details. It reads the per-card cap on closed
        /// order lines from the EODSYSTEM / MAX_REC_PERCARD system parameter, creates a DataBase
        /// for the connection and forwards everything to the full overload. It returns that
        /// overload's result, or a fresh result holding the exception if creating the database
        /// throws.
        /// </summary>
        public static OperationResult TransferOrder(ConnectionInfo pConnectionInfo,
                                           Transaction pTransaction,
                                           DataTable pOrigCard,
                                           DataTable pDestCard,
                                           int pPRV_ID,
                                           DateTime pDtStartProcess,
                                           string pRegUser,
                                           bool pTransferFully)
        {
            OperationResult lRes = new OperationResult();

            try
            {
                // By the time it is used, this value is either the parsed parameter or 1; the
                // initial 0 is never passed on.
                int lMaxRecPerCard = 0;
                try
                {
                    // Any failure of the lookup or the parse falls into the bare catch and sets
                    // the cap to 1. That includes a null ReturnObject, whose ToString throws, and
                    // text that is not an integer. The fallback matches the default that the
                    // DataBase-only overload passes.
                    lMaxRecPerCard = int.Parse((Select.SystemParameter("EODSYSTEM", "MAX_REC_PERCARD", pConnectionInfo).ReturnObject).ToString());
                }
                catch
                {
                    lMaxRecPerCard = 1;
                }

                DataBase lDataBase = Instance.CreateDatabase(pConnectionInfo);

                lRes = TransferOrder(lDataBase,
                                     pTransaction,
                                     pOrigCard,
                                     pDestCard,
                                     pPRV_ID,
                                     pDtStartProcess,
                                     pRegUser,
                                     pTransferFully,
                                     lMaxRecPerCard);
            }
            catch (Exception ex)
            {
                // When this catch runs, lRes has not yet been replaced by the forwarded call's
                // result, so the caller gets an empty result that carries only the exception.
                lRes.OperationException = new SerializableException(ex);
            }
            return lRes;
        }

        /// <summary>
        /// Overload for callers that already hold a DataBase: it skips the system-parameter lookup
        /// and fixes the cap at 1. With a cap of 1 the partial path skips the origin row at
        /// position 1 when it is a closed line, and takes closed lines at every later position.
        /// </summary>
        public static OperationResult TransferOrder(DataBase pDataBase, 
                                           Transaction pTransaction,  
                                           DataTable pOrigCard,
                                           DataTable pDestCard,
                                           int pPRV_ID,
                                           DateTime pDtStartProcess,
                                           string pRegUser,
                                           bool pTransferFully)
        {
            return TransferOrder(pDataBase, pTransaction, pOrigCard, pDestCard, pPRV_ID, pDtStartProcess, pRegUser, pTransferFully, 1);
        }

        /// <summary>
        /// Dispatcher used by both other overloads. pOrigCard and pDestCard must each have at least
        /// one row with the card columns ISS_ID, CD_ID, CRD_SNR, USR_ID and CI_ID, and only row 0
        /// is read. An empty table throws IndexOutOfRangeException, which the outer catch records
        /// as OperationException. pPRV_ID is the provider the cloned orders are booked under, and
        /// only the partial path uses it.
        /// </summary>
        public static OperationResult TransferOrder(DataBase pDataBase, 
                                           Transaction pTransaction, 
                                           DataTable pOrigCard,
                                           DataTable pDestCard,
                                           int pPRV_ID,
                                           DateTime pDtStartProcess,
                                           string pRegUser,
                                           bool pTransferFully,
                                           int pMAX_REC_PERCARD)
        {
            OperationResult lRes = new OperationResult();
            // Holds the latest lookup result so that its IsValid and ReturnObject can be checked
            // before anything is attached to lRes.
            OperationResult lResComp = new OperationResult();
            try
            {

                DataTable lDtRod;

                // A full transfer records pending transfers for every application of the card pair
                // and moves no order lines. The partial mode moves individual recharge-order
                // lines: first the open ones (ROD_STATUS 0), then the closed ones (ROD_STATUS 1).
                if (pTransferFully)
                {
                    lRes.Trace("Realizar Transferencia Total...");
                    DataFieldCollection columnsOrigCard = new DataFieldCollection();
                    // Both cards are passed as CardTd-keyed collections of strings;
                    // TransferOrderTotal reads USR_ID and CI_ID back from them for the origin and
                    // destination sides of each transfer row.
                    columnsOrigCard.Add(TableDefinitions.CardTd._ISS_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.CardTd._CD_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.CardTd._CRD_SNR, pOrigCard.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.CardTd._USR_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._USR_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.CardTd._CI_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._CI_ID.Name].ToString());

                    DataFieldCollection columnsDestCard = new DataFieldCollection();
                    columnsDestCard.Add(TableDefinitions.CardTd._ISS_ID, pDestCard.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._CD_ID, pDestCard.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._CRD_SNR, pDestCard.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._USR_ID, pDestCard.Rows[0][TableDefinitions.CardTd._USR_ID.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._CI_ID, pDestCard.Rows[0][TableDefinitions.CardTd._CI_ID.Name].ToString());

                    // The child result is attached without being checked here, so any failure
                    // inside TransferOrderTotal reaches the caller only through
                    // ChildOperationResults.
                    lRes.ChildOperationResults.Add(TransferOrderTotal(pDataBase,
                                                                      pTransaction,
                                                                      columnsOrigCard,
                                                                      columnsDestCard,
                                                                      pDtStartProcess,
                                                                      pRegUser));
                }
                else
                {
                    lRes.Trace("Consultar pedido aberto...");
                    DataFieldCollection columnsOrigCard = new DataFieldCollection();
                    // The origin filter uses RechargeOrderDt field definitions filled from the
                    // card's CardTd columns. ROD_STATUS 0 limits the lookup to open order lines.
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, pOrigCard.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, "0");
                    columnsOrigCard.Add(TableDefinitions.CardTd._CI_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._CI_ID.Name].ToString());

                    DataFieldCollection columnsDestCard = new DataFieldCollection();
                    columnsDestCard.Add(TableDefinitions.CardTd._ISS_ID, pDestCard.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._CD_ID, pDestCard.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._CRD_SNR, pDestCard.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._USR_ID, pDestCard.Rows[0][TableDefinitions.CardTd._USR_ID.Name].ToString());
                    columnsDestCard.Add(TableDefinitions.CardTd._CI_ID, pDestCard.Rows[0][TableDefinitions.CardTd._CI_ID.Name].ToString());

                    // The destination collection is passed alongside the origin filter. The
                    // returned rows must include an APP_ISS_ID_DEST column, because
                    // TransferOrderPartial reads that column by name and a missing column throws
                    // ArgumentException.
                    lResComp = RechargeOrderDtBr.ReturnRechargeOrderDtToTransferCredit(pDataBase, columnsOrigCard, columnsDestCard);
                    if (!lResComp.IsValid)
                    {
                        lRes.ChildOperationResults.Add(lResComp);
                        // A failed lookup ends both passes, so the closed-order query is never
                        // attempted. The caller receives the lookup's own result as a child plus a
                        // generic exception.
                        lRes.OperationException = new SerializableException(new Exception("Erro ao consultar ROD origem."));
                        return lRes;
                    }

                    // The cast assumes a valid result carries a DataTable. A null would make the
                    // Rows access below throw, and the outer catch would record it.
                    lDtRod = (DataTable)lResComp.ReturnObject;

                    // Open lines are moved whenever at least one exists. With zero rows the method
                    // goes straight on to the closed-order query.
                    if (lDtRod.Rows.Count > 0)
                    {
                        lRes.Trace("Realizar Transferencia Parcial de pedido aberto...");
                        // columnsDestCard is rebuilt from the destination card's row. This same
                        // instance is later passed to the closed-order lookup and to the second
                        // TransferOrderPartial call.
                        columnsDestCard = new DataFieldCollection();
                        columnsDestCard.Add(TableDefinitions.CardTd._ISS_ID, pDestCard.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                        columnsDestCard.Add(TableDefinitions.CardTd._CD_ID, pDestCard.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                        columnsDestCard.Add(TableDefinitions.CardTd._CRD_SNR, pDestCard.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                        columnsDestCard.Add(TableDefinitions.CardTd._USR_ID, pDestCard.Rows[0][TableDefinitions.CardTd._USR_ID.Name].ToString());
                        columnsDestCard.Add(TableDefinitions.CardTd._CI_ID, pDestCard.Rows[0][TableDefinitions.CardTd._CI_ID.Name].ToString());

                        lRes.ChildOperationResults.Add(TransferOrderPartial(pDataBase,
                                                                pTransaction,
                                                                lDtRod,
                                                                columnsDestCard,
                                                                pPRV_ID,
                                                                pDtStartProcess,
                                                                pRegUser,
                                                                pMAX_REC_PERCARD));

                    }

                    lRes.Trace("Consultar pedido fechado...");

                    // The closed-order filter reuses the origin card keys with ROD_STATUS 1.
                    // Unlike the open-order filter, it carries no CI_ID.
                    columnsOrigCard = new DataFieldCollection();
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._ISS_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, pOrigCard.Rows[0][TableDefinitions.CardTd._CD_ID.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, pOrigCard.Rows[0][TableDefinitions.CardTd._CRD_SNR.Name].ToString());
                    columnsOrigCard.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, "1");
                    lResComp = RechargeOrderDtBr.ReturnRechargeOrderDtToTransferCredit(pDataBase, columnsOrigCard, columnsDestCard);

                    if (!lResComp.IsValid)
                    {
                        lRes.ChildOperationResults.Add(lResComp);
                        lRes.OperationException = new SerializableException(new Exception("Erro ao consultar ROD origem."));
                        return lRes;
                    }

                    lDtRod = (DataTable)lResComp.ReturnObject;

                    // The closed-line pass runs only when the lookup returns two or more rows, so
                    // with exactly one closed line nothing is moved. Inside TransferOrderPartial
                    // the position cap then decides which of these lines are taken.
                    if (lDtRod.Rows.Count > 1)
                    {
                        lRes.Trace("Realizar Transferencia Parcial de pedido fechado...");
                        lRes.ChildOperationResults.Add(TransferOrderPartial(pDataBase,
                                                                pTransaction,
                                                                lDtRod,
                                                                columnsDestCard,
                                                                pPRV_ID,
                                                                pDtStartProcess,
                                                                pRegUser,
                                                                pMAX_REC_PERCARD));

                    }

                }
            }
            catch (Exception ex)
            {
                // Anything thrown while reading the card rows or inside the lookups ends up here.
                // Child results added before the throw stay in lRes alongside the exception.
                lRes.OperationException = new SerializableException(ex);
            }
            return lRes;
        }

        /// <summary>
        /// Moves a set of origin order lines to the destination card under provider pPrvId_Dest.
        /// For each selected line it clones the order master, inserts a destination line linked
        /// back to the origin, and adjusts CardAccount statuses. Depending on line and master
        /// status it then writes credit-series entries, destination credit and origin debit
        /// CardAccount rows and CreditTransfer rows, and marks the origin line with status 5.
        /// pValuesDest must hold the CardTd keys ISS_ID, CD_ID, CRD_SNR, USR_ID and CI_ID of the
        /// destination card.
        /// </summary>
        private static OperationResult TransferOrderPartial(DataBase pDataBase,
                                                               Transaction pTransaction,
                                                               DataTable pDtRodOrig,
                                                               DataFieldCollection pValuesDest,
                                                               int pPrvId_Dest,
                                                               DateTime pDtStartProcess,
                                                               string pRegUser,
                                                               int pMAX_REC_PERCARD)
        {
            OperationResult lRes = new OperationResult();
            OperationResult lResComp;
            DataFieldCollection lColumnsOrig;
            DataFieldCollection lColumnsDest;
            // Debit value sets, kept in the order their origin rows were processed. Each lacks
            // only RPAD_TRANID, which is filled in after the loop once the reserved id block is
            // known.
            List<DataFieldCollection> lRpadList = new List<DataFieldCollection>();
            DataTable lDt;
            DataRow lDr;
            // Set per line: the destination master id and line id returned by the inserts, the
            // origin line's APP_ID, and ROD_AMOUNT times 100 as text. That last value is shared by
            // the destination CardAccount credit and the CreditTransfer rows.
            string lROM_TRANID_D, lROD_TRANID_D, lAPP_ID, lCAC_TRANVALUE;
            // Running total in currency units (as RPAD_AMOUNT is stored) of every line taken through
            // the R/Q branch; it becomes the single provider credit amount. Example: two lines of
            // 12.50 and 7.25 give 19.75.
            decimal lValor = 0;
            // 1-based position of the current origin row. It advances for every row, processed or
            // skipped, but only closed lines are compared against it.
            int lRecInc = 1;

            try
            {

                lRes.Trace("CreditTransferBr: Inicio do processamento da tranferencia de pedido total.");
                lRes.Trace("CreditTransferBr: Processar linhas ROD.");

                foreach (DataRow dr in pDtRodOrig.Rows)
                {
                    // A row is processed if it is open (ROD_STATUS 0), or if it is closed
                    // (ROD_STATUS 1) and its position is greater than pMAX_REC_PERCARD. Every
                    // other row is skipped, and open rows count toward the position too. Example
                    // with cap 1 and statuses [1, 1, 0]: position 1 is closed and not past the
                    // cap, so it is skipped; position 2 is closed and 2 > 1, so it is taken;
                    // position 3 is open and taken. A cap of 0 or below takes every closed line.
                    if (!((dr[TableDefinitions.RechargeOrderDtTd._ROD_STATUS.Name].ToString() == "1" && lRecInc > pMAX_REC_PERCARD)
                          || dr[TableDefinitions.RechargeOrderDtTd._ROD_STATUS.Name].ToString() == "0"))
                    {
                        // The counter has to advance before continue, because the jump bypasses
                        // the increment at the end of the loop body.
                        lRecInc++;
                        continue;
                    }
                        
                    lRes.Trace("Selecionar RechargeOrderMt original...");
                    lColumnsOrig = new DataFieldCollection();
                    lColumnsOrig.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID, dr[TableDefinitions.RechargeOrderMtTd._PRV_ID.Name].ToString());
                    lColumnsOrig.Add(TableDefinitions.RechargeOrderMtTd._ROM_TRANID, dr[TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name].ToString());
                    lColumnsOrig.Add(TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR, dr[TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR.Name].ToString());
                    // The origin master is fetched inside the transaction by the PRV_ID,
                    // ROM_TRANID and ROM_SEQNBR read from the order line.
                    DataTable lDtRom = Select.TableFrom(QueryDictionaries.RechargeOrderMtQd.qGetRechargeOrderMtByOrderMtId, lColumnsOrig, pTransaction);

                    // If no master row is found, the line is passed over silently: nothing is
                    // inserted or updated for it and only the position counter advances.
                    if (lDtRom.Rows.Count > 0)
                    {
                        DataRow lDrRom = lDtRom.Rows[0];

                        lRes.Trace("Inserir RechargeOrderMt Destino...");
                        lColumnsDest = new DataFieldCollection();
                        // The clone keeps the origin master's data but belongs to the destination
                        // provider and is stamped with the process start time and the caller's
                        // user.
                        lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID, pPrvId_Dest);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_REGDATE, pDtStartProcess);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_REGUSER, pRegUser);
                        // Each optional column is copied only when it has text. A database null
                        // reads as an empty string through DBNull's ToString, so null columns are
                        // left out of the insert rather than written as empty strings.
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._PTM_TRANNBR.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._PTM_TRANNBR, lDrRom[TableDefinitions.RechargeOrderMtTd._PTM_TRANNBR.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._PD_CODE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._PD_CODE, lDrRom[TableDefinitions.RechargeOrderMtTd._PD_CODE.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_DATE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_DATE, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_DATE.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERID.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERID, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERID.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_EXPDATE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_EXPDATE, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_EXPDATE.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_RECSTAT.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_RECSTAT, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_RECSTAT.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_FEEDBACK.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_FEEDBACK, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_FEEDBACK.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_STATUS.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_STATUS, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_STATUS.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_TYPE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_TYPE, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_TYPE.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._PRV_ID_SRV.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID_SRV, lDrRom[TableDefinitions.RechargeOrderMtTd._PRV_ID_SRV.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX, lDrRom[TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._COM_ID.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._COM_ID, lDrRom[TableDefinitions.RechargeOrderMtTd._COM_ID.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._COM_SEQNBR.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._COM_SEQNBR, lDrRom[TableDefinitions.RechargeOrderMtTd._COM_SEQNBR.Name].ToString());
                        if (!string.IsNullOrEmpty(lDrRom[TableDefinitions.RechargeOrderMtTd._ROPT_ID.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderMtTd._ROPT_ID, lDrRom[TableDefinitions.RechargeOrderMtTd._ROPT_ID.Name].ToString());

                        // The insert hands back the new master's ROM_TRANID in ReturnObject, which
                        // is converted to text. It must not be empty, because it keys the
                        // destination line, the destination CardAccount credit and every queued
                        // provider debit. A null ReturnObject throws on ToString and lands in the
                        // outer catch.
                        lResComp = RechargeOrderMtDo.Insert(pDataBase, pTransaction, lColumnsDest);
                        lRes.ChildOperationResults.Add(lResComp);
                        if (!lRes.IsValid) return lRes;

                        lROM_TRANID_D = lResComp.ReturnObject.ToString();
                        if (string.IsNullOrEmpty(lROM_TRANID_D))
                        {
                            lRes.OperationException = new SerializableException(new Exception("RechargeOrderMtDo: erro lROM_TRANID está vazio."));
                            return lRes;
                        }

                        lRes.Trace("Selecionar RechargeOrderDt destino...");

                        // The destination line always sits at ROM_SEQNBR 1 of the new master. This
                        // matches the fixed CAC_KEY3 of 1 written into the destination CardAccount
                        // credit further down.
                        lColumnsDest = new DataFieldCollection();
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, pPrvId_Dest);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, lROM_TRANID_D);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, 1);

                        // Card keys come from the destination collection and APP_ISS_ID from the
                        // row's APP_ISS_ID_DEST column. The new line always starts open with
                        // ROD_STATUS 0, whatever the origin line's status was.
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, pValuesDest[TableDefinitions.CardTd._ISS_ID]);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, pValuesDest[TableDefinitions.CardTd._CD_ID]);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, pValuesDest[TableDefinitions.CardTd._CRD_SNR]);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._APP_ISS_ID, dr["APP_ISS_ID_DEST"]);
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, "0");
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._APP_ID.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._APP_ID, dr[TableDefinitions.RechargeOrderDtTd._APP_ID.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT, dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_CREDITS.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_CREDITS, dr[TableDefinitions.RechargeOrderDtTd._ROD_CREDITS.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_UPLOADED.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_UPLOADED, dr[TableDefinitions.RechargeOrderDtTd._ROD_UPLOADED.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_RECTYPE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_RECTYPE, dr[TableDefinitions.RechargeOrderDtTd._ROD_RECTYPE.Name].ToString());

                        // These four link columns store the origin line's full key (PRV_ID,
                        // ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR), which is how the destination line
                        // refers back to its source.
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_LNKPRVID, dr[TableDefinitions.RechargeOrderDtTd._PRV_ID.Name].ToString());
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_LNKROMTRANID, dr[TableDefinitions.RechargeOrderDtTd._ROM_TRANID.Name].ToString());
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_LNKROMSEQNBR, dr[TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR.Name].ToString());
                        lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_LNKRODSEQNBR, dr[TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR.Name].ToString());

                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_TRIPQTTY.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_TRIPQTTY, dr[TableDefinitions.RechargeOrderDtTd._ROD_TRIPQTTY.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_TRIPVALUE.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_TRIPVALUE, dr[TableDefinitions.RechargeOrderDtTd._ROD_TRIPVALUE.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._RI_ID.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._RI_ID, dr[TableDefinitions.RechargeOrderDtTd._RI_ID.Name].ToString());
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._RDT_ID.Name].ToString()))
                            lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._RDT_ID, dr[TableDefinitions.RechargeOrderDtTd._RDT_ID.Name].ToString());

                        // Unlike the master insert, this call takes only the transaction. Its
                        // ReturnObject is the new line's id, which later becomes CAC_KEY4 of the
                        // destination credit.
                        lResComp = RechargeOrderDtDo.Insert(pTransaction, lColumnsDest);
                        lRes.ChildOperationResults.Add(lResComp);
                        if (!lRes.IsValid)
                            return lRes;

                        lROD_TRANID_D = lResComp.ReturnObject.ToString();

                        lRes.Trace("Update CardAccount Destino dos pedidos transferidos...");
                        lColumnsOrig = new DataFieldCollection();
                        // CardAccount entries keyed by the origin line's own link columns
                        // (ROD_LNK*) and still in status C are moved to status U. This runs for
                        // every processed line, whatever its master status.
                        lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY1, dr[TableDefinitions.RechargeOrderDtTd._ROD_LNKPRVID.Name].ToString());
                        lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY2, dr[TableDefinitions.RechargeOrderDtTd._ROD_LNKROMTRANID.Name].ToString());
                        lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY3, dr[TableDefinitions.RechargeOrderDtTd._ROD_LNKROMSEQNBR.Name].ToString());
                        lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY4, dr[TableDefinitions.RechargeOrderDtTd._ROD_LNKRODSEQNBR.Name].ToString());
                        lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "C");

                        lColumnsDest = new DataFieldCollection();
                        lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "U");
                        lRes.ChildOperationResults.Add(CardAccountDo.Update(null, pTransaction, lColumnsDest, lColumnsOrig));
                        if (!lRes.IsValid)
                        {
                            lRes.AddErrorMessage(String.Format("Erro no Update na tabela {0} destino CAC_STATUS = 'U'.", TableDefinitions.CardAccountTd.TableName));
                            return lRes;
                        }

                        lResComp = null;

                        // The empty-id check on the destination line comes after the CardAccount
                        // status update above. When this branch returns, that update has already
                        // been issued on the transaction.
                        if (String.IsNullOrEmpty(lROD_TRANID_D))
                        {
                            lRes.OperationException = new SerializableException(new Exception("RechargeOrderDtDo: erro lROD_TRANID está vazio."));
                            return lRes;
                        }

                        // Closed origin lines (ROD_STATUS 1) also get a credit-series account
                        // master and detail; open lines skip this block.
                        if (dr[TableDefinitions.RechargeOrderDtTd._ROD_STATUS.Name].ToString() == "1")
                        {
                            lRes.Trace("Selecionar CreditSeriesUpdated...");
                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.CreditSeriesTd._CRS_ID, dr[TableDefinitions.CreditSeriesTd._CRS_ID.Name]);
                            // The credit series named by the origin row's CRS_ID is fetched in its
                            // updated form. Its CRS_CSAMTRANNBR becomes the transaction number of
                            // both the new master and its detail.
                            lResComp = CreditSeriesBr.ReturnCreditSeriesUpdated(pTransaction, lColumnsDest);

                            if (!lResComp.IsValid)
                            {
                                lRes.AddErrorMessage("Erro Selecionando CreditSeriesUpdated...");
                                lRes.OperationException = new SerializableException(new Exception("RechargeOrderDtDo: erro ao atualizar CreditSeries." + lColumnsDest.ToDumpString()));
                                lRes.ChildOperationResults.Add(lResComp);
                                return lRes;
                            }

                            lDt = (DataTable)lResComp.ReturnObject;
                            lResComp = null;
                            // An empty result aborts the whole transfer with an exception; it does
                            // not just skip this line.
                            if (lDt.Rows.Count <= 0)
                            {
                                lRes.OperationException = new SerializableException(new Exception("RechargeOrderDtDo: erro ao selecionar CreditSeries."));
                                lRes.Trace("Fim do processamento da tranferencia de pedido com rejeiçao.");

                                return lRes;
                            }

                            lDr = lDt.Rows[0];

                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountMtTd._CRS_ID, lDr[TableDefinitions.CreditSeriesTd._CRS_ID.Name]);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountMtTd._CSAM_TRANNBR, lDr[TableDefinitions.CreditSeriesTd._CRS_CSAMTRANNBR.Name]);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountMtTd._CSAM_DATE, pDtStartProcess);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountMtTd._CSAM_STATUS, 'A');
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountMtTd._CSAM_REGDATE, pDtStartProcess);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountMtTd._CSAM_REGUSER, pRegUser);

                            lResComp = CreditSeriesAccountMtDo.Insert(pTransaction, lColumnsDest);
                            lRes.ChildOperationResults.Add(lResComp);
                            if (!lRes.IsValid)
                            {
                                lRes.AddErrorMessage(String.Format("Erro no insert na tabela {0}.", TableDefinitions.CreditSeriesAccountMtTd.TableName));
                                return lRes;
                            }

                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CRS_ID, lDr[TableDefinitions.CreditSeriesTd._CRS_ID.Name]);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAM_TRANNBR, lDr[TableDefinitions.CreditSeriesTd._CRS_CSAMTRANNBR.Name]);
                            // The detail is always sequence 1 under its master and is booked to
                            // the destination card through CSAD_CARDKEY1 to 3.
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAD_SEQNBR, 1);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._APP_ISS_ID, dr["APP_ISS_ID_DEST"]);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._APP_ID, dr[TableDefinitions.CardAccountTd._APP_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._SAMTTP_ID, 15);
                            // The amount is ROD_AMOUNT times 100, parsed by decimal.Parse under
                            // the current culture, so a ROD_AMOUNT of 12.50 gives 1250.00. An
                            // empty or non-numeric amount throws FormatException, which the outer
                            // catch records.
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAD_AMOUNT, decimal.Parse(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString()) * 100 );
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAD_CARDTYPE, 2);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAD_CARDKEY1, pValuesDest[TableDefinitions.CardTd._ISS_ID]);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAD_CARDKEY2, pValuesDest[TableDefinitions.CardTd._CD_ID]);
                            lColumnsDest.Add(TableDefinitions.CreditSeriesAccountDtTd._CSAD_CARDKEY3, pValuesDest[TableDefinitions.CardTd._CRD_SNR]);

                            lResComp = CreditSeriesAccountDtDo.Insert(pTransaction, lColumnsDest);
                            lRes.ChildOperationResults.Add(lResComp);
                            if (!lRes.IsValid)
                            {
                                lRes.AddErrorMessage(String.Format("Erro no insert na tabela {0}.", TableDefinitions.CreditSeriesAccountDtTd.TableName));
                                return lRes;
                            }

                        }

                        // lDr is pointed back at the origin master row, because it last held the
                        // credit-series row. The status tests below must read the master.
                        lDr = lDtRom.Rows[0];
                        // Only masters in status R or Q take the full move with CardAccount,
                        // CreditTransfer and provider-account bookings.
                        if (lDr[TableDefinitions.RechargeOrderMtTd._ROM_STATUS.Name].ToString() == "R"
                            || lDr[TableDefinitions.RechargeOrderMtTd._ROM_STATUS.Name].ToString() == "Q")
                        {
                            lRes.Trace("Selecionar CardsXUsersXApplicationsUpdated...");
                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, pValuesDest[TableDefinitions.CardTd._ISS_ID]);
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._CD_ID, pValuesDest[TableDefinitions.CardTd._CD_ID]);
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR, pValuesDest[TableDefinitions.CardTd._CRD_SNR]);
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._USR_ID, pValuesDest[TableDefinitions.CardTd._USR_ID].ToString());
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._CI_ID, pValuesDest[TableDefinitions.CardTd._CI_ID].ToString());
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID, dr["APP_ISS_ID_DEST"]);
                            lColumnsDest.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ID, dr[TableDefinitions.CardAccountTd._APP_ID.Name].ToString());
                            // This lookup on the destination card and application supplies the
                            // sequence numbers CIAPP_SEQNBR and CRDUSRAPP_CACSEQNBR for the
                            // destination CardAccount credit. An invalid or empty result aborts
                            // the transfer.
                            lResComp = CardsXUsersXApplicationsBr.ReturnCardsXUsersXApplicationsUpdated(pTransaction, lColumnsDest);
                            if (!lResComp.IsValid)
                            {
                                lRes.OperationException = new SerializableException(new Exception("RechargeOrderDtDo: erro ao atualizar CardsXUsersXApplications." + lColumnsDest.ToDumpString()));
                                lRes.ChildOperationResults.Add(lResComp);
                                return lRes;
                            }

                            lDt = (DataTable)lResComp.ReturnObject;
                            lResComp = null;
                            if (lDt.Rows.Count <= 0)
                            {
                                lRes.OperationException = new SerializableException(new Exception("RechargeOrderDtDo: erro ao selecionar CardsXUsersXApplications."));
                                lRes.Trace("Fim do processamento da tranferencia de pedido com rejeiçao.");

                                return lRes;
                            }

                            lDr = lDt.Rows[0];
                            // Both values are fixed here for the rest of this line and are reused
                            // by the CreditTransfer rows below. Example: a ROD_AMOUNT of 7.25
                            // makes lCAC_TRANVALUE the text of 725.00 as formatted by the current
                            // culture.
                            lAPP_ID = dr[TableDefinitions.CardAccountTd._APP_ID.Name].ToString();
                            lCAC_TRANVALUE = (decimal.Parse(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString()) * 100).ToString();

                            lRes.Trace("Inserir CardAccount Destino...");
                            lColumnsDest = new DataFieldCollection();
                            // The destination credit uses ATT_ID 2, type C and status O and is
                            // dated at process start. Its CAC_KEY1 to 4 point at the new
                            // destination line: destination provider, new ROM_TRANID, 1, new line
                            // id.
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._ISS_ID, pValuesDest[TableDefinitions.CardTd._ISS_ID]);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CD_ID, pValuesDest[TableDefinitions.CardTd._CD_ID]);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CRD_SNR, pValuesDest[TableDefinitions.CardTd._CRD_SNR]);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._USR_ID, pValuesDest[TableDefinitions.CardTd._USR_ID].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CI_ID, pValuesDest[TableDefinitions.CardTd._CI_ID].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._APP_ISS_ID, dr["APP_ISS_ID_DEST"]);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._ATT_ID, "2");
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_TYPE, "C");
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_TRANDATE, pDtStartProcess);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "O");
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY1, pPrvId_Dest);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY2, lROM_TRANID_D);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY3, 1);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY4, lROD_TRANID_D);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._APP_ID, lAPP_ID);
                            // Sequence numbers are taken from the destination application row just
                            // fetched, when present. The transaction value is set only when the
                            // origin line has an amount.
                            if (!string.IsNullOrEmpty(lDr[TableDefinitions.CardAccountTd._CIAPP_SEQNBR.Name].ToString()))
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CIAPP_SEQNBR, lDr[TableDefinitions.CardAccountTd._CIAPP_SEQNBR.Name].ToString());
                            if (!string.IsNullOrEmpty(lDr[TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_CACSEQNBR.Name].ToString()))
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_SEQNBR, lDr[TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_CACSEQNBR.Name].ToString());
                            if (!string.IsNullOrEmpty(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString()))
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_TRANVALUE, lCAC_TRANVALUE);

                            // This insert result is attached without an immediate validity check.
                            // The next check of lRes comes after the origin debit insert.
                            lRes.ChildOperationResults.Add(CardAccountDo.Insert(pTransaction, lColumnsDest));

                            lDr = null;

                            DataTable lDtCa;
                            try
                            {
                                lRes.Trace("Selecionar CardAccount Origem Credito...");

                                // The origin's existing credit entry is found by the origin line's
                                // own key used as CAC_KEY1 to 4. An empty result and an exception
                                // from the query end the transfer with the same message, so the
                                // result does not tell the two apart.
                                lColumnsDest = new DataFieldCollection();
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY1, dr[TableDefinitions.RechargeOrderDtTd._PRV_ID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY2, dr[TableDefinitions.RechargeOrderDtTd._ROM_TRANID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY3, dr[TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY4, dr[TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR.Name].ToString());

                                lDtCa = Select.TableFrom(QueryDictionaries.CardAccountQd.qCardAccount, lColumnsDest, pTransaction);
                                if (lDtCa.Rows.Count <= 0)
                                {
                                    lRes.OperationException = new SerializableException(new Exception("CardAccountQd: erro ao selecionar CardAccount origem."));
                                    lRes.Trace("Fim do processamento da tranferencia de pedido com rejeiçao.");

                                    return lRes;
                                }
                            }
                            catch
                            {
                                lRes.OperationException = new SerializableException(new Exception("CardAccountQd: erro ao selecionar CardAccount origem."));
                                lRes.Trace("Fim do processamento da tranferencia de pedido com rejeiçao.");

                                return lRes;
                            }


                            // lDtCa is definitely assigned here, because every path through the
                            // try/catch that would leave it unset returns first.
                            DataRow lDrCA = lDtCa.Rows[0];

                            lRes.Trace("Inserir CardAccount de Debito no cartão de origem...");
                            // The origin debit mirrors the found credit row: same card,
                            // application, CAC_KEY1 to 4 and CAC_TRANVALUE, but with ATT_ID 6,
                            // type D and status C.
                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._ISS_ID, lDrCA[TableDefinitions.CardAccountTd._ISS_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CD_ID, lDrCA[TableDefinitions.CardAccountTd._CD_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CRD_SNR, lDrCA[TableDefinitions.CardAccountTd._CRD_SNR.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._USR_ID, lDrCA[TableDefinitions.CardAccountTd._USR_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CI_ID, lDrCA[TableDefinitions.CardAccountTd._CI_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._APP_ISS_ID, lDrCA[TableDefinitions.CardAccountTd._APP_ISS_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._APP_ID, lDrCA[TableDefinitions.CardAccountTd._APP_ID.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._ATT_ID, "6");
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_TYPE, "D");
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "C");
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_TRANDATE, pDtStartProcess);
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY1, lDrCA[TableDefinitions.CardAccountTd._CAC_KEY1.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY2, lDrCA[TableDefinitions.CardAccountTd._CAC_KEY2.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY3, lDrCA[TableDefinitions.CardAccountTd._CAC_KEY3.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_KEY4, lDrCA[TableDefinitions.CardAccountTd._CAC_KEY4.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_TRANVALUE, lDrCA[TableDefinitions.CardAccountTd._CAC_TRANVALUE.Name].ToString());

                            lColumnsOrig = new DataFieldCollection();
                            // A second application lookup, this time for the origin card and
                            // application of the found credit row, supplies the sequence numbers
                            // the debit needs.
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, lDrCA[TableDefinitions.CardAccountTd._ISS_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._CD_ID, lDrCA[TableDefinitions.CardAccountTd._CD_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR, lDrCA[TableDefinitions.CardAccountTd._CRD_SNR.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._USR_ID, lDrCA[TableDefinitions.CardAccountTd._USR_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._CI_ID, lDrCA[TableDefinitions.CardAccountTd._CI_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID, lDrCA[TableDefinitions.CardAccountTd._APP_ISS_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ID, lDrCA[TableDefinitions.CardAccountTd._APP_ID.Name].ToString());

                            lResComp = CardsXUsersXApplicationsBr.ReturnCardsXUsersXApplicationsUpdated(pTransaction, lColumnsOrig);
                            if (!lResComp.IsValid)
                            {
                                lRes.OperationException = new SerializableException(new Exception("RechargeOrderDtDo: erro ao atualizar CardsXUsersXApplications." + lColumnsDest.ToDumpString()));
                                lRes.ChildOperationResults.Add(lResComp);
                                return lRes;
                            }

                            lDt = (DataTable)lResComp.ReturnObject;
                            // An empty table here throws IndexOutOfRangeException, which the outer
                            // catch records.
                            lDr = lDt.Rows[0];

                            // The two sequence numbers are appended only after the lookup, so they
                            // must stay ahead of the insert that follows.
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CIAPP_SEQNBR, lDr[TableDefinitions.CardAccountTd._CIAPP_SEQNBR.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_SEQNBR, lDr[TableDefinitions.CardsXUsersXApplicationsTd._CRDUSRAPP_CACSEQNBR.Name].ToString());

                            lRes.ChildOperationResults.Add(CardAccountDo.Insert(pTransaction, lColumnsDest));
                            lDr = null;

                            if (!lRes.IsValid)
                            {
                                lRes.AddErrorMessage(String.Format("Erro no insert na tabela {0}.", TableDefinitions.CardAccountTd.TableName));
                                return lRes;
                            }


                            lColumnsOrig = new DataFieldCollection();
                            // The origin card keys come from the order row itself. Together with
                            // the destination collection they select the application rows that
                            // receive a CreditTransfer entry.
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, dr[TableDefinitions.CardTd._ISS_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._CD_ID, dr[TableDefinitions.CardTd._CD_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardsXUsersXApplicationsTd._CRD_SNR, dr[TableDefinitions.CardTd._CRD_SNR.Name].ToString());

                            lRes.Trace("Consultar CardXUsersXApplications...");
                            // ReturnObject is used directly as the table. A null would throw
                            // NullReferenceException at Select, which the outer catch records.
                            DataTable lDtCxUxA = (DataTable)CardsXUsersXApplicationsBr.ReturnCardsXUsersXApplicationsToTransferCredit(pDataBase, lColumnsOrig, pValuesDest).ReturnObject;

                            // Only application rows whose APP_ID equals this line's APP_ID are
                            // kept. The value goes into the filter without quotes, so for an
                            // APP_ID of 12 the expression reads APP_ID = 12.
                            foreach (DataRow dr2 in lDtCxUxA.Select(TableDefinitions.CardAccountTd._APP_ID.Name + " = " + lAPP_ID))
                            {
                                lColumnsDest = new DataFieldCollection();
                                lRes.Trace("Inserir CreditTransferTd " + dr[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name].ToString() + "...");
                                // Rows from this path use CTS_CODE S, CTT_ID 2 and the times-100
                                // amount, where whole-card transfers use W, 1 and 0. Origin user,
                                // CI and sequence come from the application row; destination user
                                // and CI come from the destination card.
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CTS_CODE, "S");
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CTT_ID, 2);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._USR_ID_ORIG, dr2[TableDefinitions.CardsXUsersXApplicationsTd._USR_ID.Name]);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CI_ID_ORIG, dr2[TableDefinitions.CardsXUsersXApplicationsTd._CI_ID.Name]);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._APP_ISS_ID_ORIG, dr2[TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._APP_ID_ORIG, dr2[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CIAPP_SEQNBR_ORIG, dr2[TableDefinitions.CardsXUsersXApplicationsTd._CIAPP_SEQNBR.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._USR_ID_DST, pValuesDest[TableDefinitions.CardTd._USR_ID]);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CI_ID_DST, pValuesDest[TableDefinitions.CardTd._CI_ID]);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._APP_ISS_ID_DST, dr2[TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._APP_ID_DST, dr2[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name].ToString());
                                // CIAPP_SEQNBR_DEST must be a column of the rows returned by the
                                // transfer lookup, or the indexer throws ArgumentException.
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CIAPP_SEQNBR_DST, dr2["CIAPP_SEQNBR_DEST"].ToString());
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CT_TRANSFERDATE, pDtStartProcess);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CT_EFFECTDATE, pDtStartProcess);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CT_TRANSFERVALUE, lCAC_TRANVALUE);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CT_TRANSFERSTATUS, 0);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CT_REGDATE, pDtStartProcess);
                                lColumnsDest.Add(TableDefinitions.CreditTransferTd._CT_REGUSER, pRegUser);

                                lRes.ChildOperationResults.Add(CreditTransferDo.Insert(pDataBase, pTransaction, lColumnsDest));

                                if (!lRes.IsValid)
                                {
                                    lRes.AddErrorMessage(String.Format("Erro no Update na tabela {0}.", TableDefinitions.CreditTransferTd.TableName));
                                    return lRes;
                                }

                            }

                            // Queued debit for the provider account. Its RPAD_TRANID is set only
                            // after the loop, from the reserved block. The amount here is
                            // ROD_AMOUNT unscaled, the same unit as lValor and the credit.
                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._PRV_ID, pPrvId_Dest);
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_AMOUNT, dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString());
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_DC, "D");
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_DATE, pDtStartProcess);
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_ROMTRANID, lROM_TRANID_D);
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_REGUSER, pRegUser);
                            lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_REGDATE, pDtStartProcess);

                            // lValor adds the raw ROD_AMOUNT, not the times-100 figure used for
                            // CardAccount and CreditTransfer, so a line of 7.25 adds 7.25.
                            lValor += decimal.Parse(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name].ToString());
                            lRpadList.Add(lColumnsDest);

                            lRes.Trace("Atualizar RechargeOrderDt origem...");

                            // The origin line is identified by its full key and given ROD_STATUS
                            // 5; the key and the new status are sent together in one collection.
                            lColumnsOrig = new DataFieldCollection();
                            lColumnsOrig.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, dr[TableDefinitions.RechargeOrderDtTd._PRV_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, dr[TableDefinitions.RechargeOrderDtTd._ROM_TRANID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, dr[TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR, dr[TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, "5");

                            lRes.ChildOperationResults.Add(RechargeOrderDtDo.Update(null, pTransaction, lColumnsOrig));

                            if (!lRes.IsValid)
                            {
                                lRes.AddErrorMessage(String.Format("Erro no Update na tabela {0}.", TableDefinitions.RechargeOrderDtTd.TableName));
                                return lRes;
                            }

                            lRes.Trace("Update CardAccount Origem dos pedidos transferidos...");
                            // CardAccount entries keyed by the origin line's own key are set to
                            // status C. The earlier update matched on the line's ROD_LNK* link
                            // columns instead.
                            lColumnsOrig = new DataFieldCollection();
                            lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY1, dr[TableDefinitions.RechargeOrderDtTd._PRV_ID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY2, dr[TableDefinitions.RechargeOrderDtTd._ROM_TRANID.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY3, dr[TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR.Name].ToString());
                            lColumnsOrig.Add(TableDefinitions.CardAccountTd._CAC_KEY4, dr[TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR.Name].ToString());

                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.CardAccountTd._CAC_STATUS, "C");

                            lRes.ChildOperationResults.Add(CardAccountDo.Update(null, pTransaction, lColumnsDest, lColumnsOrig));

                            if (!lRes.IsValid)
                            {
                                lRes.AddErrorMessage(String.Format("Erro no Update na tabela {0} origem CAC_STATUS = 'C'.", TableDefinitions.CardAccountTd.TableName));
                                return lRes;
                            }

                            lResComp = null;
                        }
                        else
                        {
                            if (lDr[TableDefinitions.RechargeOrderMtTd._ROM_STATUS.Name].ToString() == "N"
                                && lDr[TableDefinitions.RechargeOrderMtTd._ROM_RECSTAT.Name].ToString() == "A")
                            {
                                lRes.Trace("Atualizar RechargeOrderDt origem...");

                                lColumnsDest = new DataFieldCollection();
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, dr[TableDefinitions.RechargeOrderDtTd._PRV_ID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, dr[TableDefinitions.RechargeOrderDtTd._ROM_TRANID.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, dr[TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR, dr[TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR.Name].ToString());
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, pValuesDest[TableDefinitions.CardTd._ISS_ID]);
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, pValuesDest[TableDefinitions.CardTd._CD_ID]);
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, pValuesDest[TableDefinitions.CardTd._CRD_SNR]);
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._APP_ISS_ID, dr["APP_ISS_ID_DEST"]);
                                lColumnsDest.Add(TableDefinitions.RechargeOrderDtTd._APP_ID, dr[TableDefinitions.CardAccountTd._APP_ID.Name].ToString());
                            }
                        }
                    }

                    lRecInc++;
                }
                
                // Reached only when the loop finishes without returning early. An invalid result
                // at this point stops the method before any provider-account booking.
                if (!lRes.IsValid)
                    return lRes;

                // Provider bookings happen only if at least one line went through the R/Q branch;
                // with none, no ids are reserved.
                if (lRpadList.Count > 0)
                {
                    lRes.Trace("RechargeProviderAccountDt: Inclusao de debitos e creditos .");
                    // Requests lRpadList.Count + 1 transaction ids for the destination provider,
                    // one for the credit and one per queued debit. When the call is not valid, the
                    // booking block is skipped and lResComp is not attached to lRes.
                    lResComp = RechargeProviderAccountMtBr.ReturnRPAM_NXTTRANIDFromRechargeProviderAccountMtUpdated(pDataBase, pTransaction, pPrvId_Dest, lRpadList.Count + 1, lValor, lValor);

                    if (lResComp.IsValid)
                    {
                        // ReturnObject is unboxed as decimal, so it must hold a boxed decimal; any
                        // other type throws InvalidCastException into the outer catch. Subtracting
                        // the debit count treats the value as the last id of the block. Example:
                        // with 3 debits and a returned 110, the credit gets 107 and the debits get
                        // 108, 109 and 110.
                        decimal TranId = (decimal)lResComp.ReturnObject;
                        TranId -= lRpadList.Count;

                        lRes.Trace("RechargeProviderAccountDt: Inserir Credito...");
                        lColumnsDest = new DataFieldCollection();
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._PRV_ID, pPrvId_Dest);
                        // The single credit carries the sum of all queued debit amounts, so the
                        // credit equals the debits booked for this transfer.
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_AMOUNT, lValor);
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_DC, "C");
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_DATE, pDtStartProcess);
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_TRANID, TranId);
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_REGUSER, pRegUser);
                        lColumnsDest.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_REGDATE, pDtStartProcess);

                        lRes.ChildOperationResults.Add(RechargeProviderAccountDtDo.Insert(pTransaction, lColumnsDest));

                        if (!lRes.IsValid)
                            return lRes;

                        // Every booking, credit or debit, gets a payment-details row with the same
                        // PRV_ID and RPAD_TRANID, PD_CODE 1, PM_CODE 1 and a fixed text.
                        lRes.Trace("RechargeProviderPaymentDetails: Inserir Credito...");
                        lColumnsDest = new DataFieldCollection();
                        lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._PRV_ID, pPrvId_Dest);
                        lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._RPAD_TRANID, TranId);
                        lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._PD_CODE, "1");
                        lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._PM_CODE, "1");
                        lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._RPPD_DATA, "TRANFERENCIA ZALRITRO");

                        lRes.ChildOperationResults.Add(RechargeProviderPaymentDetailsDo.Insert(pTransaction, lColumnsDest));

                        if (!lRes.IsValid)
                            return lRes;

                        // Debits are numbered in the order their origin rows were processed, each
                        // id one above the previous. pk is updated in place with its RPAD_TRANID
                        // just before insertion.
                        foreach (DataFieldCollection pk in lRpadList)
                        {
                            lRes.Trace("RechargeProviderAccountDt: Inserir Debito...");
                            TranId++;
                            pk.Add(TableDefinitions.RechargeProviderAccountDtTd._RPAD_TRANID, TranId);
                            lRes.ChildOperationResults.Add(RechargeProviderAccountDtDo.Insert(pTransaction, pk));

                            if (!lRes.IsValid)
                                return lRes;

                            lRes.Trace("RechargeProviderPaymentDetails: Inserir Debito...");
                            lColumnsDest = new DataFieldCollection();
                            lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._PRV_ID, pPrvId_Dest);
                            lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._RPAD_TRANID, TranId);
                            lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._PD_CODE, "1");
                            lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._PM_CODE, "1");
                            lColumnsDest.Add(TableDefinitions.RechargeProviderPaymentDetailsTd._RPPD_DATA, "TRANFERENCIA ZALRITRO");

                            lRes.ChildOperationResults.Add(RechargeProviderPaymentDetailsDo.Insert(pTransaction, lColumnsDest));

                            // A failed payment-details insert leaves the loop with break, so the
                            // end trace is still written before lRes is returned. A failed debit
                            // insert returns at once.
                            if (!lRes.IsValid)
                                break;
                        }
                    }
                }

                lRes.Trace("CreditTransferBr: Fim do processamento da tranferencia de pedido parcial.");
            }
            catch (Exception ex)
            {
                // Exceptions from anywhere in the loop or the bookings land here, including parse,
                // cast and index errors. The child results gathered so far are kept.
                lRes.OperationException = new SerializableException(ex);
            }
            return lRes;
        }

        /// <summary>
        /// Records a whole-card transfer without moving order lines: one CreditTransfer row per
        /// application row that the transfer lookup returns for the two cards. pValuesOrig and
        /// pValuesDest must hold CardTd keys including USR_ID and CI_ID, which become the origin
        /// and destination user and CI.
        /// </summary>
        public static OperationResult TransferOrderTotal(DataBase pDataBase,
                                            Transaction pTransaction,
                                            DataFieldCollection pValuesOrig,
                                            DataFieldCollection pValuesDest,
                                            DateTime pDtStartProcess,
                                            string pRegUser)
        {
            OperationResult lRes = new OperationResult();
            try
            {
                DataFieldCollection lColumns;
                


                lRes.Trace("Consultar RechargeOrderDt...");

                lRes.Trace("Consultar CardXUsersXApplications...");
                // The lookup goes through pDataBase and its ReturnObject is cast to DataTable. A
                // null throws on Rows and the catch records it; an empty table inserts nothing and
                // returns a result with no children.
                DataTable lDtCxUxA = (DataTable)CardsXUsersXApplicationsBr.ReturnCardsXUsersXApplicationsToTransferCredit(pDataBase, pValuesOrig, pValuesDest).ReturnObject;

                foreach (DataRow dr in lDtCxUxA.Rows)
                {
                    lColumns = new DataFieldCollection();
                    lRes.Trace("Inserir CreditTransferTd " + dr[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name].ToString() + "...");
                    // These rows get CTS_CODE W, CTT_ID 1, a transfer value of 0 and no effect
                    // date. Application issuer and id are the same on both sides; only the CIAPP
                    // sequence differs, taken from CIAPP_SEQNBR and CIAPP_SEQNBR_DEST.
                    lColumns.Add(TableDefinitions.CreditTransferTd._CTS_CODE, "W");
                    lColumns.Add(TableDefinitions.CreditTransferTd._CTT_ID, 1);
                    lColumns.Add(TableDefinitions.CreditTransferTd._USR_ID_ORIG, pValuesOrig[TableDefinitions.CardTd._USR_ID]);
                    lColumns.Add(TableDefinitions.CreditTransferTd._CI_ID_ORIG, pValuesOrig[TableDefinitions.CardTd._CI_ID]);
                    lColumns.Add(TableDefinitions.CreditTransferTd._APP_ISS_ID_ORIG, dr[TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID.Name].ToString());
                    lColumns.Add(TableDefinitions.CreditTransferTd._APP_ID_ORIG, dr[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name].ToString());
                    lColumns.Add(TableDefinitions.CreditTransferTd._CIAPP_SEQNBR_ORIG, dr[TableDefinitions.CardsXUsersXApplicationsTd._CIAPP_SEQNBR.Name].ToString());
                    lColumns.Add(TableDefinitions.CreditTransferTd._USR_ID_DST, pValuesDest[TableDefinitions.CardTd._USR_ID]);
                    lColumns.Add(TableDefinitions.CreditTransferTd._CI_ID_DST, pValuesDest[TableDefinitions.CardTd._CI_ID]);
                    lColumns.Add(TableDefinitions.CreditTransferTd._APP_ISS_ID_DST, dr[TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID.Name].ToString());
                    lColumns.Add(TableDefinitions.CreditTransferTd._APP_ID_DST, dr[TableDefinitions.CardsXUsersXApplicationsTd._APP_ID.Name].ToString());
                    lColumns.Add(TableDefinitions.CreditTransferTd._CIAPP_SEQNBR_DST, dr["CIAPP_SEQNBR_DEST"].ToString());
                    lColumns.Add(TableDefinitions.CreditTransferTd._CT_TRANSFERDATE, pDtStartProcess);
                    lColumns.Add(TableDefinitions.CreditTransferTd._CT_TRANSFERVALUE, 0);
                    lColumns.Add(TableDefinitions.CreditTransferTd._CT_TRANSFERSTATUS, 0);
                    lColumns.Add(TableDefinitions.CreditTransferTd._CT_REGDATE, pDtStartProcess);
                    lColumns.Add(TableDefinitions.CreditTransferTd._CT_REGUSER, pRegUser);

                    lRes.ChildOperationResults.Add(CreditTransferDo.Insert(pDataBase,
                                                                            pTransaction,
                                                                            lColumns));
                    // The first failed insert ends the loop. Rows already inserted stay on the
                    // transaction, and the result is returned with all its children.
                    if (!lRes.IsValid)
                        break;

                }
            }
            catch (Exception ex)
            {
                lRes.OperationException = new SerializableException(ex);
            }
            return lRes;
        }
    }
}
