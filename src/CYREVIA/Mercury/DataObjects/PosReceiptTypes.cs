using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosReceiptTypesDo: list, insert and update of POS receipt types.
    /// </summary>
    public static class PosReceiptTypes
    {
        private static readonly string qList = "SELECT * FROM " + PosReceiptTypesTd.TableName + " PRT WHERE 1 = 1";

        /// <summary>
        /// Filters by the given columns; PRT_SHORTDESC matches anywhere in the description.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return TableQuery.List(pConnInfo, qList, "PRT", pFilterValues, 0, 0, PosReceiptTypesTd._PRT_SHORTDESC);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosReceiptTypesDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosReceiptTypesDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }
    }
}
