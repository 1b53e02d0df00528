/*
 * Supplies SQL text that finds scheduler executions tied to one EOD package id and returns each
 * one's SCH_ID and start date.
 */
namespace CYREVIA.Mercury.DataObjects.EOD
{
    public static class ExecutedSchedulerQd
    {
        public static string qExecutedSchedulerRunning
        {
            get
            {
                // The join on EVI_CODE links executions to the package, and only rows with status
                // 'A' and execution status 'R' are kept.
                return @"SELECT ESCH.SCH_ID, 
                                ESCH.ESCH_STARTDATE
                           FROM EXECUTEDSCHEDULER ESCH
                          INNER JOIN EOD_PACKAGES EPKG
                             ON ESCH.EVI_CODE = EPKG.EVI_CODE                          
                          WHERE EPKG.EPKG_ID = >>EPKG_ID
                            AND ESCH.ESCH_STATUS = 'A'
                            AND ESCH.ESCH_EXECSTATUS = 'R'
                        ";
            }
        }
    }
}
