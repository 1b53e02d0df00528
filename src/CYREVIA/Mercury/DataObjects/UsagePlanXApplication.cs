/*
 * Lists the applications linked to a usage plan for one issuer, sorted by short description, and
 * returns them as a DataTable inside an OperationResult, with any exception stored there.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebSales;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UsagePlanXApplication
    {
        public static OperationResult List(DataFieldCollection pFilterValues, ConnectionInfo pConnInfo)
        {
            DataBase lDatabase;
            SqlQuery lComm;
            OperationResult lResult = new OperationResult();
            try
            {
                lDatabase = Instance.CreateDatabase(pConnInfo);
                lComm = new SqlQuery(lDatabase, UsagePlanXApplicationQd.qGetUsagePlanApplicationList);
                // Plan and issuer are read straight from the collection with no ContainsKey check,
                // so both are required filters here.
                lComm.AddParameter(UsagePlanXApplicationTd._UP_ID.Name, pFilterValues[UsagePlanXApplicationTd._UP_ID]);
                lComm.AddParameter(UsagePlanXApplicationTd._ISS_ID.Name, pFilterValues[UsagePlanXApplicationTd._ISS_ID]);
                // The ORDER BY is appended to the query text after the parameters are added, so
                // the base query must not already have its own ORDER BY.
                lComm.Query += " ORDER BY " + ApplicationTd._APP_DESCSHORT.Name + " ASC";
                lResult.ReturnObject = lComm.ExecuteDataTable();
            }
            catch (Exception ex)
            {

                lResult.OperationException = new SerializableException(ex); ;
            }
            return lResult;
        }
    }
}
