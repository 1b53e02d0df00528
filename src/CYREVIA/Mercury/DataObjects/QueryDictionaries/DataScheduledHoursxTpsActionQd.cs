/*
 * Holds SQL text for DataScheduledHoursxTpsAction, whose rows are identified by DSH_ID, TPSA_ID
 * and DSHTPSA_SEQNBR together. The load query takes {0}, {1} and {2} format items in that order.
 * The existence query uses >>tokens the caller replaces.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class DataScheduledHoursxTpsActionQd   
    {
        public static string qLoadDataScheduledHoursxTpsAction
        {
            get 
            {
                return @" select * from DataScheduledHoursxTpsAction  WHERE DSH_ID = {0} AND TPSA_ID = {1} AND DSHTPSA_SEQNBR = {2} ";
            }
        }
        /// <summary>
        /// Returns every row with no status filter, like the count query below.
        /// </summary>
        public static string qDataScheduledHoursxTpsActionList
        {
            get 
            {
                return @" 
			                 SELECT  DSH_ID
	  		                       , TPSA_ID
	  		                       , DSHTPSA_SEQNBR
	  		                       , DSHTPSA_QTYMAX
	  		                       , DSHTPSA_QTYCAD
	  		                       , DSHTPSA_STATUS
	  		                       , DSHTPSA_REGDATE
	  		                       , DSHTPSA_REGUSER
			                    from DataScheduledHoursxTpsAction";
            }
        }

        public static string qDataScheduledHoursxTpsActionCount
        {
            get
            {
                return @" select count(*) from DataScheduledHoursxTpsAction";
            }
        }

        /// <summary>
        /// Returns the active rows for one DSH_ID and TPSA_ID across all sequence numbers. An empty
        /// result means no active row exists for that pair, and several active sequence numbers
        /// yield several rows.
        /// </summary>
        public static string qDataScheduledHoursxTpsActionExist
        {
            get
            {
                return @" 
			                 SELECT  DSH_ID
	  		                       , TPSA_ID
	  		                       , DSHTPSA_SEQNBR
	  		                       , DSHTPSA_QTYMAX
	  		                       , DSHTPSA_QTYCAD
	  		                       , DSHTPSA_STATUS
	  		                       , DSHTPSA_REGDATE
	  		                       , DSHTPSA_REGUSER
			                    FROM 
                                   DataScheduledHoursxTpsAction
                                WHERE
                                   DSH_ID = >>DSH_ID
                                   AND TPSA_ID = >>TPSA_ID
                                   AND DSHTPSA_STATUS = 'A' 
                                ";
            }
        }
    }
}
