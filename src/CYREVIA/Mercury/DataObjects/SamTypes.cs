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
        /// The SAM types (no filter values: every type; else the types of the SAMs matching them,
        /// SamTd columns such as the issuer).
        /// </summary>
        public static OperationResult ListByIssuer(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            if (pFilterValues == null || pFilterValues.Count == 0)
                return TableQuery.List(pConnInfo, "SELECT * FROM " + SamTypesTd.TableName + " STP WHERE 1 = 1", "STP", pFilterValues, 0, 0);
            return TableQuery.List(pConnInfo, "SELECT DISTINCT STP.* FROM " + SamTypesTd.TableName + " STP, " + SamTd.TableName + " SAM WHERE SAM."
                + SamTd._STP_ID.Name + " = STP." + SamTypesTd._STP_ID.Name, "SAM", pFilterValues, 0, 0);
        }
    }
}
