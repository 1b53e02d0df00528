using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosProductsDo: the POS product catalogue. A product comes with its own card
    /// action (bound to an issuer application) and the application it recharges.
    /// </summary>
    public static class PosProducts
    {
        private static readonly string qList = "SELECT * FROM " + PosProductsTd.TableName + " PP WHERE 1 = 1";

        private static readonly string qActiveList =
            "SELECT PP.*, PP." + PosProductsTd._PP_CODE.Name + " || ' - ' || PP." + PosProductsTd._PP_SHORTDESC.Name + " PPCodeDesc" +
            " FROM " + PosProductsTd.TableName + " PP WHERE 1 = 1";

        private static readonly string qCardActionsXProducts =
            "SELECT PXC.*, PP." + PosProductsTd._PP_SHORTDESC.Name +
            " FROM " + PosProductsXCardActionsTd.TableName + " PXC" +
            " JOIN " + PosProductsTd.TableName + " PP ON PP." + PosProductsTd._PP_CODE.Name + " = PXC." + PosProductsXCardActionsTd._PP_CODE.Name +
            " WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code, group, main group and status; the descriptions match anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PP", pFilterValues, pPage, pRowCount, PosProductsTd._PP_SHORTDESC, PosProductsTd._PP_LONGDESC);
        }

        /// <summary>
        /// The active products (PP_STATUS 'A'), with PPCodeDesc = "code - short description".
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(PosProductsTd._PP_STATUS, "A");
            return TableQuery.List(pConnInfo, qActiveList, "PP", vFilter, 0, 0);
        }

        /// <summary>
        /// The active main groups (PMG_STATUS 'A').
        /// </summary>
        public static OperationResult MainGroupList(ConnectionInfo pConnInfo)
        {
            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(PosMainGroupsTd._PMG_STATUS, "A");
            return TableQuery.List(pConnInfo, "SELECT * FROM " + PosMainGroupsTd.TableName + " PMG WHERE 1 = 1", "PMG", vFilter, 0, 0);
        }

        /// <summary>
        /// The products linked to the card action in the filter (CA_CODE).
        /// </summary>
        public static OperationResult ListCardActionsXProducts(DataFieldCollection pFilterValues, ConnectionInfo pConnInfo)
        {
            return TableQuery.List(pConnInfo, qCardActionsXProducts, "PXC", pFilterValues, 0, 0);
        }

        /// <summary>
        /// Inserts the product, its card action, the card action's applications, the product x card
        /// action links and, when an application is chosen, the recharge link. The first child result
        /// returns the new PP_CODE.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pProduct, DataFieldCollection pCardAction, List<DataFieldCollection> pCardActionsXApplications, List<DataFieldCollection> pProductsXCardActions, DataFieldCollection pRechargeProductsXApplications)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vProduct = PosProductsDo.Insert(pProduct, t, pConnInfo);
                if (!vProduct.IsValid) return vProduct;
                OperationResult vAction = PosCardActionsDo.Insert(pCardAction, t, pConnInfo);
                vProduct.ChildOperationResults.Add(vAction);
                if (!vProduct.IsValid) return vProduct;

                foreach (DataFieldCollection vApplication in pCardActionsXApplications)
                {
                    vApplication[PosCardActionsXApplicationsTd._PCA_CODE] = vAction.ReturnObject;
                    vProduct.ChildOperationResults.Add(PosCardActionsXApplicationsDo.Insert(t, vApplication));
                }
                foreach (DataFieldCollection vLink in pProductsXCardActions)
                {
                    vLink[PosProductsXCardActionsTd._PP_CODE] = vProduct.ReturnObject;
                    vLink[PosProductsXCardActionsTd._CA_CODE] = vAction.ReturnObject;
                    vProduct.ChildOperationResults.Add(PosProductsXCardActionsDo.Insert(t, vLink));
                }
                if (HasApplication(pRechargeProductsXApplications))
                {
                    pRechargeProductsXApplications[RechargeProductsXApplicationsTd._PP_CODE] = vProduct.ReturnObject;
                    vProduct.ChildOperationResults.Add(RechargeProductsXApplicationsDo.Insert(t, pRechargeProductsXApplications));
                }
                return vProduct;
            }, "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Updates the product and its card action (PCA_CODE in pCardAction), replaces the card action's
        /// applications and updates the recharge link. The product x card action links stay as they are.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pProduct, DataFieldCollection pCardAction, List<DataFieldCollection> pCardActionsXApplications, List<DataFieldCollection> pProductsXCardActions, DataFieldCollection pRechargeProductsXApplications)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vProduct = PosProductsDo.Update(t, pProduct);
                if (!vProduct.IsValid) return vProduct;
                vProduct.ChildOperationResults.Add(PosCardActionsDo.Update(t, pCardAction));
                vProduct.ChildOperationResults.Add(PosCardActionsXApplicationsDo.Delete(t, pCardAction));
                if (!vProduct.IsValid) return vProduct;
                foreach (DataFieldCollection vApplication in pCardActionsXApplications)
                    vProduct.ChildOperationResults.Add(PosCardActionsXApplicationsDo.Insert(t, vApplication));
                if (HasApplication(pRechargeProductsXApplications))
                    vProduct.ChildOperationResults.Add(RechargeProductsXApplicationsDo.Update(t, pRechargeProductsXApplications));
                return vProduct;
            }, "UPDATE_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosProductsDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }

        private static bool HasApplication(DataFieldCollection pValues)
        {
            return pValues.ContainsKey(RechargeProductsXApplicationsTd._APP_ID) && !string.IsNullOrEmpty(Convert.ToString(pValues[RechargeProductsXApplicationsTd._APP_ID]));
        }
    }
}
