/*
 * Cancels a recharge order by writing a new version of it instead of deleting rows. RowById
 * fetches one order header row. Cancel first flags the existing header rows of the provider and
 * transaction with record status "M". It then reads the chosen sequence through RowById and
 * inserts a copy of that header at the next sequence number with status "D" and record status "A".
 * Finally it copies each of that sequence's detail rows, taken from RechargeOrderDt.ListById,
 * under the new sequence. Cancel never commits or rolls back the caller's transaction, so the
 * caller decides the outcome from the returned result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects.WebSales
{
    public static class RechargeOrderMt
    {
        #region Query
        /// <summary>
        /// Binds every entry of pOrderValues as a parameter of qRowById and returns the single row
        /// in ReturnObject; unlike Cancel, a failure is not stored in the result but rethrown to
        /// the caller.
        /// </summary>
        public static OperationResult RowById(ConnectionInfo pConnInfo, DataFieldCollection pOrderValues)
        {
            OperationResult result = new OperationResult();
            try
            {
                SqlQuery selRechargeOrderMt = new SqlQuery(Instance.CreateDatabase(pConnInfo), RechargeOrderQd.qRowById);
                selRechargeOrderMt.AddParameter(pOrderValues);
                result.ReturnObject = selRechargeOrderMt.ExecuteDataRow();
            }
            catch (Exception e)
            {
                // Because of this rethrow, a failed lookup inside Cancel lands in Cancel's own
                // catch block.
                throw e;
            }
            return result;
        }
        #endregion
         #region Delete
        public static OperationResult Cancel(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pOrderValues)
        {
            OperationResult result = new OperationResult();
 

            string vPtmTranNbr;
            string vPdCode;
            decimal vRodSeqNbr;
            decimal vSeqNbr;
            int vStatus;

            try
            {
                vSeqNbr = 0;
                vRodSeqNbr = 0;

                //Cancelar Ordem da Recarga
                UpdateCommand updMaintainSuppRechargeOrderMt = new UpdateCommand("RECHARGEORDERMT");

                // The condition matches only PRV_ID and ROM_TRANID, so every sequence of this
                // transaction gets ROM_RECSTAT "M", not just the one being cancelled; this runs
                // before the insert below, so the new "A" row is not touched.
                updMaintainSuppRechargeOrderMt.Fields.Add("ROM_RECSTAT", "M");
                updMaintainSuppRechargeOrderMt.Condition = " WHERE PRV_ID = <<PRV_ID AND ROM_TRANID = <<ROM_TRANID ";
                // pOrderValues is read through the Dictionary indexer, so PRV_ID, ROM_TRANID,
                // ROM_SEQNBR and ROM_REGUSER must all be present; a missing key throws and is
                // recorded in OperationException, and nothing after that point is written.
                updMaintainSuppRechargeOrderMt.Conditions.Add("PRV_ID", ((Dictionary<DataField, object>)pOrderValues)[RechargeOrderMtTd._PRV_ID].DBToDecimal());
                updMaintainSuppRechargeOrderMt.Conditions.Add("ROM_TRANID", ((Dictionary<DataField, object>)pOrderValues)[RechargeOrderMtTd._ROM_TRANID].DBToDecimal());
                updMaintainSuppRechargeOrderMt.Execute(pTransaction);

                DataRow selReturnRow;
                DataTable selRODReturnTable;

                // vList identifies the sequence being cancelled and is reused for the detail
                // lookup, so the header and detail reads refer to the same order version.
                DataFieldCollection vList = new DataFieldCollection();

                vList.Add(RechargeOrderMtTd._PRV_ID, ((Dictionary<DataField, object>)pOrderValues)[RechargeOrderMtTd._PRV_ID].DBToDecimal());
                vList.Add(RechargeOrderMtTd._ROM_SEQNBR, ((Dictionary<DataField, object>)pOrderValues)[RechargeOrderMtTd._ROM_SEQNBR].DBToDecimal());
                vList.Add(RechargeOrderMtTd._ROM_TRANID, ((Dictionary<DataField, object>)pOrderValues)[RechargeOrderMtTd._ROM_TRANID].DBToDecimal());
                
                // RowById builds its own database from pConnInfo rather than reading through
                // pTransaction.
                selReturnRow = (DataRow)RechargeOrderMt.RowById(pConnInfo, vList).ReturnObject;

                vPtmTranNbr = String.Empty;
                vPdCode = String.Empty;

                // PTM_TRANNBR and PD_CODE are carried over only when PTM_TRANNBR is not null;
                // otherwise the empty-string defaults keep both columns out of the insert.
                if (selReturnRow["PTM_TRANNBR"] != DBNull.Value)
                {
                    vPtmTranNbr = selReturnRow["PTM_TRANNBR"].ToString();
                    vPdCode = selReturnRow["PD_CODE"].ToString();
                }

                InsertCommand maintainSuppRechargeOrderMt = new InsertCommand("RECHARGEORDERMT");
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("PRV_ID", selReturnRow[RechargeOrderMtTd._PRV_ID.Name].DBToDecimal()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_TRANID", selReturnRow[RechargeOrderMtTd._ROM_TRANID.Name].DBToDecimal()));
                // The new header takes the next sequence under the same PRV_ID and ROM_TRANID,
                // e.g. an original ROM_SEQNBR of 2 gives 3.
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_SEQNBR", (selReturnRow[RechargeOrderMtTd._ROM_SEQNBR.Name].DBToDecimal() + 1)));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_TYPE", "VTW"));
                // Both ROM_DATE and ROM_REMOTEORDERDATE receive the stored remote order date.
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_DATE", selReturnRow[RechargeOrderMtTd._ROM_REMOTEORDERDATE.Name].DBToDateTime()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_REMOTEORDERDATE", selReturnRow[RechargeOrderMtTd._ROM_REMOTEORDERDATE.Name].DBToDateTime()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_MEMODATE", selReturnRow[RechargeOrderMtTd._ROM_MEMODATE.Name].DBToDateTime()));
                // ROM_EXPDATE is left out of the insert when it converts to DateTime.MinValue.
                if (selReturnRow[RechargeOrderMtTd._ROM_EXPDATE.Name].DBToDateTime() != DateTime.MinValue)
                    maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_EXPDATE", selReturnRow[RechargeOrderMtTd._ROM_EXPDATE.Name].DBToDateTime()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_STATUS", "D"));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_RECSTAT", "A"));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_REGDATE", DateTime.Now));
                // The registering user comes from the caller's values, not from the stored row,
                // and ROM_REGDATE is the local time of this call.
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_REGUSER", ((Dictionary<DataField, object>)pOrderValues)[RechargeOrderMtTd._ROM_REGUSER].ToString()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("PRV_ID_SRV", selReturnRow[RechargeOrderMtTd._PRV_ID_SRV.Name].DBToDecimal()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_ADMINTAX", selReturnRow[RechargeOrderMtTd._ROM_ADMINTAX.Name].DBToDecimal()));
                maintainSuppRechargeOrderMt.Fields.Add(new DBItem("ROM_RECEIPTNBR", selReturnRow[RechargeOrderMtTd._ROM_RECEIPTNBR.Name].DBToDecimal()));
                if (vPtmTranNbr != String.Empty)
                    maintainSuppRechargeOrderMt.Fields.Add(new DBItem("PTM_TRANNBR", vPtmTranNbr));
                if (vPdCode != String.Empty)
                    maintainSuppRechargeOrderMt.Fields.Add(new DBItem("PD_CODE", vPdCode));
                // COM_ID and COM_SEQNBR are both guarded by the COM_ID value and copied from
                // their own columns; zero leaves both columns out.
                if (selReturnRow[RechargeOrderMtTd._COM_ID.Name].DBToDecimal() != 0)
                    maintainSuppRechargeOrderMt.Fields.Add(new DBItem("COM_ID", selReturnRow[RechargeOrderMtTd._COM_ID.Name].DBToDecimal()));
                if (selReturnRow[RechargeOrderMtTd._COM_ID.Name].DBToDecimal() != 0)
                    maintainSuppRechargeOrderMt.Fields.Add(new DBItem("COM_SEQNBR", selReturnRow["COM_SEQNBR"].DBToDecimal()));
                // ROPT_ID is copied only when it is nonzero.
                if (selReturnRow[RechargeOrderMtTd._ROPT_ID.Name].DBToDecimal() != 0)
                    maintainSuppRechargeOrderMt.Fields.Add("ROPT_ID", selReturnRow[RechargeOrderMtTd._ROPT_ID.Name].DBToDecimal());

                maintainSuppRechargeOrderMt.Execute(pTransaction);
 
                // The details are listed for the original sequence, not the new one, so each of
                // them is copied forward.
                selRODReturnTable = (DataTable)RechargeOrderDt.ListById(pConnInfo, vList).ReturnObject;

                foreach (DataRow selRODReturnRow in selRODReturnTable.Rows)
                {
                    vRodSeqNbr++;
                    vStatus = 7;
                    InsertCommand maintainSuppRechargeOrderDt = new InsertCommand("RECHARGEORDERDT");
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("PRV_ID", selRODReturnRow[RechargeOrderDtTd._PRV_ID.Name].DBToDecimal()));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROM_TRANID", selRODReturnRow[RechargeOrderDtTd._ROM_TRANID.Name].DBToDecimal()));
                    // Adding 1 here lands on the header's new sequence, because the details were
                    // listed by that same original sequence.
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROM_SEQNBR", (selRODReturnRow[RechargeOrderDtTd._ROM_SEQNBR.Name].DBToDecimal() + 1)));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROD_SEQNBR", vRodSeqNbr));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROD_AMOUNT", selRODReturnRow[RechargeOrderDtTd._ROD_AMOUNT.Name].DBToDecimal()));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROD_CREDITS", selRODReturnRow[RechargeOrderDtTd._ROD_CREDITS.Name].DBToDecimal()));
                    // Status 7 is written as a string with an explicit ItemType.String.
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROD_STATUS", vStatus.ToString(), ItemType.String));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ROD_RECTYPE", "N"));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("APP_ISS_ID", selRODReturnRow[RechargeOrderDtTd._APP_ISS_ID.Name].DBToDecimal()));
                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("APP_ID", selRODReturnRow[RechargeOrderDtTd._APP_ID.Name].DBToDecimal()));

                    // RI_ID is left out when it reads as -1 or 0.
                    if (selRODReturnRow[RechargeOrderDtTd._RI_ID.Name].DBToDecimal() != -1 && selRODReturnRow[RechargeOrderDtTd._RI_ID.Name].DBToDecimal() != 0)
                        maintainSuppRechargeOrderDt.Fields.Add(new DBItem("RI_ID", selRODReturnRow[RechargeOrderDtTd._RI_ID.Name].DBToDecimal()));

                    maintainSuppRechargeOrderDt.Fields.Add(new DBItem("RDT_ID", selRODReturnRow[RechargeOrderDtTd._RDT_ID.Name].DBToDecimal()));
                    // CD_ID, ISS_ID and CRD_SNR are copied only when the card serial text is
                    // non-empty, and CRD_SNR is converted to decimal.
                    if (!String.IsNullOrEmpty(selRODReturnRow[RechargeOrderDtTd._CRD_SNR.Name].ToString()))
                    {
                        maintainSuppRechargeOrderDt.Fields.Add(new DBItem("CD_ID", selRODReturnRow[RechargeOrderDtTd._CD_ID.Name].DBToDecimal()));
                        maintainSuppRechargeOrderDt.Fields.Add(new DBItem("ISS_ID", selRODReturnRow[RechargeOrderDtTd._ISS_ID.Name].DBToDecimal()));
                        maintainSuppRechargeOrderDt.Fields.Add(new DBItem("CRD_SNR", selRODReturnRow[RechargeOrderDtTd._CRD_SNR.Name].DBToDecimal()));
                    }

                    maintainSuppRechargeOrderDt.Execute(pTransaction);
                }
            }
            catch (Exception e)
            {
                // Errors are recorded instead of thrown, and ReturnObject is never set; the caller
                // must check OperationException and roll back pTransaction itself, since rows
                // written before the failure remain in it.
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
        #endregion


    }
}
