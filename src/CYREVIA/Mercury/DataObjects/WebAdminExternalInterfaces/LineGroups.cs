using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Line groups (LINEGROUPS): listing through LineGroupsDo.
    /// </summary>
    public static class LineGroups
    {
        /// <summary>
        /// Every line group matching the filter values; ReturnObject is the DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return LineGroupsDo.List(pConnInfo, pFilterValues, string.Empty, 0, 0);
        }
    }
}
