/*
 * Runs the qUsagePlan query with every entry of pUsagePlan bound as a parameter, and returns the
 * rows as a DataTable inside an OperationResult; any exception is captured there instead of being
 * thrown.
 */
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    using System;
    using System.Collections.Generic;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
    [Serializable]
    public static class UsagePlan
    {

        #region Public Methods

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pUsagePlan)
        {
            DataBase lDataBase;
            SqlQuery lSqlQuery;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, UsagePlanQd.qUsagePlan);

                // The whole collection is passed at once, so each entry's name becomes a parameter
                // name for qUsagePlan.
                lSqlQuery.AddParameter(pUsagePlan);

                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        #endregion

    }
}
