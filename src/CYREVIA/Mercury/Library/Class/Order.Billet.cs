/*
 * Persists changes to a recharge order and issues a payment slip for it. The three small update
 * methods each write one column of the RECHARGEORDERMT row identified by the order's transaction
 * ID, sequence ID and provider ID, and each runs against a fresh database from DataBase.Instance.
 * InsertBillet runs in one transaction. It advances and reads the bank's slip-number sequence and
 * lifts it past the highest number already stored. When the sequence reaches the configured final
 * value it rolls it over, then inserts a SCHEDULEDPAYMENTS row and, when a tax was deducted, a tax
 * link row. A failure there rolls the transaction back and rethrows the error wrapped.
 */
using System;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class Order : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Writes the admin tax on the order row; any failure is rethrown wrapped with a Portuguese
        /// message, keeping the original exception as the inner one.
        /// </summary>
        public void UpdateAdminTax(decimal pAdminTax)
        {
            try
            {
                var lUpdate = new UpdateCommand("RECHARGEORDERMT");
                lUpdate.Fields.Add(new DBItem("ROM_ADMINTAX", pAdminTax));
                // The three conditions together select one order row; the placeholders carry the
                // same names as the three condition items added below.
                lUpdate.Condition = "WHERE ROM_TRANID = <<ROM_TRANID AND ROM_SEQNBR = <<ROM_SEQNBR AND PRV_ID = <<PRV_ID";
                lUpdate.Conditions.Add(new DBItem("ROM_TRANID", this._TransacionID));
                lUpdate.Conditions.Add(new DBItem("ROM_SEQNBR", this.SequenceID));
                lUpdate.Conditions.Add(new DBItem("PRV_ID", this.ProviderID));
                lUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception Ex)
            {
                throw new Exception("Erro ao atualizar taxa administrativa", Ex);
            }
        }
        /// <summary>
        /// Unlike UpdateAdminTax, errors here reach the caller unwrapped.
        /// </summary>
        public void UpdateMemoDate(DateTime pNewMemoDate)
        {
            var lUpdate = new UpdateCommand("RECHARGEORDERMT");
            lUpdate.Fields.Add(new DBItem("ROM_MEMODATE", pNewMemoDate));
            lUpdate.Condition = "WHERE ROM_TRANID = <<ROM_TRANID AND ROM_SEQNBR = <<ROM_SEQNBR AND PRV_ID = <<PRV_ID";
            lUpdate.Conditions.Add(new DBItem("ROM_TRANID", this._TransacionID));
            lUpdate.Conditions.Add(new DBItem("ROM_SEQNBR", this.SequenceID));
            lUpdate.Conditions.Add(new DBItem("PRV_ID", this.ProviderID));
            lUpdate.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Stores the new validity in the RVG_ID column, keyed the same way as the other updates.
        /// </summary>
        public void UpdateRechargeValidity(int pNewValidity)
        {
            var lUpdate = new UpdateCommand("RECHARGEORDERMT");
            lUpdate.Fields.Add(new DBItem("RVG_ID", pNewValidity));
            lUpdate.Condition = "WHERE ROM_TRANID = <<ROM_TRANID AND ROM_SEQNBR = <<ROM_SEQNBR AND PRV_ID = <<PRV_ID";
            lUpdate.Conditions.Add(new DBItem("ROM_TRANID", this._TransacionID));
            lUpdate.Conditions.Add(new DBItem("ROM_SEQNBR", this.SequenceID));
            lUpdate.Conditions.Add(new DBItem("PRV_ID", this.ProviderID));
            lUpdate.Execute(DataBase.Instance.CreateDatabase());
        }

        public void InsertBillet(Bank pBank)
        {
            // The transaction is created before the try so the catch can roll it back; every
            // command below runs through it.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // Runs the statement in gQUERYUPDATENN for the cedente's NN_ID and this bank
                // before reading the current number with gQUERYGETNND, so the read runs inside the
                // same transaction after that statement.
                var lSqlQuery = new SqlQuery(lTransaction, gQUERYUPDATENN);
                lSqlQuery.AddParameter("NN_ID", pBank.Cedente.NN_ID);
                lSqlQuery.AddParameter("BK_ID", pBank.BK_ID);
                lSqlQuery.ExecuteNonQuery();
                var lSelectQuery = new SelectCommand(gQUERYGETNND);
                lSelectQuery.Fields.Add("BK_ID", pBank.BK_ID);
                decimal lNN = Convert.ToDecimal(lSelectQuery.ReturnScalar(lTransaction));

                //Verifica se o que está pra ser inserido não existe.

                var lMaxQuery = new SelectCommand(gQUERYCHECKMAXNN);
                lMaxQuery.Fields.Add("BK_ID", pBank.BK_ID);
                lMaxQuery.Fields.Add("CED_ID", pBank.Cedente.CED_ID);
                // The highest number already stored for this bank and cedente; DBNull means none
                // exist yet and is treated as 0.
                object resultado = lMaxQuery.ReturnScalar(lTransaction);
                decimal lMaxNN;

                if (resultado == DBNull.Value)
                    lMaxNN = 0;
                else
                    lMaxNN = resultado.DBToDecimal();

                // If the sequence is not ahead of what is stored, it jumps to one past the maximum
                // and that value is saved into the active ('A') row. For example, lNN 500 with a
                // maximum of 520 becomes 521, and NN_SEQVALUE is set to 521.
                if (lNN <= lMaxNN)
                {
                    lNN = lMaxNN + 1;
                    var lUpdateQuery = new UpdateCommand("NOSSONUMERO");
                    lUpdateQuery.Fields.Add("NN_SEQVALUE", lNN);
                    lUpdateQuery.Condition = "WHERE NN_ID = >>NN_ID AND BK_ID = >>BK_ID AND NN_STATUS = >>NN_STATUS";
                    lUpdateQuery.Conditions.Add("NN_ID", pBank.Cedente.NN_ID);
                    lUpdateQuery.Conditions.Add("BK_ID", pBank.BK_ID);
                    lUpdateQuery.Conditions.Add("NN_STATUS", 'A');
                    lUpdateQuery.Execute(lTransaction);
                }

                // Past the configured final value the slip sequence rolls over: the active row is
                // closed and a new row opens with NN_ID one higher, restarting at its NN_SEQINI.
                // The slip number used here becomes that NN_SEQINI.
                if (lNN >= Convert.ToDecimal(Settings.ReturnSPValue("NOSSONUMERO_FINAL")))
                {
                    // Reads the current sequence row through gQUERYGETNN; its NN_SEQINI, NN_SEQEND
                    // and CED_CARTEIRA are copied into the new row.
                    lSelectQuery = new SelectCommand(gQUERYGETNN);
                    lSelectQuery.Fields.Add("NN_ID", pBank.Cedente.NN_ID);
                    lSelectQuery.Fields.Add("BK_ID", pBank.BK_ID);
                    DataRow row = lSelectQuery.ReturnDataRow(lTransaction);
                    lNN = Convert.ToDecimal(row["NN_SEQINI"]);
                    var lUpdateQuery = new UpdateCommand("NOSSONUMERO");
                    // Marks the currently active row 'I' before the replacement 'A' row is
                    // inserted.
                    lUpdateQuery.Fields.Add("NN_STATUS", 'I');
                    lUpdateQuery.Condition = "WHERE NN_ID = >>NN_ID AND BK_ID = >>BK_ID AND NN_STATUS = >>NN_STATUS";
                    lUpdateQuery.Conditions.Add("NN_ID", pBank.Cedente.NN_ID);
                    lUpdateQuery.Conditions.Add("BK_ID", pBank.BK_ID);
                    lUpdateQuery.Conditions.Add("NN_STATUS", 'A');
                    lUpdateQuery.Execute(lTransaction);
                    var lInsertQuery = new InsertCommand("NOSSONUMERO");
                    lInsertQuery.Fields.Add("BK_ID", row["BK_ID"]);
                    lInsertQuery.Fields.Add("NN_ID", Convert.ToDecimal(row["NN_ID"]) + 1);
                    lInsertQuery.Fields.Add("NN_SEQINI", row["NN_SEQINI"]);
                    lInsertQuery.Fields.Add("NN_SEQEND", row["NN_SEQEND"]);
                    lInsertQuery.Fields.Add("NN_SEQVALUE", row["NN_SEQINI"]);
                    lInsertQuery.Fields.Add("NN_STATUS", 'A');
                    lInsertQuery.Fields.Add("NN_REGDATE", DateTime.Now);
                    lInsertQuery.Fields.Add("NN_REGUSER", "VTWEB");
                    lInsertQuery.Fields.Add("CED_CARTEIRA", row["CED_CARTEIRA"]);
                    lInsertQuery.Execute(lTransaction);
                }
                // Type 2, a COM_ID and its value apply only when the order has a card order;
                // otherwise the type, ID and value all stay 0.
                decimal lTypePaymentValue = 0, lCOMID = 0, lCOMValue = 0;
                if (COM_ID != 0)
                {
                    lTypePaymentValue = 2;
                    lCOMID = COM_ID;
                    CardOrdermt lCardOrder = new CardOrdermt(COM_ID);
                    lCOMValue = lCardOrder.COM_VALUE;
                }
                // DateTime.MinValue means no expiration date, so SP_DTVCTO receives null.
                object lExpirationDate = null;
                if (ExpirationDate != DateTime.MinValue)
                    lExpirationDate = ExpirationDate;
                var lScheduledValue = ReturnBalance();
                decimal lTaxValue = 0;
                // The new SP_ID is taken before the insert so the same value can key the tax link
                // row afterwards.
                decimal lSPID = DataBase.Max.NextValue("SCHEDULEDPAYMENTS", "SP_ID");
                //RECUPERANDO O VALOR DAS TAXAS
                RechargeTaxesMt lRechargeTaxesMt = new RechargeTaxesMt(this);
                if (lRechargeTaxesMt != null)
                {
                    // A tax is deducted only when a tax record exists and the balance reaches its
                    // condition. For example, a balance of 200 with condition 100 and percentage 5
                    // gives a tax of 10 and a scheduled value of 190.
                    if (lRechargeTaxesMt.RTXM_ID > 0)
                    {
                        //SE A TAXA EXISTIR, E, O VALOR FOR MAIOR QUE A CONDIÇÃO DESCONTA A TAXA
                        if (lScheduledValue >= lRechargeTaxesMt.RechargeTaxesDt.RTXD_CONDITION)
                        {
                            lTaxValue = (lScheduledValue * lRechargeTaxesMt.RechargeTaxesDt.RTXD_PERCENTAGE) / 100;
                            lScheduledValue -= lTaxValue;
                        }
                    }
                }
                var lScheduledInsert = new InsertCommand("SCHEDULEDPAYMENTS");
                lScheduledInsert.Fields.Add("SP_ID", lSPID);
                lScheduledInsert.Fields.Add("BK_ID", pBank.BK_ID);
                lScheduledInsert.Fields.Add("CED_ID", pBank.Cedente.CED_ID);
                lScheduledInsert.Fields.Add("NN_ID", pBank.Cedente.NN_ID);
                lScheduledInsert.Fields.Add("PRV_ID", this.ProviderID);
                lScheduledInsert.Fields.Add("SP_ROMTRANID", this._TransacionID);
                // The slip value is the balance net of tax plus the order's admin tax and the card
                // order value. With the example above, an admin tax of 3 and no card order, it is
                // 193.
                lScheduledInsert.Fields.Add("SP_VALUE", (lScheduledValue + ROM_ADMINTAX + lCOMValue));
                lScheduledInsert.Fields.Add("SP_DTVCTO", lExpirationDate);
                // Taking only the date part drops the time of day.
                lScheduledInsert.Fields.Add("SP_DTPROCESS", DateTime.Now.Date);
                lScheduledInsert.Fields.Add("SP_NN", lNN);
                lScheduledInsert.Fields.Add("SP_STATUS", 'A');
                lScheduledInsert.Fields.Add("SP_REGDATE", DateTime.Now);
                lScheduledInsert.Fields.Add("SP_REGUSER", "VTWEB");
                lScheduledInsert.Fields.Add("SP_VALORBOLETO", pBank.Cedente.CED_VALORBOLETO);
                lScheduledInsert.Fields.Add("SP_TYPE", lTypePaymentValue);
                // COM_ID is written only for card orders; otherwise the column is left out of the
                // insert.
                if (lCOMID != 0)
                    lScheduledInsert.Fields.Add("COM_ID", lCOMID);
                lScheduledInsert.Execute(lTransaction);

                // The link row records which tax master and detail produced the deduction for this
                // scheduled payment, within the same transaction.
                if (lTaxValue > 0)
                {
                    ScheduledPaymentsXRechTaxesDt = new ScheduledPaymentsXRechTaxesDt();
                    ScheduledPaymentsXRechTaxesDt.Insert(lTransaction, lSPID, lRechargeTaxesMt.RTXM_ID, lRechargeTaxesMt.RechargeTaxesDt.RTXD_ID, lTaxValue);
                }

                // The commit comes after every update and insert has succeeded, so the sequence
                // changes and the slip row are kept or discarded together.
                lTransaction.Commit();
            }
            catch (Exception e)
            {
                // Any failure, including in the rollover or the tax lookup, undoes all sequence
                // updates and inserts before the error is rethrown wrapped.
                lTransaction.Rollback();
                throw new Exception("Erro ao inserir um Boleto", e);
            }
        }

        /// <summary>
        /// Overload for callers that hold their own transaction; it passes false as the third
        /// argument of the three-parameter overload.
        /// </summary>
        public void InsertBillet(Bank pBank, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            this.InsertBillet(pBank, pTransaction, false);
        }
    }
}
