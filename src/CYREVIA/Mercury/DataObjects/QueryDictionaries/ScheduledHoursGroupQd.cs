/*
 * Holds SQL text for the ScheduledHoursGroup table as static read-only properties. Some queries
 * cover every row, while others keep only groups whose SHOG_STATUS is 'A'. Parameters come in two
 * styles, a {0} marker and a named >>SHOG_DESC marker, and the caller must replace each before the
 * text is run. The properties share no state and can be read in any order.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScheduledHoursGroupQd
    {
        #region Query_LoadScheduledHoursGroup

        public static string qLoadScheduledHoursGroup
        {
            get
            {
                // {0} stands for the SHOG_ID value; every column of the group row is returned.
                string _query = @" select * from ScheduledHoursGroup  WHERE SHOG_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursGroupList

        public static string qScheduledHoursGroupList
        {
            get
            {
                // No WHERE clause, so inactive groups are listed as well.
                string _query = @" 
			                 SELECT  SHOG_ID
	  		                       , SHOG_DESC
	  		                       , SHOG_STATUS
	  		                       , SHOG_REGDATE
	  		                       , SHOG_REGUSER
			                    from ScheduledHoursGroup";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursGroupListActive

        public static string qActiveScheduledHoursGroupList
        {
            get
            {
                // Same columns as the full list, restricted to rows whose status is exactly 'A'.
                string _query = @" 
			                 SELECT  SHOG_ID
	  		                       , SHOG_DESC
	  		                       , SHOG_STATUS
	  		                       , SHOG_REGDATE
	  		                       , SHOG_REGUSER
			                    FROM 
                                   SCHEDULEDHOURSGROUP
                                WHERE
                                   SHOG_STATUS = 'A'";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursGroupCount

        public static string qScheduledHoursGroupCount
        {
            get
            {
                // Counts every group, active or not, so the total matches the full list rather
                // than the active one.
                string _query = @" select count(*) from ScheduledHoursGroup";

                return _query;
            }
        }

        #endregion

        #region Query_qList

        /// <summary>
        /// Retorna todos os itens ativos da tabela de ScheduledHoursGroup
        /// </summary>
        public static string qList
        {
            get
            {
                // Unlike the ScheduleTimeLimits qList, this one keeps only status 'A' before
                // ordering by SHOG_ID.
                string _query = @"
                        SELECT
                             SHOG_ID
                            ,SHOG_DESC
                        FROM    
                            SCHEDULEDHOURSGROUP
                        WHERE
                            SHOG_STATUS = 'A'
                        ORDER BY
                            SHOG_ID ASC    
						";

                return _query;
            }
        }
        #endregion

        #region qGetScheduledHoursGroupByDesc


        public static string qGetScheduledHoursGroupByDesc
        {
            get
            {
                // Finds active groups by exact description after >>SHOG_DESC is replaced. Several
                // rows come back if several active groups share that description. None come back
                // if the only match is inactive.
                string _query = @"
                        SELECT
                             SHOG_ID
                            ,SHOG_DESC
                        FROM    
                            SCHEDULEDHOURSGROUP
                        WHERE
                            SHOG_DESC   = >>SHOG_DESC AND
                            SHOG_STATUS = 'A'      
						";

                return _query;
            }
        }
        #endregion
    }
}
