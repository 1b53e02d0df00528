/*
 * Builds and runs a SELECT over one object. The column list is the keys of the inherited Data, and
 * the base condition clause is added whenever Conditions is not null. ExecuteDataRow passes the
 * built text and the current Transaction to SqlQuery.
 */
using System;
using System.Linq;
using System.Data;

namespace CYREVIA.Framework.DataBase.Domain
{
    public class SelectDbCommand : BaseDbCommand
    {
        public SelectDbCommand(string _object, Transaction transaction) : base(_object, transaction)
        {

        }

        public DataRow ExecuteDataRow()
        {
            SqlQuery Query = new SqlQuery(Transaction, BuildCommand());
            return Query.ExecuteDataRow();
        }

        protected override string BuildCommand()
        {
            string sql = "SELECT " + GetData() + " FROM " + Object;

            if (Conditions == null)
                return sql;

            sql += GetConditions();
            return sql;
        }

        protected override string GetData()
        {
            string sql = sql = string.Empty;

            // When Data is empty the list is "*"; otherwise the keys are joined with ", ", e.g.
            // {Id, Name} gives "Id, Name".
            if (this.Data.Count <= 0)
                sql += "*";

            foreach (var field in Data)
            {
                if (Data.First().Key == field.Key)
                    sql += field.Key;
                else
                    sql += ", " + field.Key;
            }

            return sql;
        }
    }
}
