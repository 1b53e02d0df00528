using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public static class DataScheduledHours
    {
        private static OperationResult IncrementSchedule(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            var start = new OperationResult();
            try
            {
            }
            catch (Exception ex)
            {
                start.OperationException = new SerializableException(ex);
            }

            return start;
        }

        private static OperationResult SetSchedule(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            var start = new OperationResult();
            try
            {
            }
            catch (Exception ex)
            {
                start.OperationException = new SerializableException(ex);
            }

            return start;
        }
        private static OperationResult LoadSchedule(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            var start = new OperationResult();

            try
            {
                // The shop, service type and date values are placed into the query text in this
                // order, so they must match the placeholder positions {0}, {1} and {2}.
                string vSql = string.Format(QueryDictionaries.DataScheduledHoursQd.qGetDataScheduledHours,
                    pFields[DataScheduledHoursTd._SHO_ID],
                    pFields[DataScheduledHoursTd._TPS_ID],
                    pFields[DataScheduledHoursTd._DSH_DATE]);

                var select = new SelectCommand(vSql);
                start.ReturnObject = select.ReturnData(Instance.CreateDatabase(pConnInfo));

                // An empty result is reported as a not-found error, but the empty table stays in
                // ReturnObject, so callers must check OperationException before reading rows.
                if (((DataTable)start.ReturnObject).Rows.Count == 0)
                    start.OperationException = new SerializableException(new Exception("Registro não encontrado."));


            }
            catch (Exception ex)
            {

                // Failures are returned in the result rather than thrown.
                start.OperationException = new SerializableException(ex);
            }

            return start;
        }
    }
}
