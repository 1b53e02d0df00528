using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosCardActionsDo: card actions, the issuer applications they act on and the
    /// products that trigger them.
    /// </summary>
    public static class PosCardActions
    {
        private static readonly string qList = "SELECT * FROM " + PosCardActionsTd.TableName + " PCA WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code and status; the description matches anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PCA", pFilterValues, pPage, pRowCount, PosCardActionsTd._PCA_DESC);
        }

        /// <summary>
        /// Inserts the card action, then its application and product links with the new PCA_CODE.
        /// The first child result returns the new code.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pApplications, List<DataFieldCollection> pProducts)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vAction = PosCardActionsDo.Insert(pValues, t, pConnInfo);
                if (vAction.IsValid)
                    InsertLinks(t, vAction, vAction.ReturnObject, pApplications, pProducts);
                return vAction;
            }, "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Updates the card action (PCA_CODE in pValues) and replaces its application and product links.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pApplications, List<DataFieldCollection> pProducts)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vAction = PosCardActionsDo.Update(t, pValues);
                if (vAction.IsValid)
                {
                    DeleteLinks(t, vAction, pValues);
                    if (vAction.IsValid)
                        InsertLinks(t, vAction, pValues[PosCardActionsTd._PCA_CODE], pApplications, pProducts);
                }
                return vAction;
            }, "UPDATE_SUCCESSFULLY");
        }

        /// <summary>
        /// Deletes the card action (PCA_CODE in pValues) with its application and product links.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vResult = new OperationResult();
                DeleteLinks(t, vResult, pValues);
                if (vResult.IsValid)
                    vResult.ChildOperationResults.Add(PosCardActionsDo.Delete(t, pValues));
                return vResult;
            }, "DELETE_SUCCESSFULLY");
        }

        private static void DeleteLinks(Transaction pTransaction, OperationResult pResult, DataFieldCollection pValues)
        {
            pResult.ChildOperationResults.Add(PosCardActionsXApplicationsDo.Delete(pTransaction, pValues));
            DataFieldCollection vKey = new DataFieldCollection();
            vKey.Add(PosProductsXCardActionsTd._CA_CODE, pValues[PosCardActionsTd._PCA_CODE]);
            pResult.ChildOperationResults.Add(PosProductsXCardActionsDo.Delete(pTransaction, vKey));
        }

        private static void InsertLinks(Transaction pTransaction, OperationResult pResult, object pCode, List<DataFieldCollection> pApplications, List<DataFieldCollection> pProducts)
        {
            foreach (DataFieldCollection vApplication in pApplications)
            {
                vApplication[PosCardActionsXApplicationsTd._PCA_CODE] = pCode;
                pResult.ChildOperationResults.Add(PosCardActionsXApplicationsDo.Insert(pTransaction, vApplication));
            }
            foreach (DataFieldCollection vProduct in pProducts)
            {
                vProduct[PosProductsXCardActionsTd._CA_CODE] = pCode;
                pResult.ChildOperationResults.Add(PosProductsXCardActionsDo.Insert(pTransaction, vProduct));
            }
        }
    }
}
