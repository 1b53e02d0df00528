/*
 * Returns the rows from LineIntegTimeGroupsDo.List for a given filter, passing its OperationResult
 * back unchanged.
 */
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Data.Common;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions.Queries;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Holds no state. Its only member is the List method below.
    /// </summary>
    public static class LineIntegTimeGroups
    {
        /// <summary>
        /// Retorna os registros do LineIntegTimeGroupsDo.List.
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pFilterValues">DataFieldCollection</param>
        /// <returns>DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // The string argument is always empty and the two integers are always zero. Callers
            // can change only the connection and the filter.
            return LineIntegTimeGroupsDo.List(pConnInfo, pFilterValues, string.Empty, 0, 0);
        }
    }
}
