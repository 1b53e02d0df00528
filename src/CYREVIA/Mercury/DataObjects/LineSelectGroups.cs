/*
 * Returns all line select groups sorted by description ascending by adding an ORDER BY to the
 * stored query. An empty table is still returned, and errors are captured in the result rather
 * than thrown.
 */
using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineSelectGroups
    {
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            OperationResult lfrResult = new OperationResult();
            try
            {
                DataBase dbControl = Instance.CreateDatabase(pConnInfo);
                SqlQuery spSqlQuery = new SqlQuery(dbControl, QueryDictionaries.LineSelectGroupsQd.qLineSelectGroups);
                spSqlQuery.Query += " ORDER BY " + TableDefinitions.LineSelectGroupsTd._LSG_DESC.Name + " ASC";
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
