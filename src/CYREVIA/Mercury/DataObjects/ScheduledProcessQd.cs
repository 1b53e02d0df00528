/*
 * Supplies SQL for scheduled processes: a selection list of usable processes and a full read of a
 * single process by its ID.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class ScheduledProcessQd
    {

        #region qListCombo

        public static string qListCombo
        {
            get
            {
                // Only active processes that have an EPKG_ID appear, so a process without one
                // cannot be chosen from this list.
                return @"
                        SELECT  SCHPRC_ID       ,
                                SCHPRC_DESC     
                        FROM    SCHEDULEDPROCESS 
                        WHERE   SCHPRC_STATUS = 'A'
                        AND     EPKG_ID IS NOT NULL                       
						";
            }
        }

        #endregion

        #region qList

        public static string qList
        {
            get
            {
                // Returns every column of the process that matches the bound >>SCHPRC_ID,
                // including its host, path, credential and status-file columns.
                return @"
                        SELECT  SCHPRC_ID, SCHPRC_DESC, PRCT_ID, EPKG_ID, SCHPRC_FILENAME, SCHPRC_CLASSNAME, SCHPRC_HOSTNAME, SCHPRC_FULLPATH, SCHPRC_USERNAME,
                                SCHPRC_USERPASSWORD, SCHPRC_STATUS, SCHPRC_REGDATE, SCHPRC_REGUSER,SCHPRC_STATUSFILEPATH
                        FROM    SCHEDULEDPROCESS 
                        WHERE   SCHPRC_ID = >>SCHPRC_ID
						";
            }
        }

        #endregion

    }
}
