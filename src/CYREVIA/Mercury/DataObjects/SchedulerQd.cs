/*
 * Holds SQL text for schedules: listing them with their type and process, finding an active
 * schedule with the same settings, reading one schedule with its latest execution and its week
 * days, reading a system parameter, and listing schedule IDs. Queries that end in WHERE 1 = 1
 * accept appended AND conditions. The >>NAME markers must be bound before the text is run.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class SchedulerQd
    {

        #region qList

        public static string qList
        {
            get
            {
                // Inner joins drop schedules whose type row or process row is missing. WHERE 1 = 1
                // is there so filters starting with AND can be appended.
                return @"
                        SELECT
                            SCH.SCH_ID, SCH.SCH_SCHEDULETIME, SCH.SCH_SYNCSTATUS, SCH.SCH_STATUS,
                            SCHT.SCHT_ID, SCHT.SCHT_DESC,
                            SCHPRC.SCHPRC_ID, SCHPRC.SCHPRC_DESC
                        FROM 
                            SCHEDULER SCH INNER JOIN SCHEDULETYPE SCHT ON SCHT.SCHT_ID = SCH.SCHT_ID
                            INNER JOIN SCHEDULEDPROCESS SCHPRC ON SCHPRC.SCHPRC_ID = SCH.SCHPRC_ID
                        WHERE
                            1 = 1
						";
            }
        }

        #endregion

        #region qValidateIfExists

        public static string qValidateIfExists
        {
            get
            {
                // Matches active schedules that share the same type, process and SCH_SCHEDULEDAYS,
                // and also returns SCH_SCHEDULETIME for each match. A non-empty result means such
                // a schedule exists.
                return @"SELECT
                             SCH_ID, SCH_SCHEDULETIME
                         FROM
                             SCHEDULER
                         WHERE
                             SCH_STATUS = 'A'
                         AND SCHT_ID = >>SCHT_ID
                         AND SCHPRC_ID = >>SCHPRC_ID
                         AND SCH_SCHEDULEDAYS = >>SCH_SCHEDULEDAYS";
            }
        }

        #endregion

        #region qGetRow

        public static string qGetRow
        {
            get
            {
                // The LEFT JOIN keeps a schedule that has never run, giving ESCH_ID as NULL. When
                // there are several executions, MAX picks the highest ID; for example, executions
                // 10, 12 and 15 give 15. Every non-aggregated column must also appear in GROUP BY,
                // so any column added to the SELECT must be added there too.
                return @"SELECT SCH.SCH_ID, 
                                SCH.SCH_DESC, 
                                SCH.SCHT_ID, 
                                SCH.SCHPRC_ID, 
                                SCH.SCH_SCHEDULETIME, 
                                SCH.SCH_SCHEDULEDAYS, 
                                SCH.SCH_COMMENT, 
                                SCH.SCH_COMMAND, 
                                SCH.SCH_SYNCSTATUS, 
                                SCH.SCH_SYNCDATE,
                                SCH.SCH_STATUS, 
                                SCH.SCH_REGDATE, 
                                MAX(ESCH.ESCH_ID) AS ESCH_ID,
                                SCH_PARAMETERSLIST
                           FROM SCHEDULER SCH
                           LEFT JOIN EXECUTEDSCHEDULER ESCH
                             ON SCH.SCH_ID = ESCH.SCH_ID
                          WHERE SCH.SCH_ID = >>SCH_ID
                       GROUP BY SCH.SCH_ID, 
                                SCH.SCH_DESC, 
                                SCH.SCHT_ID, 
                                SCH.SCHPRC_ID, 
                                SCH.SCH_SCHEDULETIME, 
                                SCH.SCH_SCHEDULEDAYS, 
                                SCH.SCH_COMMENT, 
                                SCH.SCH_COMMAND, 
                                SCH.SCH_SYNCSTATUS, 
                                SCH.SCH_SYNCDATE,
                                SCH.SCH_STATUS, 
                                SCH.SCH_REGDATE,
                                SCH_PARAMETERSLIST
						";
            }
        }

        #endregion

        #region qGetWeekDays

        public static string qGetWeekDays
        {
            get
            {
                // Returns one row for each week day linked to the bound schedule. A schedule with
                // no days gives an empty result.
                return @"
                        SELECT
                            SCHWKD_ID, WKD_ID, SCH_ID
                        FROM
                            SCHEDULERXWEEKDAYS
                        WHERE
                            SCH_ID = >>SCH_ID
						";
            }
        }

        #endregion

        #region qGetParameterValue

        public static string qGetParameterValue
        {
            get
            {
                // Looks up a system parameter by both its code and its type. If no row matches,
                // the result is empty rather than NULL.
                return @"
                        SELECT
                            SP_VALUE
                        FROM
                            SYSTEMPARAMETERS
                        WHERE
                            SP_CODE = >>SP_CODE
                        AND
                            SP_TYPE = >>SP_TYPE
						";
            }
        }

        #endregion

        #region qListCombo

        public static string qListCombo
        {
            get
            {
                // Lists every schedule ID, inactive ones included, highest first.
                return @"
                        SELECT SCH_ID       
                          FROM SCHEDULER                         
                         ORDER BY SCH_ID DESC";
            }
        }

        #endregion
    }
}
