/*
 * Returns all line ranges as a DataTable sorted by description ascending. The ORDER BY clause is
 * added to the stored query text, so that query must end where such a clause can follow. An empty
 * table is still returned as a result, and exceptions end up in the result.
 */
using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineRange
    {
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            OperationResult lfrResult = new OperationResult();
            try
            {
                DataBase dbControl = Instance.CreateDatabase(pConnInfo);
                SqlQuery spSqlQuery = new SqlQuery(dbControl, QueryDictionaries.LineRangeQd.qLineRange);
                spSqlQuery.Query += " ORDER BY " + TableDefinitions.LineRangeTd._LR_DESC.Name + " ASC";
                lfrResult.ReturnObject = spSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }
            return lfrResult;
        }
    }
}
