using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosProductsConditionsDo: POS product conditions and the products each applies to.
    /// </summary>
    public static class PosProductsConditions
    {
        private static readonly string qList = "SELECT * FROM " + PosProductsConditionsTd.TableName + " PPC WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code and BIN; the description matches anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PPC", pFilterValues, pPage, pRowCount, PosProductsConditionsTd._PPC_DESCRIPTION);
        }

        /// <summary>
        /// Inserts the condition, then one product link per detail row with the new PPC_CODE.
        /// The first child result returns the new code.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pMaster, List<DataFieldCollection> pDetails)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vMaster = PosProductsConditionsDo.Insert(pMaster, t, pConnInfo);
                if (vMaster.IsValid)
                    InsertDetails(t, vMaster, vMaster.ReturnObject, pDetails);
                return vMaster;
            }, "INSERT_SUCCESSFULLY");
        }

        /// <summary>
        /// Updates the condition and replaces its product links by the detail rows.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pMaster, List<DataFieldCollection> pDetails)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                OperationResult vMaster = PosProductsConditionsDo.Update(t, pMaster);
                if (vMaster.IsValid)
                {
                    DataFieldCollection vKey = new DataFieldCollection();
                    vKey.Add(PosProductsXPosProdConditionsTd._PPC_CODE, pMaster[PosProductsConditionsTd._PPC_CODE]);
                    vMaster.ChildOperationResults.Add(PosProductsXPosProdConditionsDo.Delete(t, vKey));
                    if (vMaster.IsValid)
                        InsertDetails(t, vMaster, pMaster[PosProductsConditionsTd._PPC_CODE], pDetails);
                }
                return vMaster;
            }, "UPDATE_SUCCESSFULLY");
        }

        /// <summary>
        /// Deletes the condition's product links, then the condition.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t =>
            {
                DataFieldCollection vKey = new DataFieldCollection();
                vKey.Add(PosProductsXPosProdConditionsTd._PPC_CODE, pValues[PosProductsConditionsTd._PPC_CODE]);
                OperationResult vLinks = PosProductsXPosProdConditionsDo.Delete(t, vKey);
                if (vLinks.IsValid)
                    vLinks.ChildOperationResults.Add(PosProductsConditionsDo.Delete(t, pValues));
                return vLinks;
            }, "DELETE_SUCCESSFULLY");
        }

        private static void InsertDetails(Transaction pTransaction, OperationResult pResult, object pCode, List<DataFieldCollection> pDetails)
        {
            foreach (DataFieldCollection vDetail in pDetails)
            {
                vDetail[PosProductsXPosProdConditionsTd._PPC_CODE] = pCode;
                pResult.ChildOperationResults.Add(PosProductsXPosProdConditionsDo.Insert(pTransaction, vDetail));
                if (!pResult.IsValid) return;
            }
        }
    }
}
