/*
 * Lists, inserts, updates and deletes SCM device types through TableQuery. List adds filter
 * clauses to qList, and each write runs its ScmDeviceTypesDo call in a new transaction that
 * commits only on a valid result.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over ScmDeviceTypesDo: list, insert, update and delete of SCM device types.
    /// </summary>
    public static class ScmDeviceTypes
    {
        /// <summary>
        /// The trailing WHERE 1 = 1 lets TableQuery.List append one AND clause per filter value,
        /// using the SDT alias.
        /// </summary>
        private static readonly string qList = "SELECT * FROM " + ScmDeviceTypesTd.TableName + " SDT WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Page 0 with row count 0 makes TableQuery.List return the whole DataTable instead of
            // one page.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by SDT_ID and SDT_STATUS; SDT_DESC matches anywhere in the description.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            // With SDT_DESC as a LIKE field, the filter ab becomes UPPER(SDT.SDT_DESC) LIKE
            // '%AB%'.
            return TableQuery.List(pConnInfo, qList, "SDT", pFilterValues, pPage, pRowCount, ScmDeviceTypesTd._SDT_DESC);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => ScmDeviceTypesDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => ScmDeviceTypesDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => ScmDeviceTypesDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
