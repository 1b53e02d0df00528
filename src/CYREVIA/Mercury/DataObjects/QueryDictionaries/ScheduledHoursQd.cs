/*
 * Holds SQL text for scheduled hour slots in ScheduledHours and the checks built on them. Besides
 * plain load, list and count queries, it gives the active hours of one group and the hours a store
 * and action may use under a given time limit. It also finds the days on which an action's
 * quantity has reached its maximum. Markers in {n} or >>NAME form must be replaced by the caller;
 * the properties keep no state and can be read in any order.
 */
using System.Linq;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScheduledHoursQd
    {
        #region Query_LoadScheduledHours

        public static string qLoadScheduledHours
        {
            get
            {
                // {0} takes the SHO_ID value; all columns of that slot are returned.
                string _query = @" select * from ScheduledHours  WHERE SHO_ID = {0} ";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursList

        public static string qScheduledHoursList
        {
            get
            {
                // Lists every slot with its hour, status and registration data, with no filter.
                string _query = @" 
			                 SELECT  SHO_ID
	  		                       , SHO_HOUR
	  		                       , SHO_STATUS
	  		                       , SHO_REGDATE
	  		                       , SHO_REGUSER
			                    from ScheduledHours";

                return _query;
            }
        }

        #endregion

        #region Query_ScheduledHoursCount

        public static string qScheduledHoursCount
        {
            get
            {
                // Counts every slot, including inactive ones.
                string _query = @" select count(*) from ScheduledHours";

                return _query;
            }
        }

        #endregion

        #region qScheduledHours_Group

        public static string qScheduledHours_Group
        {
            get
            {
                // Returns the active slots of the group given as {0}, sorted by SHO_HOUR so they
                // come back in hour order.
                string _query = @" select * from ScheduledHours  
                            WHERE SHOG_ID = {0} 
                            AND SHO_STATUS = 'A'
                            ORDER BY SHO_HOUR";

                return _query;
            }
        }

        #endregion

        #region qScheduledHoursValid

        public static string qScheduledHoursValid
        {
            get
            {
                // Follows one path through the tables: store, then store and time-limit link, time
                // limit, hours group, hour slot, slot and action link, and action. A slot is kept
                // only when all six tables with a status test on that path have status 'A'.
                // >>TPS_ID, >>TPSA_ID and >>STL_ID fix the store, action and time limit. Because
                // every join is inner, a missing or inactive link anywhere on the path drops the
                // slot. Each joined path gives its own row, so a slot reached through several
                // active links appears once per link. Results are ordered by hour.
                string _query = @"
                            SELECT
                                SHO.*
                            FROM
                                TRANSPPROVIDERSTORE TPS INNER JOIN TPSXSCHEDULETIMELIMITS TPSSTL ON TPS.TPS_ID = TPSSTL.TPS_ID
                                INNER JOIN SCHEDULETIMELIMITS STL ON TPSSTL.STL_ID = STL.STL_ID
                                INNER JOIN SCHEDULEDHOURSGROUP SHOG ON TPSSTL.SHOG_ID = SHOG.SHOG_ID                              
                                INNER JOIN SCHEDULEDHOURS SHO ON SHOG.SHOG_ID = SHO.SHOG_ID
                                INNER JOIN SCHEDULEDHOURSXTPSACTION TPSSHO ON SHO.SHO_ID = TPSSHO.SHO_ID
                                INNER JOIN TPSACTION TPSA ON TPSSHO.TPSA_ID = TPSA.TPSA_ID
                            WHERE     
                                TPS.TPS_ID = >>TPS_ID                                    
                                AND TPSA.TPSA_ID = >>TPSA_ID  
                                AND STL.STL_ID = >>STL_ID                                                                  
                                AND TPS.TPS_STATUS = 'A'
                                AND TPSSTL.TPSSTL_STATUS = 'A'
                                AND STL.STL_STATUS = 'A'
                                AND SHOG.SHOG_STATUS = 'A'
                                AND SHO.SHO_STATUS = 'A'
                                AND TPSSHO.TPSSHO_STATUS = 'A'                                
                            ORDER BY SHO.SHO_HOUR                         
                            ";

                return _query;
            }
        }

        #endregion

        #region qScheduledHoursLimitExceeded

        public static string qScheduledHoursLimitExceeded
        {
            get
            {
                // Returns dated entries for one store and one action between >>DSH_DATE_MIN and
                // >>DSH_DATE_MAX, both ends inclusive. An entry is kept only where DSHTPSA_QTYCAD
                // has reached or passed DSHTPSA_QTYMAX. For example, a row with QTYMAX 10 and
                // QTYCAD 10 is returned, while QTYCAD 9 is not. An empty result means no active
                // entry in the range has hit its maximum for that action.
                string _query = @"
                            SELECT
                                DSH.DSH_DATE, DSHTPSA.DSHTPSA_QTYMAX, DSHTPSA.DSHTPSA_QTYCAD, TPSA.TPSA_DESC   
                            FROM
                                DATASCHEDULEDHOURS DSH INNER JOIN DATASCHEDULEDHOURSXTPSACTION DSHTPSA ON DSH.DSH_ID = DSHTPSA.DSH_ID
                                INNER JOIN TPSACTION TPSA ON DSHTPSA.TPSA_ID = TPSA.TPSA_ID
                                INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                            WHERE     
                                TPS.TPS_ID = >>TPS_ID
                                AND TPSA.TPSA_ID = >>TPSA_ID
                                AND DSH.DSH_DATE >= >>DSH_DATE_MIN 
                                AND DSH.DSH_DATE <= >>DSH_DATE_MAX 
                                AND DSH.DSH_STATUS = 'A'
                                AND DSHTPSA.DSHTPSA_STATUS = 'A'
                                AND DSHTPSA.DSHTPSA_QTYCAD >= DSHTPSA.DSHTPSA_QTYMAX                         
                            ";

                return _query;
            }
        }

        #endregion

        #region ScheduledHoursWithoutFilter
        /// <summary>
        /// TRAZ SEM FILTROS
        /// </summary>
        public static string qScheduledHoursWithoutFilter
        {
            get
            {
                // Joins each slot to its group so the group description comes along; with an inner
                // join, a slot whose SHOG_ID has no group row is left out. The always-true 1 = 1
                // condition lets further conditions be appended, each starting with AND.
                string _query = @"
                        SELECT
                            SCHEDULEDHOURS.SHO_ID,
                            SCHEDULEDHOURS.SHO_HOUR,                            
                            SCHEDULEDHOURS.SHO_QTYMAX,
                            SCHEDULEDHOURS.SHO_STATUS,
                            SCHEDULEDHOURS.SHO_REGDATE,
                            SCHEDULEDHOURS.SHO_REGUSER,
                            SCHEDULEDHOURSGROUP.SHOG_ID,
                            SCHEDULEDHOURSGROUP.SHOG_DESC
                        FROM 
                            SCHEDULEDHOURS INNER JOIN SCHEDULEDHOURSGROUP ON SCHEDULEDHOURS.SHOG_ID = SCHEDULEDHOURSGROUP.SHOG_ID                         
                        WHERE
                            1 = 1
                        ";

                return _query;
            }
        }
        #endregion

        #region Query_qList

        /// <summary>
        /// Retorna o horario ativo do grupo informado pelo valor da hora
        /// </summary>
        public static string qGetScheduledHoursByShoHour
        {
            get
            {
                // Looks up active slots by group and exact hour after >>SHOG_ID and >>SHO_HOUR are
                // replaced. An empty result means the group has no active slot at that hour.
                string _query = @"
                        SELECT
                             SHO_ID
                            ,SHO_HOUR
                        FROM    
                            SCHEDULEDHOURS
                        WHERE
                            SHOG_ID    = >>SHOG_ID  AND
                            SHO_HOUR   = >>SHO_HOUR AND                            
                            SHO_STATUS = 'A'      
						";

                return _query;
            }
        }
        #endregion
    }
}
