/*
 * Answers startup checks for an external user by running fixed StartQd queries and handing back
 * the raw DataTable. Every method follows the same path: create a database from the connection
 * info, bind the user id (plus a TPS action id where needed) by column name, execute, and put the
 * table in OperationResult.ReturnObject. Failures never escape, because any exception is wrapped
 * in a SerializableException on the result. An empty table is returned as a normal result, so
 * callers decide from the row count what each check means.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Web;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using DataObjects;

    public static class Start
    {
        public static OperationResult CheckOrderOpened(ConnectionInfo pConnInfo, decimal pEusrId)
        {
            DataTable lDataTable;
            DataBase lDataBase;
            OperationResult _OpResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                // Parameter names come from the table definition column names, so they must match
                // the placeholders written in the StartQd query text.
                var sqlQuery = new SqlQuery(lDataBase, StartQd.qOrderOpened);
                sqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                lDataTable = sqlQuery.ExecuteDataTable();
                _OpResult.ReturnObject = lDataTable;
            }
            catch (Exception ex)
            {
                // ReturnObject stays unset when this runs, so callers should check
                // OperationException before casting the result to a DataTable.
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult CheckScheduleOpened(ConnectionInfo pConnInfo, decimal pEusrId, decimal pTpsaId)
        {
            DataTable lDataTable;
            DataBase lDataBase;
            SqlQuery lSqlQuery;
            OperationResult _OpResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, StartQd.qScheduleOpened);
                lSqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                // The TPS action id is bound under the name from DataScheduledHoursxTpsActionTd,
                // while CheckNeedScheduleByTpsaId uses the one from TpsActionTd; each name has to
                // match its own query.
                lSqlQuery.AddParameter(DataScheduledHoursxTpsActionTd._TPSA_ID.Name, pTpsaId);
                // Date and time come from the server clock at the moment of the call.
                // DateTime.Today is the date with the time zeroed, and the hour is sent as 24-hour
                // text, so 2:05 PM becomes "14:05".
                lSqlQuery.AddParameter(DataScheduledHoursTd._DSH_DATE.Name, DateTime.Today);
                lSqlQuery.AddParameter(DataScheduledHoursTd._DSH_HOUR.Name, DateTime.Now.ToString("HH:mm"));
                lDataTable = lSqlQuery.ExecuteDataTable();
                _OpResult.ReturnObject = lDataTable;
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult CheckRequestAuthorization(ConnectionInfo pConnInfo, decimal pEusrId)
        {
            DataTable lDataTable;
            DataBase lDataBase;
            OperationResult _OpResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                var sqlQuery = new SqlQuery(lDataBase, StartQd.qRequestAuthotization);
                sqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                lDataTable = sqlQuery.ExecuteDataTable();
                _OpResult.ReturnObject = lDataTable;
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }

        public static OperationResult CheckNeedScheduleByTpsaId(ConnectionInfo pConnInfo, decimal pEusrId,
            decimal pTpsaId)
        {
            DataTable lDataTable;
            DataBase lDataBase;
            OperationResult _OpResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                // Unlike CheckScheduleOpened, no date or hour is bound here, so the result does
                // not depend on when the call is made.
                var lSqlQuery = new SqlQuery(lDataBase, StartQd.qScheduleOpenedByExternalUserByTpsAction);
                lSqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                lSqlQuery.AddParameter(TpsActionTd._TPSA_ID.Name, pTpsaId);
                lDataTable = lSqlQuery.ExecuteDataTable();
                _OpResult.ReturnObject = lDataTable;
            }
            catch (Exception ex)
            {
                _OpResult.OperationException = new SerializableException(ex);
            }
            return _OpResult;
        }
    }
}
