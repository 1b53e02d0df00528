using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over the links between POS products and card actions.
    /// </summary>
    public static class PosProductsXCardActions
    {
        private static readonly string qApplications =
            "SELECT PXC." + PosProductsXCardActionsTd._PP_CODE.Name + ", PXC." + PosProductsXCardActionsTd._CA_CODE.Name + " PCA_CODE" +
            ", CXA." + PosCardActionsXApplicationsTd._ISS_ID.Name + ", CXA." + PosCardActionsXApplicationsTd._APP_ID.Name +
            " FROM " + PosProductsXCardActionsTd.TableName + " PXC" +
            " LEFT JOIN " + PosCardActionsXApplicationsTd.TableName + " CXA ON CXA." + PosCardActionsXApplicationsTd._PCA_CODE.Name + " = PXC." + PosProductsXCardActionsTd._CA_CODE.Name +
            " WHERE 1 = 1";

        /// <summary>
        /// The card actions (PCA_CODE) of the product in the filter (PP_CODE) with the issuer and
        /// application each card action is bound to.
        /// </summary>
        public static OperationResult ListApplicationByProductId(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, qApplications, "PXC", pFilterValues, 0, 0);
        }
    }
}
