/*
 * Returns, as a DataTable, all columns of the RUNNINGSERVICESEXEC rows whose RSR_ID equals the
 * argument, ordered by RSRE_SEQ.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;
using System.Data;

namespace CYREVIA.Mercury.Library.Base
{
    public class BaseService
    {
        public static DataTable DataProcessDetail(decimal pRSR_ID)
        {
            SqlQuery m = new SqlQuery(DataBase.Instance.CreateDatabase(),
            "SELECT * FROM RUNNINGSERVICESEXEC WHERE RSR_ID =  >>RSR_ID ORDER BY RSRE_SEQ");
            // The id is supplied through AddParameter under the name the query text refers to.
            m.AddParameter("RSR_ID", pRSR_ID);

            return m.ExecuteDataTable();
        }
    }
}
