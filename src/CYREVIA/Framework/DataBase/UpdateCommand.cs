/*
 * Builds and runs a parameterized UPDATE of one table that sets each base field from its >> marker
 * and requires a WHERE condition. When a status field name is given, Execute first copies the rows
 * that match the condition and have that field equal to 'A' into a table named like this one plus
 * _h. A failure in that copy is swallowed, so the update still runs. The shorter overloads
 * upper-case the query, and the Transaction ones use only its DataBase.
 */
namespace CYREVIA.Framework.DataBase
{
    using System;

    public sealed class UpdateCommand : BaseCommand
    {
        public ConditionalList Conditions
        {
            get { return _Conditions; }
            set { _Conditions = value; }
        }

        public UpdateCommand(string lTableName)
        {
            this.gTableName = lTableName;
        }

        public void Execute(Transaction pTransaction)
        {
            this.Execute(pTransaction.DataBase, true);
        }

        public void Execute(Transaction pTransaction, bool pUpper)
        {
            this.Execute(pTransaction.DataBase, pUpper);
        }

        public void Execute(DataBase pDataBase)
        {
            this.Execute(pDataBase, true);
        }

        public void Execute(DataBase pDataBase, bool pUpper)
        {
            this.Execute(pDataBase, pUpper, null);
        }

        public void Execute(DataBase pDataBase, bool pUpper, string pStatusFieldName)
        {
            string sql = string.Empty;

            try
            {
                // The history copy runs before the update, so it stores the rows as they were.
                if (pStatusFieldName != null)
                {
                    //Nao interrompe caso aconteca algum problema de inserido dados para gerar hostorico
                    try
                    {
                        //Grava dados de historico
                        SqlQuery lSqlQueryHist = new SqlQuery(pDataBase, this.GetHistoryQuery(pStatusFieldName));
                        FillConditionalParameters(lSqlQueryHist);
                        lSqlQueryHist.ExecuteNonQuery();
                    }
                    catch
                    { }
                }

                sql = this.GetQuery(pUpper);
                SqlQuery lSqlQuery = new SqlQuery(pDataBase, sql);
                FillParameters(lSqlQuery, pUpper);
                FillConditionalParameters(lSqlQuery);
                lSqlQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fields a and b with Condition id = 5 give update T set a = &gt;&gt;a,b = &gt;&gt;b
        /// WHERE id = 5, upper-cased when asked. A blank Condition throws, and WHERE is added only
        /// when that text appears nowhere in the condition.
        /// </summary>
        public string GetQuery(bool pToUpper)
        {
            string ViewText = "";
            ViewText = "update " + gTableName + " ";

            string lSetList = "";
            string lCondition;
            foreach (DBItem pDBItem in Fields)
            {
                lSetList = lSetList + pDBItem.fieldname + " = >>" + pDBItem.fieldname + ",";
            }

            lSetList = lSetList.TrimEnd(',');

            lCondition = Condition;

            if (lCondition.Trim().Length == 0) throw new Exception("Não tem Condition (Cláusula Where).");

            if (lCondition.ToUpper().IndexOf("WHERE") < 0) lCondition = " WHERE " + lCondition;

            ViewText = ViewText + "set " + lSetList + " " + lCondition;
            if (pToUpper) ViewText = ViewText.ToUpper();

            return ViewText;
        }

        public string GetHistoryQuery(string pStatusFieldName)
        {
            string ViewText = "";

            // select * needs the _h table to have the same column count and order as the source
            // table, and this text is not upper-cased.
            ViewText = string.Format("insert into {0}_h select * from {0}", this.gTableName);

            string lCondition = this.Condition;
            if (lCondition.Trim().Length == 0) throw new Exception("Não tem Condition (Cláusula Where).");

            if (lCondition.ToUpper().IndexOf("WHERE") < 0) lCondition = " WHERE " + lCondition;

            lCondition += string.Format(" AND {0} = 'A'", pStatusFieldName);
            ViewText += lCondition;

            return ViewText;
        }
    }
}
