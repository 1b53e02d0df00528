using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosMainGroupsDo: main groups of the POS catalogue.
    /// </summary>
    public static class PosMainGroups
    {
        private static readonly string qList = "SELECT * FROM " + PosMainGroupsTd.TableName + " PMG WHERE 1 = 1";

        /// <summary>
        /// Filters by code and status; the descriptions match anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PMG", pFilterValues, pPage, pRowCount, PosMainGroupsTd._PMG_SHORTDESC, PosMainGroupsTd._PMG_LONGDESC);
        }


        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosMainGroupsDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
