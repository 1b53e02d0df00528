using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Provider lookups of the remote card printing batches (the rest of ProviderDo is in ProviderDo.cs).
    /// </summary>
    public static partial class ProviderDo
    {
        /// <summary>
        /// Provider (PRV_ID, PRV_DESC) of the batch pBatchId, or of the batch holding the card
        /// pIssId.pCdId.pCrdSnr; a null argument does not filter. ReturnObject is the DataTable.
        /// </summary>
        public static OperationResult GetProviderInfoByBatch(ConnectionInfo pConnInfo, int? pBatchId, int? pIssId, int? pCdId, int? pCrdSnr)
        {
            OperationResult lResult = new OperationResult();
            try
            {
                SqlQuery lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), ProviderQd.qProviderInfoByBatch);
                if (pBatchId.HasValue)
                {
                    lSqlQuery.Query += " AND RPCB.RPCB_ID = >>RPCB_ID";
                    lSqlQuery.AddParameter("RPCB_ID", pBatchId.Value);
                }
                if (pIssId.HasValue)
                {
                    lSqlQuery.Query += " AND RPCXB.ISS_ID = >>ISS_ID";
                    lSqlQuery.AddParameter("ISS_ID", pIssId.Value);
                }
                if (pCdId.HasValue)
                {
                    lSqlQuery.Query += " AND RPCXB.CD_ID = >>CD_ID";
                    lSqlQuery.AddParameter("CD_ID", pCdId.Value);
                }
                if (pCrdSnr.HasValue)
                {
                    lSqlQuery.Query += " AND RPCXB.CRD_SNR = >>CRD_SNR";
                    lSqlQuery.AddParameter("CRD_SNR", pCrdSnr.Value);
                }
                lResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }
    }
}
