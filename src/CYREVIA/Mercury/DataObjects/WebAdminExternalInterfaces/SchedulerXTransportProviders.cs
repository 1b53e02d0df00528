/*
 * Lists and writes links between schedules and transport providers. Both List overloads get their
 * SelectCommand from ListCommand, which appends one AND condition and one parameter per filter key
 * present; one runs it on a database opened from the connection info, the other on the caller's
 * transaction. Insert and Update hand straight to SchedulerXTransportProvidersDo and leave commit
 * or rollback to the caller who owns the transaction.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Transport providers of a schedule (SCHEDULERXTRANSPORTPROVIDERS).
    /// </summary>
    public static class SchedulerXTransportProviders
    {
        #region Methods

        /// <summary>
        /// Links of the filter's SCH_ID, TP_ID and SCHTP_STATUS (each only when given), with the
        /// provider's TP_DESC and TP_NAMEONCARD; ReturnObject is a DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                // A new database is created for each call; errors are not thrown but returned in
                // OperationException.
                vResult.ReturnObject = ListCommand(pFilterValues).ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// As List(ConnectionInfo, ...), inside the caller's transaction.
        /// </summary>
        public static OperationResult List(Transaction pTransaction, DataFieldCollection pFilterValues)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                // Running on the caller's transaction lets the list see rows that transaction has
                // written but not yet committed.
                vResult.ReturnObject = ListCommand(pFilterValues).ReturnData(pTransaction);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        private static SelectCommand ListCommand(DataFieldCollection pFilterValues)
        {
            FieldList vFieldList = new FieldList();
            // The base query must already end in a condition, since each filter is joined with
            // AND; with an empty filter collection it runs as is.
            string vSql = SchedulerXTransportProvidersQd.qList;
            if (pFilterValues.ContainsKey(SchedulerXTransportProvidersTd._SCH_ID))
            {
                // Example: a filter holding SCH_ID 12 and SCHTP_STATUS "A" yields qList + " AND
                // SCHTP.SCH_ID = >>SCH_ID AND SCHTP.SCHTP_STATUS = >>SCHTP_STATUS" with parameters
                // 12 and "A"; each >> name matches the field name added to vFieldList.
                vSql += " AND SCHTP.SCH_ID = >>SCH_ID";
                vFieldList.Add(SchedulerXTransportProvidersTd._SCH_ID.Name, pFilterValues[SchedulerXTransportProvidersTd._SCH_ID].DBToDecimal());
            }
            if (pFilterValues.ContainsKey(SchedulerXTransportProvidersTd._TP_ID))
            {
                vSql += " AND SCHTP.TP_ID = >>TP_ID";
                vFieldList.Add(SchedulerXTransportProvidersTd._TP_ID.Name, pFilterValues[SchedulerXTransportProvidersTd._TP_ID].DBToDecimal());
            }
            if (pFilterValues.ContainsKey(SchedulerXTransportProvidersTd._SCHTP_STATUS))
            {
                vSql += " AND SCHTP.SCHTP_STATUS = >>SCHTP_STATUS";
                // The status is compared as text, while the two ids are converted to decimal.
                vFieldList.Add(SchedulerXTransportProvidersTd._SCHTP_STATUS.Name, pFilterValues[SchedulerXTransportProvidersTd._SCHTP_STATUS].ToString());
            }
            SelectCommand vSelectCommand = new SelectCommand(vSql);
            vSelectCommand.Fields.AddRange(vFieldList);
            return vSelectCommand;
        }

        /// <summary>
        /// Inserts the link inside the caller's transaction (SchedulerXTransportProvidersDo.Insert).
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            // pConnInfo is not used; the insert runs only on pTransaction.
            return SchedulerXTransportProvidersDo.Insert(pValues, pTransaction);
        }

        /// <summary>
        /// Updates the link of SCH_ID and TP_ID inside the caller's transaction (SchedulerXTransportProvidersDo.Update).
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            return SchedulerXTransportProvidersDo.Update(pTransaction, pValues);
        }

        #endregion
    }
}
