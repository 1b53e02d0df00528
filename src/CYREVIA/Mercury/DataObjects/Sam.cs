using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the SAM modules.
    /// </summary>
    public static class Sam
    {
        /// <summary>
        /// The active SAMs matching the filter values (issuer, SAM type, ...).
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, SamQd.qActiveList, null, pFilterValues, 0, 0);
        }
    }
}
