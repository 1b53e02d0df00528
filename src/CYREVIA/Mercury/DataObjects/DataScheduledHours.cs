/*
 * Loads scheduled-hours rows for a shop, service type and date into an OperationResult, and turns
 * any failure into its OperationException instead of throwing. The rows come back as a DataTable
 * from a parameterised query run on a database created from the connection info. Callers must
 * check OperationException before they trust ReturnObject.
 */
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
        /// <summary>
        /// Expects pFields to hold the shop, service type and date columns, and binds each one
        /// under its table-definition column name.
        /// </summary>
        private static OperationResult LoadSchedule(DataFieldCollection pFields, ConnectionInfo pConnInfo)
        {
            var start = new OperationResult();

            try
            {
                // The shop, service type and date values go to the query as its parameters.
                var select = new SqlQuery(Instance.CreateDatabase(pConnInfo), QueryDictionaries.DataScheduledHoursQd.qGetDataScheduledHours);
                select.AddParameter(DataScheduledHoursTd._SHO_ID.Name, pFields[DataScheduledHoursTd._SHO_ID]);
                select.AddParameter(DataScheduledHoursTd._TPS_ID.Name, pFields[DataScheduledHoursTd._TPS_ID]);
                select.AddParameter(DataScheduledHoursTd._DSH_DATE.Name, pFields[DataScheduledHoursTd._DSH_DATE]);
                start.ReturnObject = select.ExecuteDataTable();

                // An empty result counts as an error, yet ReturnObject keeps the empty table, so
                // the caller gets both: zero matching rows give Rows.Count 0 plus a not-found
                // exception.
                if (((DataTable)start.ReturnObject).Rows.Count == 0)
                    start.OperationException = new SerializableException(new Exception("Registro não encontrado."));


            }
            catch (Exception ex)
            {

                // Connection and query errors are wrapped, not rethrown; ReturnObject stays unset
                // when the failure happens before the query runs.
                start.OperationException = new SerializableException(ex);
            }

            return start;
        }
    }
}
