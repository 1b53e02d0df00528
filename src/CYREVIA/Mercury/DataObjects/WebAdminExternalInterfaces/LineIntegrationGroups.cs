using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Line integration groups (LINEINTEGRATIONGROUPS) and the integrations each one holds.
    /// </summary>
    public static class LineIntegrationGroups
    {
        /// <summary>
        /// Every group matching the filter values; ReturnObject is the DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return LineIntegrationGroupsDo.List(pConnInfo, pFilterValues, string.Empty, 0, 0);
        }

        /// <summary>
        /// One page of the groups matching the filter values; ReturnObject is the paged Data.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return LineIntegrationGroupsDo.List(pConnInfo, pFilterValues, string.Empty, pPage, pRowCount);
        }

        /// <summary>
        /// The group with the given id; ReturnObject is its DataRow, or null when there is none.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pLigId)
        {
            DataFieldCollection lFilter = new DataFieldCollection();
            lFilter.Add(LineIntegrationGroupsTd._LIG_ID, pLigId);

            OperationResult lResult = List(pConnInfo, lFilter);
            if (lResult.IsValid)
            {
                DataTable lTable = (DataTable)lResult.ReturnObject;
                lResult.ReturnObject = (lTable != null && lTable.Rows.Count > 0) ? lTable.Rows[0] : null;
            }
            return lResult;
        }

        /// <summary>
        /// Inserts the group (no LIG_ID given) or updates it; when pIntegrations is given, the
        /// group's integrations are then brought in line with it. ReturnObject is the group id.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues, List<DataFieldCollection> pIntegrations)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                OperationResult vChild = LineIntegrationGroupsDo.Save(pValues, vDiTrans);
                vResult.ChildOperationResults.Add(vChild);
                if (vResult.IsValid)
                {
                    vDiTrans.Commit();
                    vResult.ReturnObject = vChild.ReturnObject;
                    if (pIntegrations != null)
                        vResult.ChildOperationResults.Add(CYREVIA.Mercury.DataObjects.DataObjects.LineIntegXLineIntegGroups.Save(pConnInfo, pIntegrations, Convert.ToInt32(vChild.ReturnObject)));
                    if (vResult.IsValid)
                    {
                        if (pValues.ContainsKey(LineIntegrationGroupsTd._LIG_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                        else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                    }
                }
                else vDiTrans.Rollback();
            }
            catch (Exception ex)
            {
                if (vDiTrans != null) vDiTrans.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
