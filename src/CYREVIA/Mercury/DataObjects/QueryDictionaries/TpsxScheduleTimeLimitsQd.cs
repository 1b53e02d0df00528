/*
 * Holds SQL text for TpsxScheduleTimeLimits, whose rows link a store to a time limit and an hours
 * group. These rows are the first join step of ScheduledHoursQd.qScheduledHoursValid, so which
 * links exist and are active decides which hour slots that query returns. The properties cover
 * load, list, count, a lookup by store and time limit, a store's active links with descriptions,
 * and an existence check on the full triple. Markers must be replaced by the caller before the
 * text is run.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TpsxScheduleTimeLimitsQd
    {
        #region Query_LoadTpsxScheduleTimeLimits

        public static string qLoadTpsxScheduleTimeLimits
        {
            get
            {
                // {0} takes TPSSTL_ID; all columns of the link are returned.
                string _query = @" select * from TpsxScheduleTimeLimits  WHERE TPSSTL_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_TpsxScheduleTimeLimitsList

        public static string qTpsxScheduleTimeLimitsList
        {
            get
            {
                // Lists every link, including inactive ones.
                string _query = @" 
			                 SELECT  TPSSTL_ID
	  		                       , TPS_ID
	  		                       , STL_ID
	  		                       , SHOG_ID
	  		                       , TPSSTL_STATUS
	  		                       , TPSSTL_REGDATE
	  		                       , TPSSTL_REGUSER
			                    from TpsxScheduleTimeLimits";

                return _query;
            }
        }

        #endregion

        #region Query_TpsxScheduleTimeLimitsCount

        public static string qTpsxScheduleTimeLimitsCount
        {
            get
            {
                string _query = @" select count(*) from TpsxScheduleTimeLimits";

                return _query;
            }
        }

        #endregion

        #region qTpsxScheduleTimeLimitsByTps_Stl

        public static string qTpsxScheduleTimeLimitsByTps_Stl
        {
            get
            {
                // Uses two positional markers, {0} for the store and {1} for the time limit, in
                // that order. Only active links match. If several active links share the same
                // store and time limit with different groups, each one is returned.
                string _query = @" SELECT * 
                          FROM TpsxScheduleTimeLimits
                          WHERE TPS_ID = {0}
                            AND STL_ID = {1} 
                            AND TPSSTL_STATUS = 'A' ";

                return _query;
            }
        }

        #endregion

        #region qTpsxScheduleTimeLimitsListWithHoursGroup

        public static string qTpsxScheduleTimeLimitsListWithHoursGroup
        {
            get
            {
                // Joins each active link of >>TPS_ID to its time limit and to its group to bring
                // back both descriptions, ordered by STL_ID. The inner joins drop a link whose
                // time-limit or group row is missing. The statuses of those two tables are not
                // checked here.
                string _query = @" 
			                 SELECT  TPSXSCHEDULETIMELIMITS.TPSSTL_ID
	  		                       , TPSXSCHEDULETIMELIMITS.TPS_ID	  		                       
	  		                       , TPSXSCHEDULETIMELIMITS.TPSSTL_STATUS
	  		                       , TPSXSCHEDULETIMELIMITS.TPSSTL_REGDATE
	  		                       , TPSXSCHEDULETIMELIMITS.TPSSTL_REGUSER
                                   , SCHEDULETIMELIMITS.STL_ID
                                   , SCHEDULETIMELIMITS.STL_DESC
	  		                       , SCHEDULEDHOURSGROUP.SHOG_ID
	  		                       , SCHEDULEDHOURSGROUP.SHOG_DESC
			                    FROM 
                                    TPSXSCHEDULETIMELIMITS INNER JOIN SCHEDULETIMELIMITS ON TPSXSCHEDULETIMELIMITS.STL_ID = SCHEDULETIMELIMITS.STL_ID
                                    INNER JOIN SCHEDULEDHOURSGROUP ON  TPSXSCHEDULETIMELIMITS.SHOG_ID =  SCHEDULEDHOURSGROUP.SHOG_ID
                                WHERE
	                                    TPSXSCHEDULETIMELIMITS.TPS_ID          = >>TPS_ID	                        
                                    AND TPSXSCHEDULETIMELIMITS.TPSSTL_STATUS   = 'A'
                                ORDER BY 
                                    SCHEDULETIMELIMITS.STL_ID ASC";

                return _query;
            }
        }

        #endregion

        #region qValidateTpsxScheduleTimeLimitsExist

        public static string qValidateTpsxScheduleTimeLimitsExist
        {
            get
            {
                // Checks whether the store, time limit and group triple is already linked. There
                // is no status filter, so an inactive link still counts as existing.
                string _query = @" 
			                 SELECT  TPSSTL_ID
	  		                       , TPS_ID
	  		                       , STL_ID
	  		                       , SHOG_ID
	  		                       , TPSSTL_STATUS
	  		                       , TPSSTL_REGDATE
	  		                       , TPSSTL_REGUSER
			                    FROM 
                                    TPSXSCHEDULETIMELIMITS
                                WHERE
                                    TPS_ID  = >>TPS_ID AND
                                    STL_ID  = >>STL_ID AND 
                                    SHOG_ID = >>SHOG_ID";

                return _query;
            }
        }

        #endregion
    }
}
