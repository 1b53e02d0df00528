using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// The SAM types.
    /// </summary>
    public static class SamTypes
    {
        /// <summary>
        /// The SAM types matching the filter values (none: every type).
        /// </summary>
        public static OperationResult ListByIssuer(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, "SELECT * FROM " + SamTypesTd.TableName + " STP WHERE 1 = 1", "STP", pFilterValues, 0, 0);
        }
    }
}
