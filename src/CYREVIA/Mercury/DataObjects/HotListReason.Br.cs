/*
 * Looks up HotListReason rows for one HLR_EXTCODE through qHotListReasonByExtcode on a database
 * opened from pConnectionInfo and returns the DataTable in ReturnObject. Exceptions are wrapped in
 * OperationException, and ReturnObject is then left unset.
 */
using CYREVIA.Framework.DataBase;
using System;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System.Data;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Implementação do módulo TransUsageCsm
    /// </summary>
    public static class HotListReasonBr
    {
        /// <summary>
        /// Retornar HotListReason por HLR_EXTCODE
        /// </summary>
        /// <returns>OperationResult</returns>
        public static OperationResult ReturnHotListReasonByHlrExtcode(ConnectionInfo pConnectionInfo, string pHlrExtcode)
        {
            SqlQuery mSqlQuery;
            DataTable mDataTable;
            DataBase mDataBase;
            OperationResult mOperationResult = new OperationResult();
            string mszQuery = string.Empty;
            try
            {
                mDataBase = Instance.CreateDatabase(pConnectionInfo);
                mszQuery = QueryDictionaries.HotListReasonQd.qHotListReasonByExtcode;
                mSqlQuery = new SqlQuery(mDataBase, mszQuery);
                // The parameter name comes from the HLR_EXTCODE field definition, so it has to
                // match the placeholder used in qHotListReasonByExtcode.
                mSqlQuery.AddParameter(TableDefinitions.HotListReasonTd._HLR_EXTCODE.Name, pHlrExtcode);
                mDataTable = mSqlQuery.ExecuteDataTable();
                mOperationResult.ReturnObject = mDataTable;
            }
            catch (Exception e)
            {
                mOperationResult.OperationException = new SerializableException(e);
            }
            return mOperationResult;
        }
    }
}
