/*
 * Builds the text of an INSERT statement for one table from the inherited Data pairs. The column
 * names go in one pair of parentheses and the values in a second pair, in the same order. Each
 * value is added as its plain string form.
 */
using System;
using System.Linq;

namespace CYREVIA.Framework.DataBase.Domain
{
    public class InsertDbCommand : BaseDbCommand
    {
        public InsertDbCommand(string _object, Transaction transaction) : base(_object, transaction)
        {

        }

        protected override string BuildCommand()
        {
            return "INSERT INTO " + Object + GetData();
        }

        protected override string GetData()
        {
            var sql = " (";

            foreach (var field in Data)
            {
                // Each key is compared with the first entry so that only the first pair has no
                // leading comma; e.g. {A:1, B:2} gives " (A, B) VALUES (1, 2)".
                if (Data.First().Key == field.Key)
                    sql += field.Key;
                else
                    sql += ", " + field.Key;
            }

            sql += ") VALUES (";

            foreach (var field in Data)
            {
                if (Data.First().Key == field.Key)
                    sql += field.Value;
                else
                    sql += ", " + field.Value;
            }

            sql += ")";

            return sql;
        }



    }
}
