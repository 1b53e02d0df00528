/*
 * Holds SQL text for TpsScheduleHoursDays, whose rows tie a store (TPS_ID) and a date (TSHD_DATE)
 * to an hours group. Alongside load, list and count, it checks whether a store, date and group
 * combination already exists. It also lists a store's active dated entries with their group
 * description. Markers in {0} or >>NAME form must be replaced by the caller before execution.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TpsScheduleHoursDaysQd
    {
        #region Query_LoadTpsScheduleHoursDays

        public static string qLoadTpsScheduleHoursDays
        {
            get
            {
                // {0} takes TSHD_ID; all columns of that row are returned.
                string _query = @" select * from TpsScheduleHoursDays  WHERE TSHD_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_TpsScheduleHoursDaysList

        public static string qTpsScheduleHoursDaysList
        {
            get
            {
                // Lists every row with no filter and no ordering.
                string _query = @" 
			                 SELECT  TSHD_ID
	  		                       , TPS_ID
	  		                       , SHOG_ID
	  		                       , TSHD_DATE
	  		                       , TSHD_STATUS
	  		                       , TSHD_REGDATE
	  		                       , TSHD_REGUSER
			                    from TpsScheduleHoursDays";

                return _query;
            }
        }

        #endregion

        #region Query_TpsScheduleHoursDaysCount

        public static string qTpsScheduleHoursDaysCount
        {
            get
            {
                // Counts all rows, active or not.
                string _query = @" select count(*) from TpsScheduleHoursDays";

                return _query;
            }
        }

        #endregion

        #region Query_qValidateTpsScheduleHoursDaysExist

        public static string qValidateTpsScheduleHoursDaysExist
        {
            get
            {
                // Matches store, date and group exactly, with no status test, so an inactive row
                // also counts as existing. A non-empty result means the combination is already
                // recorded.
                string _query = @" 
			                 SELECT  TSHD_ID
	  		                       , TPS_ID
	  		                       , SHOG_ID
	  		                       , TSHD_DATE
	  		                       , TSHD_STATUS
	  		                       , TSHD_REGDATE
	  		                       , TSHD_REGUSER
			                    FROM 
                                    TPSSCHEDULEHOURSDAYS
                                WHERE
                                    TPS_ID      = >>TPS_ID    AND
                                    TSHD_DATE   = >>TSHD_DATE AND 
                                    SHOG_ID     = >>SHOG_ID";

                return _query;
            }
        }

        #endregion

        #region qTpsScheduleHoursDaysListWithHoursGroup

        public static string qTpsScheduleHoursDaysListWithHoursGroup
        {
            get
            {
                // Returns a store's active entries with the group description, in ascending date
                // order. The inner join drops any entry whose group row is missing; the group's
                // own status is not tested.
                string _query = @" 
			                 SELECT  TPSSCHEDULEHOURSDAYS.TSHD_ID
	  		                       , TPSSCHEDULEHOURSDAYS.TPS_ID	  		                       
                                   , TPSSCHEDULEHOURSDAYS.TSHD_DATE	  		                        
	  		                       , TPSSCHEDULEHOURSDAYS.TSHD_STATUS
	  		                       , TPSSCHEDULEHOURSDAYS.TSHD_REGDATE
	  		                       , TPSSCHEDULEHOURSDAYS.TSHD_REGUSER                                   
	  		                       , SCHEDULEDHOURSGROUP.SHOG_ID
	  		                       , SCHEDULEDHOURSGROUP.SHOG_DESC
			                    FROM 
                                    TPSSCHEDULEHOURSDAYS INNER JOIN SCHEDULEDHOURSGROUP ON  TPSSCHEDULEHOURSDAYS.SHOG_ID =  SCHEDULEDHOURSGROUP.SHOG_ID
                                WHERE
	                                    TPSSCHEDULEHOURSDAYS.TPS_ID         = >>TPS_ID	                        
                                    AND TPSSCHEDULEHOURSDAYS.TSHD_STATUS    = 'A'
                                ORDER BY 
                                    TPSSCHEDULEHOURSDAYS.TSHD_DATE ASC";

                return _query;
            }
        }

        #endregion
    }
}
