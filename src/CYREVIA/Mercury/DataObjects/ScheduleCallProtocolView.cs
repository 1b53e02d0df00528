/*
 * Fetches call-protocol view rows of scheduled hours for an external user and an action, either
 * all of them or the single entry picked by its scheduled-hours id. Both overloads create a
 * database from the connection info, bind the ids as named parameters, and return the resulting
 * DataTable in an OperationResult. Failures go into OperationException rather than being thrown,
 * and an empty table is returned without an error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ScheduleCallProtocolView
    {
        /// <summary>
        /// The parameter names come from the table definitions, so they must match the placeholders
        /// in the query text.
        /// </summary>
        public static OperationResult ReturnDataScheduledHoursToPrococolView(ConnectionInfo pConnectionInfo, decimal pEusrId, decimal pTpsaId)
        {
            var result = new OperationResult();
            var sql = "";
            try
            {
                var webSalesDataBase = Instance.CreateDatabase(pConnectionInfo);
                sql = DataScheduledHoursQd.qDataScheduledCallProtocolView;
                var queryObject = new SqlQuery(webSalesDataBase, sql);

                queryObject.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                queryObject.AddParameter(TpsActionTd._TPSA_ID.Name, pTpsaId);

                var dt = queryObject.ExecuteDataTable();
                result.ReturnObject = dt;

            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Runs a separate query that also filters on pDshId; a missing entry yields an empty
        /// table, not an exception.
        /// </summary>
        public static OperationResult ReturnDataScheduledHoursToPrococolView(ConnectionInfo pConnectionInfo, decimal pEusrId, decimal pTpsaId, decimal pDshId)
        {
            var result = new OperationResult();
            var sql = "";
            try
            {
                var webSalesDataBase = Instance.CreateDatabase(pConnectionInfo);
                sql = DataScheduledHoursQd.qDataOneScheduledCallProtocolView;
                var queryObject = new SqlQuery(webSalesDataBase, sql);

                queryObject.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                queryObject.AddParameter(TpsActionTd._TPSA_ID.Name, pTpsaId);
                queryObject.AddParameter(DataScheduledHoursTd._DSH_ID.Name, pDshId);

                var dt = queryObject.ExecuteDataTable();
                result.ReturnObject = dt;

            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
    }
}
