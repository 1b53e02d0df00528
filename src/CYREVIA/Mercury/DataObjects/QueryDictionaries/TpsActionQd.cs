/*
 * Holds SQL text for the TpsAction table: one row by TPSA_ID, the full ID and description list,
 * and a row count.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TpsActionQd
    {
        #region Query_LoadTpsAction

        public static string qLoadTpsAction
        {
            get
            {
                // {0} must be replaced with the TPSA_ID value before the text is run.
                string _query = @" select * from TpsAction  WHERE TPSA_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_TpsActionList

        public static string qTpsActionList
        {
            get
            {
                // Returns every action with no filter and no ORDER BY, so row order is whatever
                // the database gives.
                string _query = @" 
			                 SELECT  TPSA_ID
	  		                       , TPSA_DESC
			                    from TpsAction";

                return _query;
            }
        }

        #endregion

        #region Query_TpsActionCount

        public static string qTpsActionCount
        {
            get
            {
                string _query = @" select count(*) from TpsAction";

                return _query;
            }
        }

        #endregion
    }
}
