/*
 * Builds UPDATE text for one object, with the inherited Data turned into comma-separated "key =
 * value" assignments after SET. The base condition clause is added only when Conditions is not
 * null.
 */
using System;
using System.Linq;

namespace CYREVIA.Framework.DataBase.Domain
{
    public class UpdateDbCommand : BaseDbCommand
    {

        public UpdateDbCommand(string _object, Transaction transaction) : base(_object, transaction)
        {

        }

        protected override string BuildCommand()
        {
            string sql = "UPDATE " + Object + " SET " + GetData();

            if (Conditions == null)
                return sql;

            sql += GetConditions();
            return sql;
        }

        protected override string GetData()
        {
            string sql = string.Empty;

            foreach (var field in Data)
            {
                // E.g. {A:1, B:2} gives "A = 1, B = 2"; when Data is empty, nothing follows SET.
                if (Data.First().Key == field.Key)
                    sql += field.Key + " = " + field.Value;
                else
                    sql += ", " + field.Key + " = " + field.Value;
            }

            return sql;
        }
    }
}
