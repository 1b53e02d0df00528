/*
 * Holds SQL text for ScheduledHoursxTpsAction, the table that links hour slots to actions and
 * carries a maximum quantity for each link. It covers load, list and count, a lookup of active
 * links by slot and action, and a list of all actions. That list shows the largest maximum each
 * action has for a given slot. Markers must be replaced by the caller, and no state is shared.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScheduledHoursxTpsActionQd
    {
        #region Query_LoadScheduledHoursxTpsAction

        public static string qLoadScheduledHoursxTpsAction
        {
            get
            {
                // Keys on SHO_ID alone through {0}, so every action linked to that slot comes
                // back, not a single row.
                string _query = @" select * from ScheduledHoursxTpsAction  WHERE SHO_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursxTpsActionList

        public static string qScheduledHoursxTpsActionList
        {
            get
            {
                string _query = @" 
			                 SELECT  SHO_ID
	  		                       , TPSA_ID
	  		                       , TPSASHO_SEQNBR
	  		                       , TPSSHO_QTYMAX
	  		                       , TPSSHO_STATUS
	  		                       , TPSSHO_REGDATE
	  		                       , TPSSHO_REGUSER
			                    from ScheduledHoursxTpsAction";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursxTpsActionCount

        public static string qScheduledHoursxTpsActionCount
        {
            get
            {
                string _query = @" select count(*) from ScheduledHoursxTpsAction";

                return _query;
            }
        }

        #endregion

        #region qScheduledHoursxTpsActionByShoIdAndTpsaId

        public static string qScheduledHoursxTpsActionByShoIdAndTpsaId
        {
            get
            {
                // Restricts to active links that match both the slot and the action after the two
                // markers are replaced.
                string _query = @" 
			                 SELECT  SHO_ID
	  		                       , TPSA_ID
	  		                       , TPSASHO_SEQNBR
	  		                       , TPSSHO_QTYMAX
	  		                       , TPSSHO_STATUS
	  		                       , TPSSHO_REGDATE
	  		                       , TPSSHO_REGUSER
			                    FROM 
                                   ScheduledHoursxTpsAction
                                WHERE
                                   SHO_ID = >>SHO_ID
                                   AND TPSA_ID = >>TPSA_ID
                                   AND TPSSHO_STATUS = 'A' 
                                ";

                return _query;
            }
        }

        #endregion

        #region qTpsActionListWithQty

        public static string qTpsActionListWithQty
        {
            get
            {
                // Lists every action. The correlated subquery takes the largest TPSSHO_QTYMAX
                // among that action's link rows for >>SHO_ID, with no status test. For example,
                // links with maxima 5 and 8 give 8. When an action has no link to the slot, MAX
                // over no rows gives NULL, so the action still appears, with a NULL quantity.
                string _query = @" 
                        SELECT TPSA_ID
                               ,TPSA_DESC
                               ,(SELECT MAX(TPSSHO_QTYMAX) FROM scheduledhoursxtpsaction A WHERE SHO_ID = >>SHO_ID AND A.TPSA_ID = TpsAction.TPSA_ID) AS TPSSHO_QTYMAX
                        FROM   TpsAction
                        ";

                return _query;
            }
        }

        #endregion
    }
}
