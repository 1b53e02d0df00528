using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the applications a POS product recharges.
    /// </summary>
    public static class RechargeProductsXApplications
    {
        private static readonly string qList = "SELECT * FROM " + RechargeProductsXApplicationsTd.TableName + " RPA WHERE 1 = 1";

        /// <summary>
        /// Links filtered by product, issuer and/or application, one page at a time.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "RPA", pFilterValues, pPage, pRowCount);
        }
    }
}
