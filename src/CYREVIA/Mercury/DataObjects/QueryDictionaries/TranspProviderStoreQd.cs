/*
 * Holds SQL text for transport provider stores and their schedules, exposed as read-only
 * properties that return a string on each get. The text uses two placeholder styles: positional
 * {0} and {1} slots that a caller fills with string.Format in the stated order, and >>NAME markers
 * that need one value per name. Several queries keep only rows whose status columns equal 'A'. The
 * schedule queries chain inner joins, so a store without matching rows in every joined table drops
 * out.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TranspProviderStoreQd
    {
        public static string qLoadTranspProviderStore
        {
            get
            {
                // {0} takes TP_ID and {1} takes TPS_ID; swapping them in the string.Format call
                // selects a different store or nothing.
                return " select * from TranspProviderStore  WHERE TP_ID = {0} AND TPS_ID = {1} ";
            }
        }

        public static string qTranspProviderStoreList
        {
            get
            {
                // There is no WHERE and no ORDER BY, so every store is returned, active or not, in
                // whatever order the database yields.
                return @" 
			                 SELECT  TP_ID
	  		                       , TPS_DESC
	  		                       , TPS_ID
	  		                       , TPS_ADDRESS
	  		                       , TPS_REGDATE
	  		                       , TPS_STATUS
	  		                       , TPS_REGUSER
			                    from TranspProviderStore";
            }
        }

        public static string qTranspProviderStoreCount
        {
            get
            {
                // Counts all stores regardless of TPS_STATUS.
                return @" select count(*) from TranspProviderStore";
            }
        }

        public static string qAllTranspProviderStore
        {
            get
            {
                // Returns only active stores, grouped by provider and then sorted by description
                // within each provider.
                return @" SELECT * 
                            FROM TRANSPPROVIDERSTORE 
                            WHERE TPS_STATUS = 'A'
                            ORDER BY TP_ID, TPS_DESC";
            }
        }

        public static string qTraspProvidersTimesByTPS
        {
            get
            {
                // Yields one row per time-limit link of store {0}; the store, link, hour group and
                // time limit must all be active.
                return @" SELECT 
                              TPS.TP_ID, TPS.TPS_DESC, TPS.TPS_ID, TPS.TPS_ADDRESS,
                              TPSSTL.TPSSTL_ID, SHOG.SHOG_ID, SHOG.SHOG_DESC, STL.STL_ID, STL.STL_DESC
                            FROM
                              TRANSPPROVIDERSTORE TPS INNER JOIN TPSXSCHEDULETIMELIMITS TPSSTL ON TPS.TPS_ID = TPSSTL.TPS_ID
                              INNER JOIN SCHEDULEDHOURSGROUP SHOG ON TPSSTL.SHOG_ID = SHOG.SHOG_ID
                              INNER JOIN SCHEDULETIMELIMITS STL ON TPSSTL.STL_ID = STL.STL_ID
                            WHERE
                                TPS.TPS_ID = {0}  
                                AND TPS.TPS_STATUS = 'A'
                                AND TPSSTL.TPSSTL_STATUS = 'A'
                                AND SHOG.SHOG_STATUS = 'A'
                                AND STL.STL_STATUS = 'A'";
            }
        }

        public static string qTraspProvidersHoursDaysByTPS
        {
            get
            {
                // DISTINCT is needed because joining SCHEDULEDHOURS and the action tables repeats
                // each day once per matching hour, while no hour column is selected. Both date
                // bounds are inclusive, so setting MIN equal to MAX returns that single day.
                // Status is checked on the store, day and hour group only.
                return @" SELECT DISTINCT
                              TPS.TP_ID, TPS.TPS_DESC, TPS.TPS_ID, TPS.TPS_ADDRESS,
                              TSHD.TSHD_ID, TSHD.TSHD_DATE, SHOG.SHOG_ID, SHOG.SHOG_DESC
                            FROM
                              TRANSPPROVIDERSTORE TPS INNER JOIN TPSSCHEDULEHOURSDAYS TSHD ON TPS.TPS_ID = TSHD.TPS_ID
                              INNER JOIN SCHEDULEDHOURSGROUP SHOG ON TSHD.SHOG_ID = SHOG.SHOG_ID 
                              INNER JOIN SCHEDULEDHOURS SHO ON SHOG.SHOG_ID = SHO.SHOG_ID
                              INNER JOIN SCHEDULEDHOURSXTPSACTION TPSSHO ON TPSSHO.SHO_ID = SHO.SHO_ID            
                              INNER JOIN TPSACTION TPSA ON TPSSHO.TPSA_ID = TPSA.TPSA_ID                                 
                            WHERE
                              TPS.TPS_ID = >>TPS_ID                              
                              AND TPSA.TPSA_ID = >>TPSA_ID 
                              AND TSHD.TSHD_DATE >= >>TSHD_DATE_MIN 
                              AND TSHD.TSHD_DATE <= >>TSHD_DATE_MAX 
                              AND TPS.TPS_STATUS = 'A'
                              AND TSHD.TSHD_STATUS = 'A'
                              AND SHOG.SHOG_STATUS = 'A'";
            }
        }

        public static string qExceptionDayToTranspProviderStore
        {
            get
            {
                // There is no DISTINCT and hour columns are selected, so this gives one row per
                // scheduled hour of the hour group assigned to that exact date, each carrying its
                // SHO_QTYMAX.
                return @" SELECT 
                                TPS.TP_ID, TPS.TPS_DESC, TPS.TPS_ID, TPS.TPS_ADDRESS,
                                TSHD.TSHD_ID, TSHD.TSHD_DATE, 
                                SHO.SHO_ID, SHO.SHO_HOUR, SHO.SHO_QTYMAX,
                                SHOG.SHOG_ID, SHOG.SHOG_DESC
                            FROM
                                TRANSPPROVIDERSTORE TPS INNER JOIN TPSSCHEDULEHOURSDAYS TSHD ON TPS.TPS_ID = TSHD.TPS_ID
                                INNER JOIN SCHEDULEDHOURSGROUP SHOG ON TSHD.SHOG_ID = SHOG.SHOG_ID                              
                                INNER JOIN SCHEDULEDHOURS SHO ON SHOG.SHOG_ID = SHO.SHOG_ID
                                INNER JOIN SCHEDULEDHOURSXTPSACTION TPSSHO ON TPSSHO.SHO_ID = SHO.SHO_ID            
                                INNER JOIN TPSACTION TPSA ON TPSSHO.TPSA_ID = TPSA.TPSA_ID                                 
                            WHERE
                                TPS.TPS_ID = >>TPS_ID
                                AND TPSA.TPSA_ID = >>TPSA_ID 
                                AND TSHD.TSHD_DATE = >>TSHD_DATE  
                                AND TPS.TPS_STATUS = 'A'
                                AND TSHD.TSHD_STATUS = 'A'
                                AND SHOG.SHOG_STATUS = 'A'";
            }
        }

        public static string qTranspProviderStoreWithoutFilter
        {
            get
            {
                // WHERE 1 = 1 is always true, so text appended beginning with AND still forms
                // valid SQL. Columns are prefixed with the table name because TP_ID exists in both
                // joined tables.
                return @"
                        SELECT
                            TRANSPPROVIDERSTORE.TPS_ID,
                            TRANSPPROVIDERSTORE.TPS_DESC,
                            TRANSPPROVIDERSTORE.TP_ID,
                            TRANSPORTPROVIDERS.TP_DESC,
                            TRANSPPROVIDERSTORE.TPS_ADDRESS,
                            TRANSPPROVIDERSTORE.TPS_REGDATE,
                            TRANSPPROVIDERSTORE.TPS_STATUS,
                            TRANSPPROVIDERSTORE.TPS_REGUSER 
                        FROM 
                            TRANSPPROVIDERSTORE INNER JOIN TRANSPORTPROVIDERS ON TRANSPPROVIDERSTORE.TP_ID = TRANSPORTPROVIDERS.TP_ID                         
                        WHERE
                            1 = 1
                        ";
            }
        }
    }
}
