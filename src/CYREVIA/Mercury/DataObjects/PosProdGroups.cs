/*
 * Lists, inserts, updates and deletes POS product groups. Both List overloads end in
 * TableQuery.List over qList under the alias PPG, and the shorter one passes 0 for both page and
 * row count. Insert, Update and Delete each run one PosProdGroupsDo call through
 * TableQuery.Execute, which passes in the transaction t and takes the message key reported on
 * success.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static facade over PosProdGroupsDo: product groups of the POS catalogue.
    /// </summary>
    public static class PosProdGroups
    {
        /// <summary>
        /// Selects every column of the product group table; the always-true WHERE 1 = 1 removes no
        /// row.
        /// </summary>
        private static readonly string qList = "SELECT * FROM " + PosProdGroupsTd.TableName + " PPG WHERE 1 = 1";

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return List(pConnInfo, pFilterValues, 0, 0);
        }

        /// <summary>
        /// Filters by code and status; the descriptions match anywhere in the text.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            return TableQuery.List(pConnInfo, qList, "PPG", pFilterValues, pPage, pRowCount, PosProdGroupsTd._PPG_SHORTDESC, PosProdGroupsTd._PPG_LONGDESC);
        }

        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Insert also receives pConnInfo alongside the transaction, unlike Update and Delete
            // below.
            return TableQuery.Execute(pConnInfo, t => PosProdGroupsDo.Insert(pValues, t, pConnInfo), "INSERT_SUCCESSFULLY");
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            return TableQuery.Execute(pConnInfo, t => PosProdGroupsDo.Update(t, pValues), "UPDATE_SUCCESSFULLY");
        }

        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            // Only the product group row is deleted here; nothing else is removed in the same
            // transaction.
            return TableQuery.Execute(pConnInfo, t => PosProdGroupsDo.Delete(t, pValues), "DELETE_SUCCESSFULLY");
        }
    }
}
