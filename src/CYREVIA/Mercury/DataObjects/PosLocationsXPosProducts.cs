using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the products sold at a POS location (POS_LOCATIONSXPRODUCTS).
    /// </summary>
    public static class PosLocationsXPosProducts
    {
        /// <summary>
        /// The location's products (PL_CODE in pFilterValues) with their short descriptions.
        /// </summary>
        public static OperationResult ListByEusrId(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, PosLocationsXPosProductsQd.qPosLocationsXPosProducts, "PLXP", pFilterValues, 0, 0);
        }
    }
}
