/*
 * Lists, inserts, updates and deletes POS receipts, each method handing its work to TableQuery in
 * a single call. Listing passes the receipt query from PosReceiptQd with its alias. Each write
 * passes TableQuery.Execute a lambda that runs the PosReceiptDo operation on the transaction t,
 * together with a message key for a successful outcome.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosReceiptDo: the POS receipts.
    /// </summary>
    public static class PosReceipt
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Passes page 0 and row count 0 on to the paged overload.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code and status; the description matches anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            // The alias PR is passed along with the query, as the other facades pass the alias
            // their query gives its main table.
            return TableQuery.List(pConnInfo, PosReceiptQd.qPosReceiptQd, "PR", pFilterValues, pPage, pRowCount, PosReceiptTd._PR_DESC);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // PosReceiptDo.Insert takes the values first, then the transaction and the connection
            // info, unlike Update and Delete, which take the transaction first.
            return TableQuery.Execute(pConnInfo, t => PosReceiptDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosReceiptDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosReceiptDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
