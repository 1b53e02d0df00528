/*
 * Reads and saves POS operator groups through PosOperatorGroupsDo. List passes filters and paging
 * straight through. GetRow reuses the id overload of PosOperatorGroupsDo.List and replaces the
 * returned table with its first row. Save runs PosOperatorGroupsDo.Save inside a
 * TableQuery.Execute transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosOperatorGroupsDo: the POS operator groups.
    /// </summary>
    public static class PosOperatorGroups
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues, int pPage, int pRowCount)
        {
            return PosOperatorGroupsDo.List(pConnInfo, pValues, pPage, pRowCount);
        }

        /// <summary>
        /// The group's row (null when there is none).
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pPOG_ID)
        {
            OperationResult vResult = PosOperatorGroupsDo.List(pConnInfo, pPOG_ID);
            DataTable vTable = vResult.ReturnObject as DataTable;
            // If ReturnObject is not a DataTable or has no rows, it becomes null and the rest of
            // the result is kept; from a three-row table only Rows[0] comes back.
            vResult.ReturnObject = vTable != null && vTable.Rows.Count > 0 ? vTable.Rows[0] : null;
            return vResult;
        }

        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosOperatorGroupsDo.Save(pValues, t), "SAVE_SUCCESSFULLY");
        }
    }
}
