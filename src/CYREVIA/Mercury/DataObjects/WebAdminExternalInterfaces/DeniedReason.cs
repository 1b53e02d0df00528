/*
 * Reads denied-reason data: a list of denied-reason modes sorted by description, a single
 * denied-reason row by DRM_ID, and a list that forwards the caller's filters. GetRow and
 * ListDeniedReason both go through DeniedReasonDo.List, and GetRow keeps only the first row.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class DeniedReason
    {
        public static OperationResult LoadComboDeniedReasonMode(ConnectionInfo pConnInfo)
        {
            OperationResult vResult = new OperationResult();

            try
            {
                DataBase vConnection = Instance.CreateDatabase(pConnInfo);

                // Selects each mode's id and description, sorted alphabetically by description.
                string vSQLSelect =
                    @"SELECT DRM.DRM_ID,
                             DRM.DRM_DESCRIPTION
                        FROM DENIEDREASONMODE DRM
                       ORDER BY DRM.DRM_DESCRIPTION ASC";

                vConnection = Instance.CreateDatabase(pConnInfo);

                string vFields = DeniedReasonModeTd._DRM_ID + " AS " + DeniedReasonModeTd._DRM_DESCRIPTION;

                vSQLSelect = String.Concat(string.Format(vSQLSelect, vFields));

                SelectCommand vSelect = new SelectCommand(vSQLSelect);
                // Runs without paging and returns every mode.
                vResult.ReturnObject = vSelect.ReturnData(vConnection);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Filters denied reasons by DRM_ID, so when several match, only the first row returned is
        /// kept.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pDRM_ID)
        {
            OperationResult vResult = new OperationResult();
            DataFieldCollection vFilter;
            DataRow vRow = null;

            try
            {
                vFilter = new DataFieldCollection();
                vFilter.Add(DeniedReasonTd._DRM_ID, pDRM_ID);

                vResult = DeniedReasonDo.List(pConnInfo, vFilter);

                if (vResult.IsValid)
                {
                    DataTable vTable = (DataTable)vResult.ReturnObject;

                    if (vTable.Rows.Count > 0)
                        vRow = vTable.Rows[0];
                }
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            // Set after the try, so the table from List is replaced by the first row, or by null
            // when nothing matched or an exception was caught.
            vResult.ReturnObject = vRow;

            return vResult;
        }
        /// <summary>
        /// Forwards the caller's filters to DeniedReasonDo.List and returns its result untouched.
        /// </summary>
        public static OperationResult ListDeniedReason(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return DeniedReasonDo.List(pConnInfo, pFilterValues);
        }
    }
}
