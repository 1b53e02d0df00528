using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Reads the locations (LOCATIONS).
    /// </summary>
    public static class Locations
    {
        /// <summary>
        /// The locations matching the filter values (LocationsQd.qLocations); ReturnObject is the
        /// DataTable ordered by description.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult lResult = new OperationResult();
            try
            {
                SqlQuery lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), LocationsQd.qLocations);
                lSqlQuery.AddParameter(pFilterValues);
                lSqlQuery.Query += " ORDER BY " + TableDefinitions.LocationsTd._LOC_DESC.Name + " ASC";
                lResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// The active locations (LOC_STATUS 'A').
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            return TableQuery.List(pConnInfo, QueryDictionaries.LocationsQd.qActiveList, null, null, 0, 0);
        }
    }
}
