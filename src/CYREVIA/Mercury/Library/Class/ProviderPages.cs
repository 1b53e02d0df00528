/*
 * AddPage records one provider access to a page as a new PROVIDERPAGES row with status 'A' and the
 * current local time. It always opens, commits and, on error, rolls back its own transaction.
 * Failures are rethrown wrapped with a login error message.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class ProviderPages : Base.Object
    {
        public ProviderPages()
            :base()
        {

        }

        #region "Acessos as telas pelo provider
        public static void AddPage(decimal pPRV_ID, string pPAGE, string pREGUSER)
        {
            Transaction transac = new Transaction(Library.DataBase.Instance.CreateDatabase());
            List<DBItem> items = new List<DBItem>();
            items.Add(new DBItem("PRV_ID", pPRV_ID));

            try
            {
                // Stays 1 when NextValue returns null or DBNull.
                decimal iPP_SEQNBR = new decimal (1);
                // The PRV_ID item numbers each provider's rows separately, and the read runs in
                // transac along with the insert.
                object maxNext = Library.DataBase.Max.NextValue("PROVIDERPAGES", "PP_SEQNBR", transac, items);
                if (maxNext != DBNull.Value && maxNext != null)
                {
                    iPP_SEQNBR = Convert.ToDecimal(maxNext);
                }

                InsertCommand insert = new InsertCommand("PROVIDERPAGES");
                insert.Fields.Add("PRV_ID", pPRV_ID);
                insert.Fields.Add("PP_SEQNBR", iPP_SEQNBR);
                insert.Fields.Add("PP_PAGE", pPAGE);
                insert.Fields.Add("PP_REGDATE", System.DateTime.Now);
                insert.Fields.Add("PP_REGUSER", pREGUSER);
                insert.Fields.Add("PP_STATUS", 'A');

                insert.Execute(transac);

                transac.Commit();
            }
            catch (Exception ex)
            {
                transac.Rollback();
                throw new Exception("Erro ao logar no sistema", ex);
            }
        }
        #endregion
    }
}
