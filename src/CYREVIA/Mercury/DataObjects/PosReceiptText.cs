/*
 * Lists, inserts, updates and deletes the text lines of POS receipts through TableQuery, in the
 * same way as the receipt facade. ListByReceiptId builds a filter from a receipt code alone and
 * reuses the paged List, so every listing goes through the same query with alias PRT.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosReceiptTextDo: the text lines of a POS receipt.
    /// </summary>
    public static class PosReceiptText
    {
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // Passes page 0 and row count 0 on to the paged overload.
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, PosReceiptTextQd.qPosReceiptTextQd, "PRT", pFilterValues, pPage, pRowCount);
        }

        /// <summary>
        /// One page of the receipt's lines.
        /// </summary>
        public static OperationResult ListByReceiptId(ConnectionInfo pConnInfo, decimal pPR_CODE, int pPage, int pRowCount)
        {
            // A new filter holding only PR_CODE, so every line of that receipt matches; for
            // example, pPR_CODE 12 filters on PR_CODE = 12.
            DataFieldCollection vFilter = new DataFieldCollection();
            vFilter.Add(PosReceiptTextTd._PR_CODE, pPR_CODE);
            // pPage and pRowCount pass through unchanged.
            return List(pConnInfo, vFilter, pPage, pRowCount);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Insert takes the values before the transaction and the connection info; Update and
            // Delete take the transaction first.
            return TableQuery.Execute(pConnInfo, t => PosReceiptTextDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosReceiptTextDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }

        /// <summary>
        /// Deletes the lines matching pValues (PR_CODE and PRT_LINENBR: one line).
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosReceiptTextDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
