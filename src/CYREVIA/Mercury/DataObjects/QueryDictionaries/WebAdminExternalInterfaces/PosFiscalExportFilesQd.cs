/*
 * Offers two queries over service runs. One lists RUNNINGSERVICES rows whose RSRT_ID is 7. The
 * other reads the execution log of one run chosen through the >>RSR_ID marker, which must be
 * substituted before execution.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class PosFiscalExportFilesQd
    {
        #region Properties

        /// <summary>
        /// Sorting RSR_ID descending puts the newest runs first; each row carries the three process
        /// fields, status and start time.
        /// </summary>
        public static string qPosFiscalExportFiles
        {
            get
            {
                return @"
                        SELECT RSR.RSR_ID                 ,
                               RSR.RSRT_ID                ,
                               RSR.RSR_PROCESS1           ,
                               RSR.RSR_PROCESS2           ,
                               RSR.RSR_PROCESS3           ,
                               RSR.RSR_STATUS             ,       
                               RSR.RSR_START
                          FROM RUNNINGSERVICES RSR
                         WHERE RSR.RSRT_ID = 7
                         ORDER BY RSR.RSR_ID DESC
						";
            }
        }

        /// <summary>
        /// Log lines come back in ascending RSRE_SEQ order, each with its description and
        /// registration date.
        /// </summary>
        public static string qPosFiscalExportFilesDetLog
        {
            get
            {
                return @"
                        SELECT RSRE.RSRE_SEQ    ,
                               RSRE.RSRE_DESC   ,
                               RSRE.RSRE_REGDATE
                          FROM RUNNINGSERVICESEXEC RSRE
                         WHERE RSRE.RSR_ID = >>RSR_ID
                         ORDER BY RSRE.RSRE_SEQ ASC
						";
            }
        }

        #endregion Properties
    }
}
