/*
 * Runs a RechargeOrderDt query that takes one card's identifiers as origin and another card's as
 * destination, plus a status filter. It executes on the given database and returns the DataTable
 * in ReturnObject, with errors wrapped into OperationException.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public static class RechargeOrderDtBr
    {
        public static OperationResult ReturnRechargeOrderDtToTransferCredit(DataBase pDataBase,
                                                                  DataFieldCollection pValuesOrig,
                                                                  DataFieldCollection pValuesDest)
        {
            SqlQuery lSqlQuery;
            DataTable lDataTable;
            OperationResult lOperationResult = new OperationResult();
            string lQuery = string.Empty;

            try
            {
                lQuery = QueryDictionaries.RechargeOrderDtQd.qRechargeOrderDtListByCard;
                lSqlQuery = new SqlQuery(pDataBase, lQuery);
                foreach (DataField lDataField in pValuesOrig.Keys)
                {
                    // Only ISS_ID, CD_ID and CRD_SNR are bound from the origin collection; other
                    // keys are ignored. The "_ORIG" suffix keeps them apart from the destination
                    // values, so ISS_ID is bound as ISS_ID_ORIG.
                    if (lDataField == TableDefinitions.RechargeOrderDtTd._ISS_ID
                        || lDataField == TableDefinitions.RechargeOrderDtTd._CD_ID
                        || lDataField == TableDefinitions.RechargeOrderDtTd._CRD_SNR)
                    {
                        lSqlQuery.AddParameter(lDataField.Name + "_ORIG", pValuesOrig[lDataField]);
                    }
                }
                foreach (DataField lDataField in pValuesDest.Keys)
                {
                    // Destination keys are matched against the CardTd field definitions, not the
                    // RechargeOrderDtTd ones, and bound with "_DEST", for example CRD_SNR_DEST.
                    if (lDataField == TableDefinitions.CardTd._ISS_ID
                        || lDataField == TableDefinitions.CardTd._CD_ID
                        || lDataField == TableDefinitions.CardTd._CRD_SNR)
                    {
                        lSqlQuery.AddParameter(lDataField.Name + "_DEST", pValuesDest[lDataField]);
                    }
                }
                // ROD_STATUS is taken from the origin collection, outside the filtered loop above,
                // so the caller must put it there.
                lSqlQuery.AddParameter(TableDefinitions.RechargeOrderDtTd._ROD_STATUS.Name,
                    pValuesOrig[TableDefinitions.RechargeOrderDtTd._ROD_STATUS]);
                lDataTable = lSqlQuery.ExecuteDataTable();
                lOperationResult.ReturnObject = lDataTable;
            }
            catch (Exception e)
            {
                lOperationResult.OperationException = new SerializableException(e);
            }

            return lOperationResult;
        }
    }
}
