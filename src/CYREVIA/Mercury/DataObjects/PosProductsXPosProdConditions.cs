using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosProductsXPosProdConditionsDo: the products a POS product condition applies to.
    /// </summary>
    public static class PosProductsXPosProdConditions
    {
        private static readonly string qList =
            "SELECT PPX.*, PP." + PosProductsTd._PP_SHORTDESC.Name + ", PPC." + PosProductsConditionsTd._PPC_DESCRIPTION.Name +
            " FROM " + PosProductsXPosProdConditionsTd.TableName + " PPX" +
            " JOIN " + PosProductsTd.TableName + " PP ON PP." + PosProductsTd._PP_CODE.Name + " = PPX." + PosProductsXPosProdConditionsTd._PP_CODE.Name +
            " JOIN " + PosProductsConditionsTd.TableName + " PPC ON PPC." + PosProductsConditionsTd._PPC_CODE.Name + " = PPX." + PosProductsXPosProdConditionsTd._PPC_CODE.Name +
            " WHERE 1 = 1";

        /// <summary>
        /// Links filtered by product (PP_CODE) and/or condition (PPC_CODE), one page at a time, with the
        /// product's short description and the condition's description.
        /// </summary>
        public static OperationResult ListByPosProductId(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PPX", pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// Inserts the link in the caller's transaction and commits it (rolls it back on failure).
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vResult = new OperationResult();
            try
            {
                vResult.ChildOperationResults.Add(PosProductsXPosProdConditionsDo.Insert(pTransaction, pValues));
                if (vResult.IsValid)
                {
                    pTransaction.Commit();
                    vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                }
                else pTransaction.Rollback();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosProductsXPosProdConditionsDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
