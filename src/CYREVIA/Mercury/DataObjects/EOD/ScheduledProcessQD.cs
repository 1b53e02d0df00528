/*
 * Supplies SQL text that reads, for one scheduler id, the linked scheduled process's id,
 * description, status and status file path.
 */
namespace CYREVIA.Mercury.DataObjects.EOD
{
    public static class ScheduledProcessQd
    {
        public static string qGetScheduledProcess
        {
            get
            {
                // The inner join on SCHPRC_ID drops a scheduler row whose process is missing, so
                // for that id the query returns no rows.
                return @"SELECT SCH.SCH_ID,
                                SCHPRC.SCHPRC_ID,
                                SCHPRC.SCHPRC_DESC,
                                SCHPRC.SCHPRC_STATUS,                                
                                SCHPRC.SCHPRC_STATUSFILEPATH
                           FROM SCHEDULER SCH
                          INNER JOIN SCHEDULEDPROCESS SCHPRC
                             ON SCH.SCHPRC_ID = SCHPRC.SCHPRC_ID
                          WHERE SCH.SCH_ID = >>SCH_ID
                        ";
            }
        }
    }
}
