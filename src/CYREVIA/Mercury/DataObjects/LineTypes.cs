/*
 * Lists line types filtered by the given field values and sorted by description.
 */
using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineTypes
    {
        public static OperationResult List(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult lfrResult = new OperationResult();
            try
            {
                DataBase dbControl = Instance.CreateDatabase(pConnInfo);
                SqlQuery spSqlQuery = new SqlQuery(dbControl, QueryDictionaries.LineTypesQd.qLineTypes);

                // Parameters are bound before the ORDER BY is added. The sort clause appends only
                // text, so any filter placeholders in the query are unaffected.
                spSqlQuery.AddParameter(pValues);

                spSqlQuery.Query += " ORDER BY " + TableDefinitions.LineTypesTd._LT_DESC.Name + " ASC";

                // The table is returned even when it has no rows. Exceptions, including bad
                // parameters, are recorded in the result.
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
