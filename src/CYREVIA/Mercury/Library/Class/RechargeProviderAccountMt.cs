/*
 * Keeps one summary row per provider in RECHARGEPROVIDERACCOUNTMT, holding total debit, total
 * credit, balance and last transaction id, and logs every movement against it. The constructors
 * make sure that row exists, inserting a zeroed one through Add when the count is zero, and load
 * its values into the fields. Each Debit and Credit overload divides the amount by 100 and takes a
 * new transaction id for the provider. It then inserts a RECHARGEPROVIDERACCOUNTDT row flagged D
 * or C, re-reads the totals, writes them back with the new id, and inserts a
 * RECHARGEPROVIDERPAYMENTDETAILS row under the same id. Overloads without a Transaction open,
 * commit and roll back their own, while those that take one leave commit and rollback to the
 * caller. The members at the end change a payment's PM_CODE and check or total the credits
 * recorded for an order or a recharge.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Permite selecionar, inserir e alterar registros na tabela RechargeProviderAccountMt
    /// </summary>
    public sealed class RechargeProviderAccountMt : Base.Object
    {
        // Consultas SQL
        private const String QUERYCOUNT = "SELECT COUNT(1) " +
                                          " FROM RECHARGEPROVIDERACCOUNTMT" +
                                          " WHERE PRV_ID = >>PRV_ID";

        /// <summary>
        /// Reads every column the constructors copy into the instance fields, including the last
        /// transaction id.
        /// </summary>
        private const String QUERYROW = "SELECT PRV_ID, RPAM_DEBIT, RPAM_CREDIT, RPAM_SALDO, RPAM_NXTTRANID" +
                                        " FROM RECHARGEPROVIDERACCOUNTMT" +
                                        " WHERE PRV_ID = >>PRV_ID";

        /// <summary>
        /// Re-read inside each movement's transaction, so the new totals are computed from the
        /// stored values and not from the fields loaded at construction.
        /// </summary>
        private const String QUERYSALDO = "SELECT RPAM_DEBIT, RPAM_CREDIT, RPAM_SALDO" +
                                          " FROM RECHARGEPROVIDERACCOUNTMT" +
                                          " WHERE PRV_ID = >>PRV_ID";

        /// <summary>
        /// Both queries find debit rows (RPAD_DC = 'D') of a provider that also have a
        /// payment-details row. The first matches on the order id RPAD_ODID and is used by
        /// UpdatePMCodeByOdId. The second matches on the recharge id RPAD_ROMTRANID and also
        /// returns the current PM_CODE.
        /// </summary>
        public const string gQueryUpdatePMCodeByOdId = @"SELECT
                                                        RPAD.RPAD_TRANID, RPAD.PRV_ID
                                                    FROM
                                                        RECHARGEPROVIDERACCOUNTDT RPAD INNER JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD ON RPPD.RPAD_TRANID = RPAD.RPAD_TRANID AND RPAD.PRV_ID = RPPD.PRV_ID
                                                    WHERE
                                                        RPAD.PRV_ID = >>PRV_ID
                                                    AND
                                                        RPAD.RPAD_ODID = >>RPAD_ODID
                                                        AND RPAD.RPAD_DC = 'D'",
                              gQueryUpdatePMCodeByRomTranId = @"SELECT
                                                        RPAD.RPAD_TRANID, RPAD.PRV_ID, RPPD.PM_CODE
                                                    FROM
                                                        RECHARGEPROVIDERACCOUNTDT RPAD INNER JOIN RECHARGEPROVIDERPAYMENTDETAILS RPPD ON RPPD.RPAD_TRANID = RPAD.RPAD_TRANID AND RPAD.PRV_ID = RPPD.PRV_ID
                                                                                    
                                                    WHERE
                                                        RPAD.PRV_ID = >>PRV_ID
                                                    AND
                                                        RPAD.RPAD_ROMTRANID = >>RPAD_ROMTRANID
                                                        AND RPAD.RPAD_DC = 'D'";

        #region required properties

        /// <summary>
        /// Provider key. Every command the instance runs filters on this value, except the methods
        /// that take their own provider parameter.
        /// </summary>
        private Decimal _PRV_ID;
        /// <summary>
        /// The debit, credit and balance fields are set only by the constructors. Debit and Credit
        /// change the database columns but never these fields.
        /// </summary>
        private Decimal _RPAM_DEBIT;
        private Decimal _RPAM_CREDIT;
        private Decimal _RPAM_SALDO;
        /// <summary>
        /// Each Debit and Credit overload replaces this with the transaction id it allocates and
        /// stores it back into RPAM_NXTTRANID on the summary row.
        /// </summary>
        private Decimal _RPAM_NXTTRANID;

        #endregion

        #region optional properties

        /// <summary>
        /// Read and written only through the lTotalDe property. Nothing in this class gives it a
        /// value or uses it in a query.
        /// </summary>
        private Decimal _lTotalDe;

        #endregion

        /// <summary>
        /// Returns the balance as it was loaded at construction. A Debit or Credit on the same
        /// instance does not change it, so a fresh instance is needed to see the balance after a
        /// movement.
        /// </summary>
        public decimal SALDO
        {
            get { return this._RPAM_SALDO; }
        }

        /// <summary>
        /// Plain holder that has no effect on any query or command in this class.
        /// </summary>
        public decimal lTotalDe
        {
            get { return this._lTotalDe; }
            set { this._lTotalDe = value; }
        }

        /// <summary>
        /// Each query here gets its own database object from DataBase.Instance and runs outside any
        /// transaction. The row for the provider is therefore created and committed, if missing,
        /// before the load below reads it.
        /// </summary>
        public RechargeProviderAccountMt(decimal pPRV_ID)
        {
            SelectCommand lCommand = new SelectCommand(QUERYCOUNT);
            lCommand.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);

            Object lResult = lCommand.ReturnScalar(DataBase.Instance.CreateDatabase());

            // The count is compared as text. A count of 1 gives "1" and skips the insert, and only
            // an exact "0" triggers Add.
            if (lResult.ToString() == "0")
            {
                // Add commits in its own transaction, so the zeroed row is stored even if anything
                // later in this constructor throws.
                Add(pPRV_ID);
            }

            lCommand = new SelectCommand(QUERYROW);
            lCommand.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);

            // Keeps the loaded row in the inherited Row property. The transaction-based
            // constructor does not set Row.
            this.Row = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this._PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
            // A NULL column loads as 0, so a row stored with a NULL balance reads as a balance of
            // 0. PRV_ID is converted without that guard.
            this._RPAM_DEBIT = Row["RPAM_DEBIT"] != DBNull.Value ? Convert.ToDecimal(Row["RPAM_DEBIT"]) : 0;
            this._RPAM_CREDIT = Row["RPAM_CREDIT"] != DBNull.Value ? Convert.ToDecimal(Row["RPAM_CREDIT"]) : 0;
            this._RPAM_SALDO = Row["RPAM_SALDO"] != DBNull.Value ? Convert.ToDecimal(Row["RPAM_SALDO"]) : 0;
            this._RPAM_NXTTRANID = Row["RPAM_NXTTRANID"] != DBNull.Value ? Convert.ToDecimal(Row["RPAM_NXTTRANID"]) : 0;
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="pTransaction"></param>
        public RechargeProviderAccountMt(decimal pPRV_ID, Transaction pTransaction)
        {
            // The count and the load run inside the caller's transaction. Add, however, still
            // opens and commits its own separate transaction, so the inserted summary row does not
            // depend on whether pTransaction later commits or rolls back.
            SelectCommand lCommand = new SelectCommand(QUERYCOUNT);
            lCommand.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);

            Object lResult = lCommand.ReturnScalar(pTransaction);

            if (lResult.ToString() == "0")
            {
                Add(pPRV_ID);
            }

            lCommand = new SelectCommand(QUERYROW);
            lCommand.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);

            // The row is read into a local variable and copied into the fields directly, and the
            // inherited Row property is left as it was.
            DataRow lOperatorAccountMt = lCommand.ReturnDataRow(pTransaction);

            this._PRV_ID = Convert.ToDecimal(lOperatorAccountMt["PRV_ID"]);
            this._RPAM_DEBIT = lOperatorAccountMt["RPAM_DEBIT"] != DBNull.Value ? Convert.ToDecimal(lOperatorAccountMt["RPAM_DEBIT"]) : 0;
            this._RPAM_CREDIT = lOperatorAccountMt["RPAM_CREDIT"] != DBNull.Value ? Convert.ToDecimal(lOperatorAccountMt["RPAM_CREDIT"]) : 0;
            this._RPAM_SALDO = lOperatorAccountMt["RPAM_SALDO"] != DBNull.Value ? Convert.ToDecimal(lOperatorAccountMt["RPAM_SALDO"]) : 0;
            this._RPAM_NXTTRANID = lOperatorAccountMt["RPAM_NXTTRANID"] != DBNull.Value ? Convert.ToDecimal(lOperatorAccountMt["RPAM_NXTTRANID"]) : 0;
        }
        
        /// <summary>
        /// Inserts a summary row for the provider with every total and the transaction counter at
        /// zero. It is committed in a transaction of its own.
        /// </summary>
        public void Add(decimal pPRV_ID)
        {
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTMT");

                lCommand.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
                lCommand.Fields.Add("RPAM_REGDATE", DateTime.Now, ItemType.Date);
                // The register user is the fixed text "PRV", not a caller-supplied value.
                lCommand.Fields.Add("RPAM_REGUSER", "PRV", ItemType.Varchar);
                lCommand.Fields.Add("RPAM_DEBIT", 0, ItemType.Number);
                lCommand.Fields.Add("RPAM_CREDIT", 0, ItemType.Number);
                lCommand.Fields.Add("RPAM_SALDO", 0, ItemType.Number);
                lCommand.Fields.Add("RPAM_NXTTRANID", 0, ItemType.Number);

                // Runs the insert inside the local transaction, so the commit below applies only
                // to this row.
                lCommand.Execute(lTransaction);

                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Undoes the insert before the error is wrapped with a message and the original
                // exception as its inner exception.
                lTransaction.Rollback();

                throw new Exception("Erro ao inserir uma conta para um provider", ex);
            }
        }

        /// <summary>
        /// Debit inside the caller's transaction, linked to a recharge order that it also marks as
        /// paid. The amount arrives in hundredths, so 1250 becomes 12.50. Any failure is wrapped in
        /// a new exception with no rollback here, because the caller owns pTransaction.
        /// </summary>
        public void Debit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal pRPAD_ROMTRANID)
        {
            // Every Debit and Credit overload applies this division. Callers pass an integer-like
            // count of hundredths, and the stored value is in whole units.
            pAMOUNT = pAMOUNT / 100;

            try
            {
                List<DBItem> lCountParam = new List<DBItem>();
                lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

                // Gets the next RPAM_NXTTRANID for this provider's summary row within
                // pTransaction. The detail row and the payment-details row share this id, and the
                // update below stores it back so the next movement moves on from it.
                decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", pTransaction, lCountParam);
                this._RPAM_NXTTRANID = lNewTransactionId;

                InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

                lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
                lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
                // "D" marks a debit. The total queries at the end sum RPAD_AMOUNT separately for
                // "C" and "D".
                lCommand.Fields.Add("RPAD_DC", "D", ItemType.Varchar);
                lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);
                lCommand.Fields.Add("RPAD_DATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);
                // Links the movement to the recharge order, which is what
                // gQueryTotalCredit_Recharge and gQueryUpdatePMCodeByRomTranId join on.
                lCommand.Fields.Add("RPAD_ROMTRANID", pRPAD_ROMTRANID, ItemType.Number);
                lCommand.Execute(pTransaction);

                List<DBItem> lSeqNbrParams = new List<DBItem>();

                lSeqNbrParams.Add(new DBItem("PRV_ID", this._PRV_ID, ItemType.Number));
                lSeqNbrParams.Add(new DBItem("ROM_TRANID", pRPAD_ROMTRANID, ItemType.Number));

                // The sequence number is computed for this provider and recharge id within
                // pTransaction. One is then subtracted from it, and the result is used to build
                // the Order. Unlike the nullable-id overload, this one does not raise SequenceID
                // back before Order.Update.
                decimal lNewSeqNbr = Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", pTransaction, lSeqNbrParams);

                lNewSeqNbr--;

                Order lOrder = new Order(this._PRV_ID, pRPAD_ROMTRANID, lNewSeqNbr);

                // Reading the SP_DTPAYMENT setting may fail. Any exception is swallowed and the
                // value stays empty, and then MemoDate is left untouched. Only the exact text "1"
                // sets MemoDate to now.
                string lSPDTPayment = string.Empty;
                try
                {
                    lSPDTPayment = Settings.ReturnSPValue("SP_DTPAYMENT");
                }
                catch { }

                if (lSPDTPayment == "1")
                {
                    lOrder.MemoDate = DateTime.Now;
                }

                // The order is set to paid in the same transaction as the account movement, so
                // both are kept or undone together by the caller.
                Order.Update(pTransaction, lOrder, pREGUSER, OrderStatusType.Pay);

                SelectCommand lSelect = new SelectCommand(QUERYSALDO);
                lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

                DataRow lRow = lSelect.ReturnDataRow(pTransaction);

                // The stored values are converted without a DBNull check. With a stored debit of
                // 40.00, a balance of 100.00 and an amount of 12.50, the update writes a debit of
                // 52.50 and a balance of 87.50.
                decimal DEBITATUAL = Convert.ToDecimal(lRow["RPAM_DEBIT"]);
                decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
                decimal CSALDO = SALDOATUAL - pAMOUNT;

                UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

                lUpdate.Fields.Add("RPAM_DEBIT", DEBITATUAL + pAMOUNT, ItemType.Number);
                lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
                // Persists the id allocated above, so the summary row always holds the id of the
                // last movement recorded.
                lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);

                // Restricts the update to this provider's summary row.
                lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID ";

                lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

                lUpdate.Execute(pTransaction);

                // Records how the movement was paid: PM_CODE, PD_CODE and RPPD_DATA, under the
                // same provider and transaction id as the detail row.
                InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

                lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
                lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
                lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
                lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
                lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

                lDetail.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                // Wraps every failure with the message and the original as the inner exception.
                // Nothing is rolled back here.
                throw new Exception("Erro ao inserir um debito para um provider", ex);
            }
        }

        /// <summary>
        /// Runs the transactional overload above inside a new transaction. It commits only if all
        /// steps succeed, and otherwise rolls back and rethrows the exception the inner overload
        /// already wrapped.
        /// </summary>
        public void Debit(decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal pRPAD_ROMTRANID)
        {
            Transaction lTransaction = null;

            try
            {
                lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                Debit(lTransaction, pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, pRPAD_ROMTRANID);

                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The check covers the case where creating the Transaction itself threw, leaving
                // nothing to roll back.
                if (lTransaction != null)
                    lTransaction.Rollback();

                throw ex;
            }
        }

        /// <summary>
        /// Converts the recharge id to a nullable value and passes no order id, so only
        /// RPAD_ROMTRANID is linked. pUpdateOrderStatus decides whether the order is marked as
        /// paid.
        /// </summary>
        public void Debit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal pRPAD_ROMTRANID, bool pUpdateOrderStatus)
        {
            Debit(pTransaction, pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, (decimal?)pRPAD_ROMTRANID, null, pUpdateOrderStatus);
        }

        /// <summary>
        /// As the overload above, with the order-status flag before the order id (bank return file).
        /// </summary>
        public void Debit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal? pRPAD_ROMTRANID, bool pUpdateOrderStatus, decimal? pRPAD_ODID)
        {
            // Only reorders the arguments. The two overloads differ by where the bool sits, so a
            // call with the flag before the order id lands here and is forwarded with the flag
            // last.
            Debit(pTransaction, pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, pRPAD_ROMTRANID, pRPAD_ODID, pUpdateOrderStatus);
        }
        public void Debit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal? pRPAD_ROMTRANID, decimal? pRPAD_ODID, bool pUpdateOrderStatus)
        {
            // Fills RPAD_DATE with the current time, making the movement date equal to the
            // registration date.
            Debit(pTransaction, pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, pRPAD_ROMTRANID, pRPAD_ODID, pUpdateOrderStatus, DateTime.Now);
        }

        /// <summary>
        /// Main debit overload inside the caller's transaction. It has no catch, so failures reach
        /// the caller unwrapped and the caller decides to roll back. The recharge and order links
        /// are optional, and the order status changes only when asked.
        /// </summary>
        public void Debit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal? pRPAD_ROMTRANID, decimal? pRPAD_ODID, bool pUpdateOrderStatus, DateTime pRPAD_DATE)
        {
            pAMOUNT = pAMOUNT / 100;

            List<DBItem> lCountParam = new List<DBItem>();

            lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

            decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", pTransaction, lCountParam);

            this._RPAM_NXTTRANID = lNewTransactionId;

            InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

            lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
            lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
            lCommand.Fields.Add("RPAD_DC", "D", ItemType.Varchar);
            lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);
            // RPAD_DATE comes from the caller while RPAD_REGDATE is always now, so a back-dated
            // movement still records when it was registered.
            lCommand.Fields.Add("RPAD_DATE", pRPAD_DATE, ItemType.Date);
            lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
            lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);
            // A null recharge id or order id is not sent at all, so that column gets whatever the
            // table provides for an omitted column.
            if (pRPAD_ROMTRANID.HasValue)
                lCommand.Fields.Add("RPAD_ROMTRANID", pRPAD_ROMTRANID, ItemType.Number);
            if (pRPAD_ODID.HasValue)
                lCommand.Fields.Add("RPAD_ODID", pRPAD_ODID, ItemType.Number);

            lCommand.Execute(pTransaction);

            // Both conditions are needed: without a recharge id there is no order to look up,
            // whatever the flag says.
            if (pUpdateOrderStatus && pRPAD_ROMTRANID.HasValue)
            {
                List<DBItem> lSeqNbrParams = new List<DBItem>();

                lSeqNbrParams.Add(new DBItem("PRV_ID", this._PRV_ID, ItemType.Number));
                lSeqNbrParams.Add(new DBItem("ROM_TRANID", pRPAD_ROMTRANID, ItemType.Number));

                // Worked case: if NextValue returns 5, the Order is loaded with sequence 4, then
                // SequenceID is set back to 5 before Order.Update is called.
                decimal lNewSeqNbr = Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", pTransaction, lSeqNbrParams);

                lNewSeqNbr--;

                Order lOrder = new Order(this._PRV_ID, Convert.ToDecimal(pRPAD_ROMTRANID), lNewSeqNbr);

                lNewSeqNbr++;

                lOrder.SequenceID = lNewSeqNbr;

                Order.Update(pTransaction, lOrder, pREGUSER, OrderStatusType.Pay);
            }

            // The balance is read after the detail insert and the optional order update, all in
            // pTransaction. The arithmetic matches the other debit overloads: debit plus the
            // amount, balance minus the amount.
            SelectCommand lSelect = new SelectCommand(QUERYSALDO);
            lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

            DataRow lRow = lSelect.ReturnDataRow(pTransaction);

            decimal DEBITATUAL = Convert.ToDecimal(lRow["RPAM_DEBIT"]);
            decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
            decimal CSALDO = SALDOATUAL - pAMOUNT;

            UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

            lUpdate.Fields.Add("RPAM_DEBIT", DEBITATUAL + pAMOUNT, ItemType.Number);
            lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
            // Stores the new transaction id in the summary row, so the next NextValue call for
            // this provider moves on from it.
            lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);

            // Only this provider's summary row is updated.
            lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";

            lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

            lUpdate.Execute(pTransaction);

            // The payment-details row shares the provider and transaction id of the detail row
            // inserted above.
            InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

            lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
            lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
            lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
            lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
            lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

            lDetail.Execute(pTransaction);
        }

        /// <summary>
        /// Debit in its own transaction with no recharge or order link. RPAD_ROMTRANID is not
        /// written and no order status changes.
        /// </summary>
        public void Debit(decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA)
        {
            pAMOUNT = pAMOUNT / 100;

            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                List<DBItem> lCountParam = new List<DBItem>();
                lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

                // Allocated inside the local transaction, so a rollback below also discards the
                // write of the new id to the summary row.
                decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", lTransaction, lCountParam);
                this._RPAM_NXTTRANID = lNewTransactionId;

                InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

                lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
                lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
                lCommand.Fields.Add("RPAD_DC", "D", ItemType.Varchar);
                lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);
                lCommand.Fields.Add("RPAD_DATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);

                lCommand.Execute(lTransaction);

                // Balance arithmetic as in the other debits. An amount of 500 hundredths (5.00) on
                // a balance of 20.00 leaves 15.00.
                SelectCommand lSelect = new SelectCommand(QUERYSALDO);
                lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

                DataRow lRow = lSelect.ReturnDataRow(lTransaction);

                decimal DEBITATUAL = Convert.ToDecimal(lRow["RPAM_DEBIT"]);
                decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
                decimal CSALDO = SALDOATUAL - pAMOUNT;

                UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

                lUpdate.Fields.Add("RPAM_DEBIT", DEBITATUAL + pAMOUNT, ItemType.Number);
                lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
                lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);

                lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";

                lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

                lUpdate.Execute(lTransaction);

                InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

                lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
                lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
                lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
                lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
                lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

                lDetail.Execute(lTransaction);

                // Commits only after the detail row, the summary update and the payment details
                // have all run.
                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Undoes every statement of this debit before the wrapped exception is thrown.
                lTransaction.Rollback();

                throw new Exception("Erro ao inserir um debito para um provider", ex);
            }
        }

        /// <summary>
        /// Same steps as the overload above but inside the caller's transaction. There is no catch
        /// and no commit, so the caller must commit or roll back.
        /// </summary>
        public void Debit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA)
        {
            pAMOUNT = pAMOUNT / 100;

            List<DBItem> lCountParam = new List<DBItem>();

            lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

            // The id is taken within pTransaction and stored in the instance field, which the
            // inserts and the update below read.
            decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", pTransaction, lCountParam);
            this._RPAM_NXTTRANID = lNewTransactionId;

            InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

            lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
            lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
            lCommand.Fields.Add("RPAD_DC", "D", ItemType.Varchar);
            lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);
            lCommand.Fields.Add("RPAD_DATE", DateTime.Now, ItemType.Date);
            lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
            lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);

            lCommand.Execute(pTransaction);

            SelectCommand lSelect = new SelectCommand(QUERYSALDO);
            lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

            // Reads the totals through pTransaction, so it sees any earlier movements already made
            // in the same uncommitted transaction.
            DataRow lRow = lSelect.ReturnDataRow(pTransaction);

            decimal DEBITATUAL = Convert.ToDecimal(lRow["RPAM_DEBIT"]);
            decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
            decimal CSALDO = SALDOATUAL - pAMOUNT;

            UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

            lUpdate.Fields.Add("RPAM_DEBIT", DEBITATUAL + pAMOUNT, ItemType.Number);
            lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
            lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);

            lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";

            lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

            lUpdate.Execute(pTransaction);

            InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

            lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
            lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
            lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
            lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
            lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

            lDetail.Execute(pTransaction);
        }

        /// <summary>
        /// Insere um crédito para o provider
        /// </summary>
        /// <param name="pAMOUNT">Valor total</param>
        /// <param name="pREGUSER"></param>
        /// <param name="pPM_CODE"></param>
        /// <param name="pPD_CODE"></param>
        /// <param name="pRPPD_DATA"></param>
        /// <returns>Id da transação</returns>
        public decimal Credit(decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA)
        {
            // Credit in its own transaction, with no recharge or order link and no ISS deduction.
            // It returns the new transaction id only after the commit succeeds.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                //B2-2394 - Calcular o valor do Credito conforme GT 
                pAMOUNT = (pAMOUNT / 100);

                // Filters NextValue to this provider, so each provider's transaction ids advance
                // on their own.
                List<DBItem> lCountParam = new List<DBItem>();
                lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

                decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", lTransaction, lCountParam);
                this._RPAM_NXTTRANID = lNewTransactionId;

                InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

                lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
                lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
                // "C" marks a credit. gQueryCreditDone_Order and gQueryCreditDone_Recharge count
                // rows with this flag.
                lCommand.Fields.Add("RPAD_DC", "C", ItemType.Varchar);
                lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);
                lCommand.Fields.Add("RPAD_DATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);

                lCommand.Execute(lTransaction);

                SelectCommand lSelect = new SelectCommand(QUERYSALDO);
                lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

                DataRow lRow = lSelect.ReturnDataRow(lTransaction);

                // A credit raises both the credit total and the balance. A credit of 1000
                // hundredths (10.00) on a balance of 87.50 gives 97.50.
                decimal CREDITATUAL = Convert.ToDecimal(lRow["RPAM_CREDIT"]);
                decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
                decimal CSALDO = SALDOATUAL + pAMOUNT;

                UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

                lUpdate.Fields.Add("RPAM_CREDIT", CREDITATUAL + pAMOUNT, ItemType.Number);
                lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
                // Stores the id of this credit as the latest transaction id of the provider.
                lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);
                
                lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";

                lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

                lUpdate.Execute(lTransaction);

                InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

                lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
                lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
                lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
                lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
                lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

                lDetail.Execute(lTransaction);

                // Commits after all four statements, and only then is the id returned.
                lTransaction.Commit();

                return lNewTransactionId;
            }
            catch (Exception ex)
            {
                // Rolls back every insert and update of this credit before the wrapped exception
                // is thrown.
                lTransaction.Rollback();

                throw new Exception("Erro ao inserir um credito para um provider", ex);
            }
        }

        /// <summary>
        /// Insere um crédito para o provider dentro da transação informada
        /// </summary>
        /// <param name="pAMOUNT">Valor total</param>
        /// <param name="pREGUSER"></param>
        /// <param name="pPM_CODE"></param>
        /// <param name="pPD_CODE"></param>
        /// <param name="pRPPD_DATA"></param>
        public void Credit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA)
        {
            // Uses the current time as the movement date.
            Credit(pTransaction, pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, DateTime.Now);
        }

        /// <summary>
        /// Credit inside the caller's transaction with a caller-supplied movement date. There is no
        /// catch, no ISS deduction and no recharge link.
        /// </summary>
        public void Credit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, DateTime pRPAD_DATE)
        {
            //B2-2394 - Calcular o valor do Credito conforme GT 
            pAMOUNT = (pAMOUNT / 100);

            List<DBItem> lCountParam = new List<DBItem>();
            lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

            // The id comes from pTransaction, so ids taken by earlier movements in the same open
            // transaction are taken into account.
            decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", pTransaction, lCountParam);
            this._RPAM_NXTTRANID = lNewTransactionId;

            InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

            lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
            lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
            lCommand.Fields.Add("RPAD_DC", "C", ItemType.Varchar);
            lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);
            // RPAD_DATE can differ from now, while RPAD_REGDATE always records the actual
            // registration time.
            lCommand.Fields.Add("RPAD_DATE", pRPAD_DATE, ItemType.Date);
            lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
            lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);

            lCommand.Execute(pTransaction);

            SelectCommand lSelect = new SelectCommand(QUERYSALDO);
            lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

            DataRow lRow = lSelect.ReturnDataRow(pTransaction);

            // Credit total and balance both grow by the divided amount, computed from the values
            // stored at this point of pTransaction.
            decimal CREDITATUAL = Convert.ToDecimal(lRow["RPAM_CREDIT"]);
            decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
            decimal CSALDO = SALDOATUAL + pAMOUNT;

            UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

            lUpdate.Fields.Add("RPAM_CREDIT", CREDITATUAL + pAMOUNT, ItemType.Number);
            lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
            lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);

            lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";

            lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

            lUpdate.Execute(pTransaction);

            // Payment details are keyed by the same provider and transaction id as the detail row
            // above.
            InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

            lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
            lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
            lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
            lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
            lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

            lDetail.Execute(pTransaction);
        }

        /// <summary>
        /// Insere um crédito em uma recarga, retirando também o valor de ISS
        /// </summary>
        /// <param name="pAMOUNT">Valor total</param>
        /// <param name="pREGUSER"></param>
        /// <param name="pPM_CODE"></param>
        /// <param name="pPD_CODE"></param>
        /// <param name="pRPPD_DATA"></param>
        /// <param name="pRPAD_ROMTRANID"></param>
        /// <returns>Id da transação</returns>
        public decimal Credit(decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal pRPAD_ROMTRANID)
        {
            // Forwards the recharge id as a nullable value with no order id, so the ISS deduction
            // of the full overload applies.
            return Credit(pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, pRPAD_ROMTRANID, null);
        }

        /// <summary>
        /// Insere um crédito em uma, recarga, retirando também o valor de ISS
        /// </summary>
        /// <param name="pAMOUNT">Valor total</param>
        /// <param name="pREGUSER"></param>
        /// <param name="pPM_CODE"></param>
        /// <param name="pPD_CODE"></param>
        /// <param name="pRPPD_DATA"></param>
        /// <param name="pRPAD_ROMTRANID"></param>
        /// <param name="pRPAD_ODID"></param>
        /// <returns>Id da transação</returns>
        public decimal Credit(decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal? pRPAD_ROMTRANID, decimal? pRPAD_ODID)
        {
            // Fills the movement date with the current time.
            return Credit(pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, pRPAD_ROMTRANID, pRPAD_ODID, DateTime.Now);
        }

        /// <summary>
        /// Credit in its own transaction with optional recharge and order links. When a recharge id
        /// is given, the ISS value of that recharge is subtracted, and the net amount is used for
        /// the detail row, the credit total and the balance. It returns the new id after the
        /// commit.
        /// </summary>
        public decimal Credit(decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal? pRPAD_ROMTRANID, decimal? pRPAD_ODID, DateTime pRPAD_DATE)
        {
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Worked case: 10000 hundredths becomes 100.00; if GetISSValue returns 5.00 for
                // the recharge, 95.00 is stored and added.
                pAMOUNT = (pAMOUNT / 100);

                List<DBItem> lCountParam = new List<DBItem>();
                lCountParam.Add(new DBItem("PRV_ID", _PRV_ID, ItemType.Number));

                decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", lTransaction, lCountParam);
                this._RPAM_NXTTRANID = lNewTransactionId;

                InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");

                lCommand.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);
                lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID, ItemType.Number);
                lCommand.Fields.Add("RPAD_DC", "C", ItemType.Varchar);
                // RPAD_AMOUNT is not added here because its final value is known only after the
                // optional ISS deduction below.
                lCommand.Fields.Add("RPAD_DATE", pRPAD_DATE, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now, ItemType.Date);
                lCommand.Fields.Add("RPAD_REGUSER", pREGUSER, ItemType.Varchar);
                if (pRPAD_ROMTRANID.HasValue)
                {
                    RechargeOrderMt lRechargeOrder = new RechargeOrderMt();
                    // GetISSValue is called without lTransaction and gets the provider and
                    // recharge id. Its result is subtracted from the amount already divided by
                    // 100.
                    pAMOUNT -= lRechargeOrder.GetISSValue(_PRV_ID, Convert.ToDecimal(pRPAD_ROMTRANID));
                    lCommand.Fields.Add("RPAD_ROMTRANID", pRPAD_ROMTRANID, ItemType.Number);
                }
                // The order id is linked only when given, and it does not change the amount.
                if (pRPAD_ODID.HasValue)
                    lCommand.Fields.Add("RPAD_ODID", pRPAD_ODID, ItemType.Number);

                //Subtrai o valor de ISS do montante que foi pago
                lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT, ItemType.Number);

                lCommand.Execute(lTransaction);

                SelectCommand lSelect = new SelectCommand(QUERYSALDO);
                lSelect.Fields.Add("PRV_ID", this._PRV_ID, ItemType.Number);

                DataRow lRow = lSelect.ReturnDataRow(lTransaction);

                // Uses the net amount, so with a balance of 87.50 and a net credit of 95.00 the
                // new balance is 182.50.
                decimal CREDITATUAL = Convert.ToDecimal(lRow["RPAM_CREDIT"]);
                decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
                decimal CSALDO = SALDOATUAL + pAMOUNT;

                UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");

                lUpdate.Fields.Add("RPAM_CREDIT", CREDITATUAL + pAMOUNT, ItemType.Number);
                lUpdate.Fields.Add("RPAM_SALDO", CSALDO, ItemType.Number);
                lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID, ItemType.Number);

                lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";

                lUpdate.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);

                // Updates only this provider's row, writing the new totals and the latest
                // transaction id.
                lUpdate.Execute(lTransaction);

                InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

                lDetail.Fields.Add("PRV_ID", _PRV_ID, ItemType.Number);
                lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID, ItemType.Number);
                lDetail.Fields.Add("PM_CODE", pPM_CODE, ItemType.Number);
                lDetail.Fields.Add("PD_CODE", pPD_CODE, ItemType.Number);
                lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA, ItemType.Varchar);

                lDetail.Execute(lTransaction);

                // Nothing is committed until the payment-details row has also been inserted.
                lTransaction.Commit();

                return lNewTransactionId;
            }
            catch (Exception ex)
            {
                //Caso ocorra um erro qualquer desfaz as inserções no banco
                lTransaction.Rollback();

                throw new Exception("Erro ao inserir um credito para um provider", ex);
            }
        }

        public void Credit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal pRPAD_ROMTRANID)
        {
            // Fills the movement date with the current time.
            Credit(pTransaction, pAMOUNT, pREGUSER, pPM_CODE, pPD_CODE, pRPPD_DATA, pRPAD_ROMTRANID, DateTime.Now);
        }

        /// <summary>
        /// Credit inside the caller's transaction that always links the recharge id but, unlike the
        /// own-transaction overload, subtracts no ISS. No ItemType is given for any of its fields
        /// or parameters, and it has no catch.
        /// </summary>
        public void Credit(Transaction pTransaction, decimal pAMOUNT, string pREGUSER, decimal pPM_CODE, decimal pPD_CODE, string pRPPD_DATA, decimal pRPAD_ROMTRANID, DateTime pRPAD_DATE)
        {
            List<DBItem> lCountParam = new List<DBItem>();

            lCountParam.Add(new DBItem("PRV_ID", _PRV_ID));

            // The division happens before anything is written, so every statement below uses the
            // amount in whole units.
            pAMOUNT = pAMOUNT / 100;

            Decimal lNewTransactionId = Max.NextValue("RECHARGEPROVIDERACCOUNTMT", "RPAM_NXTTRANID", pTransaction, lCountParam);
            this._RPAM_NXTTRANID = lNewTransactionId;

            InsertCommand lCommand = new InsertCommand("RECHARGEPROVIDERACCOUNTDT");
            lCommand.Fields.Add("PRV_ID", this._PRV_ID);
            lCommand.Fields.Add("RPAD_TRANID", this._RPAM_NXTTRANID);
            lCommand.Fields.Add("RPAD_DC", "C");
            lCommand.Fields.Add("RPAD_AMOUNT", pAMOUNT);
            lCommand.Fields.Add("RPAD_DATE", pRPAD_DATE);
            lCommand.Fields.Add("RPAD_REGDATE", DateTime.Now);
            lCommand.Fields.Add("RPAD_REGUSER", pREGUSER);
            // The recharge id is not nullable here, so the link is always written.
            lCommand.Fields.Add("RPAD_ROMTRANID", pRPAD_ROMTRANID);

            lCommand.Execute(pTransaction);

            SelectCommand lSelect = new SelectCommand(QUERYSALDO);
            lSelect.Fields.Add("PRV_ID", this._PRV_ID);

            DataRow lRow = lSelect.ReturnDataRow(pTransaction);

            // Totals are computed as in the other credits: credit total and balance each rise by
            // the amount.
            decimal CREDITATUAL = Convert.ToDecimal(lRow["RPAM_CREDIT"]);
            decimal SALDOATUAL = Convert.ToDecimal(lRow["RPAM_SALDO"]);
            decimal CSALDO = SALDOATUAL + pAMOUNT;

            UpdateCommand lUpdate = new UpdateCommand("RECHARGEPROVIDERACCOUNTMT");
            lUpdate.Fields.Add("RPAM_CREDIT", CREDITATUAL + pAMOUNT);
            lUpdate.Fields.Add("RPAM_SALDO", CSALDO);
            lUpdate.Fields.Add("RPAM_NXTTRANID", this._RPAM_NXTTRANID);

            // Restricts the update to this provider's summary row.
            lUpdate.Condition = " WHERE PRV_ID = <<PRV_ID";
            lUpdate.Conditions.Add("PRV_ID", _PRV_ID);

            lUpdate.Execute(pTransaction);

            // Records PM_CODE, PD_CODE and RPPD_DATA under the same provider and transaction id as
            // the detail row.
            InsertCommand lDetail = new InsertCommand("RECHARGEPROVIDERPAYMENTDETAILS");

            lDetail.Fields.Add("PRV_ID", _PRV_ID);
            lDetail.Fields.Add("RPAD_TRANID", _RPAM_NXTTRANID);
            lDetail.Fields.Add("PM_CODE", pPM_CODE);
            lDetail.Fields.Add("PD_CODE", pPD_CODE);
            lDetail.Fields.Add("RPPD_DATA", pRPPD_DATA);

            lDetail.Execute(pTransaction);
        }

        /// <summary>
        /// Atualiza o PM_CODE de um pagamento.
        /// </summary>
        /// <param name="pOdId"></param>
        /// <param name="pPmCode"></param>
        public void UpdatePMCodeByOdId(decimal pOdId, decimal pPmCode, Transaction pTransaction)
        {
            // Finds the debit transaction of this provider for the given order id. The lookup runs
            // on a new database object and not in pTransaction, while the update below does run in
            // pTransaction.
            SqlQuery lQueryGetTranId = new SqlQuery(DataBase.Instance.CreateDatabase(), gQueryUpdatePMCodeByOdId);

            lQueryGetTranId.AddParameter("PRV_ID", _PRV_ID);
            lQueryGetTranId.AddParameter("RPAD_ODID", pOdId);

            DataTable lTable = lQueryGetTranId.ExecuteDataTable();

            // With no matching debit nothing is updated. With several matches only the first row
            // returned is changed.
            if (lTable.Rows.Count > 0)
            {
                UpdateCommand lCommand = new UpdateCommand("RECHARGEPROVIDERPAYMENTDETAILS");

                lCommand.Fields.Add("PM_CODE", pPmCode, ItemType.Number);

                lCommand.Condition = " WHERE PRV_ID = <<PRV_ID AND RPAD_TRANID = >>RPAD_TRANID";

                lCommand.Conditions.Add("PRV_ID", _PRV_ID, ItemType.Number);
                // The transaction id comes from the lookup row, so only the payment-details row of
                // that debit receives the new PM_CODE.
                lCommand.Conditions.Add("RPAD_TRANID", lTable.Rows[0]["RPAD_TRANID"], ItemType.Number);

                lCommand.Execute(pTransaction);
            }
        }

        /// <summary>
        /// Atualiza o PM_CODE de um pagamento.
        /// </summary>
        /// <param name="pRomTranId"></param>
        /// <param name="pPmCode"></param>
        /// <param name="pPrvId"></param>
        /// <param name="pRpadTranId"></param>
        public void UpdatePMCodeByRomTranId(decimal pRomTranId, decimal pPmCode, decimal pPrvId, decimal pRpadTranId, Transaction pTransaction)
        {
            // Sets PM_CODE on the payment-details row identified by the provider and transaction
            // id passed in, not by the instance's provider. The update runs in pTransaction.
            UpdateCommand lCommand = new UpdateCommand("RECHARGEPROVIDERPAYMENTDETAILS");

            lCommand.Fields.Add("PM_CODE", pPmCode, ItemType.Number);

            lCommand.Condition = " WHERE PRV_ID = <<PRV_ID AND RPAD_TRANID = >>RPAD_TRANID";

            lCommand.Conditions.Add("PRV_ID", pPrvId, ItemType.Number);
            lCommand.Conditions.Add("RPAD_TRANID", pRpadTranId, ItemType.Number);

            lCommand.Execute(pTransaction);
        }

        /// <summary>
        /// Both count the credit rows of a provider, one for an order id and one for a recharge id.
        /// The Check methods compare the count's text with "0".
        /// </summary>
        private const string gQueryCreditDone_Order = "SELECT COUNT(1) FROM RECHARGEPROVIDERACCOUNTDT WHERE PRV_ID = >>PRV_ID AND RPAD_ODID = >>RPAD_ODID AND RPAD_DC = 'C'";
        private const string gQueryCreditDone_Recharge = "SELECT COUNT(1) FROM RECHARGEPROVIDERACCOUNTDT WHERE PRV_ID = >>PRV_ID AND RPAD_ROMTRANID = >>RPAD_ROMTRANID AND RPAD_DC = 'C'";

        /// <summary>
        /// Totals credits and debits of a provider for one order, joined to ORDERMT to return its
        /// status. Grouping by status yields one row per status present.
        /// </summary>
        private const string gQueryTotalCredit_Order = @"SELECT SUM(CASE WHEN RPAD.RPAD_DC = 'C' THEN RPAD.RPAD_AMOUNT ELSE 0 END) CREDITO,
                                                                SUM(CASE WHEN RPAD.RPAD_DC = 'D' THEN RPAD.RPAD_AMOUNT ELSE 0 END) DEBITO,
                                                                OD.OD_STATUS 
                                                           FROM RECHARGEPROVIDERACCOUNTDT RPAD
                                                          INNER JOIN ORDERMT OD
                                                             ON RPAD.RPAD_ODID = OD.OD_ID
                                                          WHERE RPAD.PRV_ID = >>PRV_ID 
                                                            AND RPAD.RPAD_ODID = >>RPAD_ODID
                                                          GROUP BY OD.OD_STATUS";

        /// <summary>
        /// Same totals for a recharge, joined to RECHARGEORDERMT on provider and recharge id, and
        /// counting only order rows whose ROM_RECSTAT is 'A'.
        /// </summary>
        private const string gQueryTotalCredit_Recharge = @"SELECT SUM(CASE WHEN RPAD.RPAD_DC = 'C' THEN RPAD.RPAD_AMOUNT ELSE 0 END) CREDITO,
                                                                   SUM(CASE WHEN RPAD.RPAD_DC = 'D' THEN RPAD.RPAD_AMOUNT ELSE 0 END) DEBITO,
                                                                   ROM.ROM_STATUS 
                                                              FROM RECHARGEPROVIDERACCOUNTDT RPAD
                                                             INNER JOIN RECHARGEORDERMT ROM
                                                                ON RPAD.PRV_ID=ROM.PRV_ID
                                                               AND RPAD.RPAD_ROMTRANID=ROM.ROM_TRANID 
                                                             WHERE RPAD.PRV_ID = >>PRV_ID 
                                                               AND RPAD.RPAD_ROMTRANID = >>RPAD_ROMTRANID 
                                                               AND ROM.ROM_RECSTAT='A'
                                                             GROUP BY ROM.ROM_STATUS";

        /// <summary>
        /// Faz a verificação se já foi feito crédito de uma determinada ordem
        /// </summary>
        /// <param name="pPRV_ID"></param>
        /// <param name="pOD_ID"></param>
        /// <returns></returns>
        public Boolean CheckCreditDoneOrder(decimal pPRV_ID, decimal pOD_ID)
        {
            // Uses the provider passed in rather than the instance's, and runs on a new database
            // object outside any transaction. Any count other than "0", such as "2", returns true.
            Boolean lCreditDone = false;

            SelectCommand lQuery = new SelectCommand(gQueryCreditDone_Order);

            lQuery.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
            lQuery.Fields.Add("RPAD_ODID", pOD_ID, ItemType.Number);

            object lReturn = lQuery.ReturnScalar(DataBase.Instance.CreateDatabase());

            if (lReturn.ToString() == "0")
                lCreditDone = false;
            else
                lCreditDone = true;

            return lCreditDone;
        }

        /// <summary>
        /// Faz a verificação se já foi feito crédito de uma determinada recarga
        /// </summary>
        /// <param name="pPRV_ID"></param>
        /// <param name="pROM_TRANID"></param>
        /// <returns></returns>
        public Boolean CheckCreditDoneRecharge(decimal pPRV_ID, decimal pROM_TRANID)
        {
            // Recharge version of the order check: a count of "0" means no credit row exists for
            // that provider and recharge, and any other count returns true.
            Boolean lCreditDone = false;

            SelectCommand lQuery = new SelectCommand(gQueryCreditDone_Recharge);

            lQuery.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
            lQuery.Fields.Add("RPAD_ROMTRANID", pROM_TRANID, ItemType.Number);

            object lReturn = lQuery.ReturnScalar(DataBase.Instance.CreateDatabase());

            if (lReturn.ToString() == "0")
                lCreditDone = false;
            else
                lCreditDone = true;

            return lCreditDone;
        }

        /// <summary>
        /// Returns 0 when no row matches, for example when the recharge has no movements or its
        /// order row's ROM_RECSTAT is not 'A'. Only the first result row is read.
        /// </summary>
        public decimal GetTotalCreditRecharge(decimal pPRV_ID, decimal pROM_TRANID)
        {
            decimal lTotalCredit = 0, lCreditoRegistrado = 0, lDebitoRegistrado = 0;
            string lStatusOrder = string.Empty;

            SqlQuery lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gQueryTotalCredit_Recharge);

            lQuery.AddParameter("PRV_ID", pPRV_ID);
            lQuery.AddParameter("RPAD_ROMTRANID", pROM_TRANID);

            DataTable lTable = lQuery.ExecuteDataTable();

            if (lTable.Rows.Count > 0)
            {
                // With credits of 95.00 and debits of 20.00, a status of "N" gives 75.00, while
                // any other status gives 95.00.
                lCreditoRegistrado = Convert.ToDecimal(lTable.Rows[0]["CREDITO"]);
                lDebitoRegistrado = Convert.ToDecimal(lTable.Rows[0]["DEBITO"]);
                lStatusOrder = lTable.Rows[0]["ROM_STATUS"].ToString();

                if (lStatusOrder == "N")
                {
                    //Caso esteja com o status normal, calcula o saldo da ordem retirando o valor debitado
                    lTotalCredit = lCreditoRegistrado - lDebitoRegistrado;
                }
                else
                {
                    //Caso esteja com o status cancelado, o saldo da ordem já estará zerado e o valor será validado
                    //pelo valor registrado no crédito
                    lTotalCredit = lCreditoRegistrado;
                }
            }

            return lTotalCredit;
        }

        /// <summary>
        /// Order version of the recharge total, read from ORDERMT's OD_STATUS. It returns 0 when
        /// the order has no movements for the provider.
        /// </summary>
        public decimal GetTotalCreditOrder(decimal pPRV_ID, decimal pOD_ID)
        {
            decimal lTotalCredit = 0, lCreditoRegistrado = 0, lDebitoRegistrado = 0;
            string lStatusOrder = string.Empty;

            SqlQuery lQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gQueryTotalCredit_Order);

            lQuery.AddParameter("PRV_ID", pPRV_ID);
            lQuery.AddParameter("RPAD_ODID", pOD_ID);

            DataTable lTable = lQuery.ExecuteDataTable();

            if (lTable.Rows.Count > 0)
            {
                // Credits of 50.00 and debits of 50.00 with status "N" give 0, and with any other
                // status give 50.00.
                lCreditoRegistrado = Convert.ToDecimal(lTable.Rows[0]["CREDITO"]);
                lDebitoRegistrado = Convert.ToDecimal(lTable.Rows[0]["DEBITO"]);
                lStatusOrder = lTable.Rows[0]["OD_STATUS"].ToString();

                if (lStatusOrder == "N")
                {
                    //Caso esteja com o status normal, calcula o saldo da ordem retirando o valor debitado
                    lTotalCredit = (lCreditoRegistrado - lDebitoRegistrado);
                }
                else
                {
                    //Caso esteja com o status cancelado, o saldo da ordem já estará zerado e o valor será validado
                    //pelo valor registrado no crédito
                    lTotalCredit = (lCreditoRegistrado);
                }
            }

            return lTotalCredit;
        }
    }
}
