/*
 * Lists, links and unlinks the transport providers of an SCM device. List joins the link table to
 * the provider and device tables and filters only by the foreign-key columns.
 * TransportProviderList supplies the providers to choose from. Insert and Delete each run a Do
 * call through TableQuery.Execute in a new transaction.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over TransportProvidersXScmDevicesDo: the transport providers linked to an SCM device.
    /// </summary>
    public static class TransportProvidersXScmDevices
    {
        /// <summary>
        /// The provider's TP_NAMEONCARD is returned as DESCRIPTION, and the trailing WHERE 1 = 1
        /// lets TableQuery.List append AND TPSD.column = value clauses.
        /// </summary>
        private static readonly string qList =
            "SELECT TPSD." + TransportProvidersXScmDevicesTd._TPSD_ID.Name + ", TPSD." + TransportProvidersXScmDevicesTd._TP_ID.Name + ", TPSD." + TransportProvidersXScmDevicesTd._SD_ID.Name +
            ", TPSD." + TransportProvidersXScmDevicesTd._TPSD_STATUS.Name + ", TPSD." + TransportProvidersXScmDevicesTd._TPSD_REGDATE.Name + ", TPSD." + TransportProvidersXScmDevicesTd._TPSD_REGUSER.Name +
            ", TP." + TransportProvidersTd._TP_NAMEONCARD.Name + " DESCRIPTION, SD." + ScmDevicesTd._SD_DESC.Name +
            " FROM " + TransportProvidersXScmDevicesTd.TableName + " TPSD" +
            " JOIN " + TransportProvidersTd.TableName + " TP ON TP." + TransportProvidersTd._TP_ID.Name + " = TPSD." + TransportProvidersXScmDevicesTd._TP_ID.Name +
            " JOIN " + ScmDevicesTd.TableName + " SD ON SD." + ScmDevicesTd._SD_ID.Name + " = TPSD." + TransportProvidersXScmDevicesTd._SD_ID.Name +
            " WHERE 1 = 1";

        /// <summary>
        /// The ORDER BY that TransportProviderList appends follows WHERE 1 = 1 directly.
        /// </summary>
        private static readonly string qTransportProviders =
            "SELECT TP." + TransportProvidersTd._TP_ID.Name + ", TP." + TransportProvidersTd._TP_NAMEONCARD.Name + " DESCRIPTION FROM " + TransportProvidersTd.TableName + " TP WHERE 1 = 1";

        /// <summary>
        /// Links of the device in the filter (SD_ID, and TP_ID when given), with the provider's name (DESCRIPTION).
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            // TableQuery.Only keeps only the FKFields of the filter, so no other value the caller
            // passes adds a condition. When none of them is present, every link is listed.
            return TableQuery.List(pConnInfo, qList, "TPSD", TableQuery.Only(pFilterValues, TransportProvidersXScmDevicesTd.FKFields), pPage, pRowCount);
        }

        /// <summary>
        /// Every transport provider (TP_ID, DESCRIPTION) for the provider drop-down.
        /// </summary>
        public static OperationResult TransportProviderList(ConnectionInfo pConnInfo)
        {
            // A null alias and a null filter leave the query unchanged, ORDER BY uses the column
            // alias, and 0, 0 returns the whole table.
            return TableQuery.List(pConnInfo, qTransportProviders + " ORDER BY DESCRIPTION", null, null, 0, 0);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => TransportProvidersXScmDevicesDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => TransportProvidersXScmDevicesDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
