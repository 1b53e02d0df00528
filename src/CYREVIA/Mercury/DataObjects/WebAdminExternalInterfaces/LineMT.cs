using System;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Lines (LINEMT): listing, one line by id, and save through LineMtDo.
    /// </summary>
    public static class LineMT
    {
        /// <summary>
        /// Every line matching the filter values; ReturnObject is the DataTable.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return LineMtDo.List(pConnInfo, pFilterValues, string.Empty, 0, 0);
        }

        /// <summary>
        /// One page of the lines matching the filter values; ReturnObject is the paged Data.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return LineMtDo.List(pConnInfo, pFilterValues, string.Empty, pPage, pRowCount);
        }

        /// <summary>
        /// The line with the given id; ReturnObject is its DataRow, or null when there is none.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pLmId)
        {
            DataFieldCollection lFilter = new DataFieldCollection();
            lFilter.Add(LineMtTd._LM_ID, pLmId);

            OperationResult lResult = List(pConnInfo, lFilter);
            if (lResult.IsValid)
            {
                DataTable lTable = (DataTable)lResult.ReturnObject;
                lResult.ReturnObject = (lTable != null && lTable.Rows.Count > 0) ? lTable.Rows[0] : null;
            }
            return lResult;
        }

        /// <summary>
        /// Inserts the line (no LM_ID given) or updates it, in one transaction; ReturnObject is the
        /// line id.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction vDiTrans = null;
            OperationResult vResult = new OperationResult();

            try
            {
                vDiTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                OperationResult vChild = LineMtDo.Save(pValues, vDiTrans);
                vResult.ChildOperationResults.Add(vChild);
                if (vResult.IsValid)
                {
                    vDiTrans.Commit();
                    vResult.ReturnObject = vChild.ReturnObject;
                    if (pValues.ContainsKey(LineMtTd._LM_ID)) vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    else vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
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

        /// <summary>
        /// One page of the lines for the search pop-up (SearchPopup.aspx and uc_Search call it by name): ID,
        /// DESCRIPTION_SHORT and DESCRIPTION, by id (when above 0), description part and status (when given).
        /// </summary>
        public static OperationResult Search(int pId, string pDescription, string pStatus, int pPage, int pRowCount, ConnectionInfo pConnInfo)
        {
            OperationResult vResult = new OperationResult();
            FieldList vFields = new FieldList();

            try
            {
                string vQuery = "SELECT LM_ID AS ID, LM_DESCSHORT AS DESCRIPTION_SHORT, LM_DESC AS DESCRIPTION FROM LINEMT WHERE 1 = 1";
                if (pId > 0)
                {
                    vQuery += " AND LM_ID = >>LM_ID";
                    vFields.Add(LineMtTd._LM_ID.Name, pId);
                }
                if (!string.IsNullOrEmpty(pDescription))
                {
                    vQuery += " AND LM_DESC LIKE >>LM_DESC";
                    vFields.Add(LineMtTd._LM_DESC.Name, "%" + pDescription + "%");
                }
                if (!string.IsNullOrEmpty(pStatus))
                {
                    vQuery += " AND LM_STATUS = >>LM_STATUS";
                    vFields.Add(LineMtTd._LM_STATUS.Name, pStatus);
                }
                vQuery += " ORDER BY LM_ID ASC";

                SelectCommand vCommand = new SelectCommand(vQuery);
                vCommand.Fields.AddRange(vFields);
                vResult.ReturnObject = vCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
