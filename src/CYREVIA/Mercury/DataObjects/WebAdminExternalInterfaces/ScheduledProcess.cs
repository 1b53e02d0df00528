/*
 * Reads scheduled processes for the admin forms: ListCombo runs the fixed combo query and GetRow
 * runs the list query for one SCHPRC_ID. Each method opens its own database from the connection
 * info, and neither throws: a failure is wrapped into OperationException of the returned result.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Scheduled processes (SCHEDULEDPROCESS): the combo of active processes and one process's row.
    /// </summary>
    public static class ScheduledProcess
    {
        #region Methods

        /// <summary>
        /// Active processes with a package (SCHPRC_ID, SCHPRC_DESC); ReturnObject is a DataTable.
        /// </summary>
        public static OperationResult ListCombo(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(ScheduledProcessQd.qListCombo);
                // ReturnData runs the query without parameters, so the combo's selection (active,
                // with a package) lies wholly in the query text.
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// The process's row; ReturnObject is the DataRow.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo connection, decimal scheduledProcessID)
        {
            DataBase vDataBase = null;
            SqlQuery vSqlQuery = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(connection);

                vSqlQuery = new SqlQuery(vDataBase, ScheduledProcessQd.qList);
                // The id is bound to a parameter named after the SCHPRC_ID column, which is the
                // name the qList text is matched against.
                vSqlQuery.AddParameter(ScheduledProcessTd._SCHPRC_ID.Name, scheduledProcessID);
                // Only the first row is kept; when no row matches, Rows[0] throws and the catch
                // puts that exception in OperationException, leaving ReturnObject unset.
                vResult.ReturnObject = vSqlQuery.ExecuteDataTable().Rows[0];
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        #endregion
    }
}
