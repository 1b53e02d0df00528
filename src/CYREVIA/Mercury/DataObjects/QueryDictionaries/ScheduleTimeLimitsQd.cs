/*
 * Holds SQL text for the ScheduleTimeLimits table as read-only static string properties. The
 * queries load one row by STL_ID, list or count every row, and give an ID and description list
 * sorted by STL_ID. No state is shared, and the properties can be read in any order; each getter
 * returns its fixed text.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScheduleTimeLimitsQd
    {
        #region Query_LoadScheduleTimeLimits

        public static string qLoadScheduleTimeLimits
        {
            get
            {
                // The {0} marker stands for the STL_ID value and must be replaced before the text
                // is run. SELECT * returns every column of the matching row.
                string _query = @" select * from ScheduleTimeLimits  WHERE STL_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduleTimeLimitsList

        public static string qScheduleTimeLimitsList
        {
            get
            {
                // No WHERE clause, so inactive rows are listed too; STL_STATUS is returned but not
                // tested.
                string _query = @" 
			                 SELECT  STL_ID
	  		                       , STL_DESC
	  		                       , STL_STATUS
	  		                       , STL_REGDATE
	  		                       , STL_REGUSER
			                    from ScheduleTimeLimits";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduleTimeLimitsCount

        public static string qScheduleTimeLimitsCount
        {
            get
            {
                // Counts every row whatever its status, so the total matches the unfiltered list
                // above.
                string _query = @" select count(*) from ScheduleTimeLimits";

                return _query;
            }
        }

        #endregion

        #region Query_qList

        /// <summary>
        /// Retorna todos os itens da tabela de ScheduleTimeLimits
        /// </summary>
        public static string qList
        {
            get
            {
                // Returns only ID and description for every row, with no status filter. Rows are
                // sorted ascending by STL_ID so lookups get a stable order.
                string _query = @"
                        SELECT
                             STL_ID
                            ,STL_DESC
                        FROM    
                            SCHEDULETIMELIMITS                        
                        ORDER BY
                            STL_ID ASC    
						";

                return _query;
            }
        }
        #endregion



        
    }
}
