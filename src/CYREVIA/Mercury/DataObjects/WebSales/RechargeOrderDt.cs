/*
 * Fetches recharge order rows by running qListById with the given order values as parameters and
 * returns the DataTable in ReturnObject.
 */
using System;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebSales
{
    public static class RechargeOrderDt
    {
        #region ListById
        public static OperationResult ListById(ConnectionInfo pConnInfo, DataFieldCollection pOrderValues)
        {
            OperationResult operationResult = new OperationResult();

            try
            {
                SqlQuery sqlQry = new SqlQuery(Instance.CreateDatabase(pConnInfo), CYREVIA.Mercury.DataObjects.QueryDictionaries.RechargeOrderDtQd.qListById);
                sqlQry.AddParameter(pOrderValues);

                operationResult.ReturnObject = sqlQry.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                // Failures reach the caller as exceptions instead of being stored in
                // OperationException.
                throw ex;
            }

            return operationResult;
        }
        #endregion
    }
}
