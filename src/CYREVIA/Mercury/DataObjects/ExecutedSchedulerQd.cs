/*
 * Holds SQL text for schedule executions and their data distribution. qList ends in WHERE 1 = 1,
 * so fragments that start with AND, such as qListLastVersionCondition, can be appended to narrow
 * it. qGetLastVersion reads the highest recorded version. qGetDataDistribution lists the
 * distribution rows of one execution by first finding that execution's code and version. The
 * >>NAME markers are placeholders and must be bound before the text is run.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class ExecutedSchedulerQd
    {

        #region qList

        public static string qList
        {
            get
            {
                // Executions are inner-joined to their process and to the version row that matches
                // both EVI_CODE and EVI_VERSION, so an execution lacking either is dropped. Each
                // CASE subquery considers only 'S' distribution rows for the execution's code and
                // batch, and only the row with the highest DD_SEQNBR for each EL_CODE, DP_ID and
                // batch. MAX(1) gives 1 if any such row is pending; otherwise it gives NULL, which
                // falls to 'OK'. Example: if a DP_ID has seq 1 with delivery 2 and seq 2 with
                // delivery 1, only seq 2 counts, so the result is 'OK'.
                return @"
                       SELECT SCH_ID,
                              ESCH_ID,
                              ESCH.SCHPRC_ID, 
                              SCHP.SCHPRC_DESC, 
                              ESCH.EVI_VERSION, 
                              ESCH.ESCH_STARTDATE, 
                              ESCH.ESCH_ENDDATE, 
                              ESCH.ESCH_EXECSTATUS,
                              ESCH.ESCH_TYPE,
                              EVI.EVI_STATUSVERSION,
                              EVI.EVI_STARTDATE,
                              EVI.EVI_ENDDATE,
                              CASE 
                                  (SELECT   MAX(1) 
                                     FROM   DATADISTRIBUTION DD 
                                    WHERE   EL_CODE = ESCH.EVI_CODE 
                                      AND   DD_BATCHID = ESCH.EVI_VERSION
                                      AND   DD_DELIVERY_STATUS <> 1
                                      AND   DD_STATUS  = 'S'
                                      AND   DD_SEQNBR = (SELECT MAX(DD2.DD_SEQNBR) FROM DATADISTRIBUTION DD2 WHERE DD.EL_CODE = DD2.EL_CODE AND DD.DP_ID = DD2.DP_ID AND DD.DD_BATCHID = DD2.DD_BATCHID))
                                     WHEN 1 THEN 'PENDENTE'
                                     ELSE 'OK'
                              END AS DD_DELIVERY_STATUS,
                              CASE
                                  (SELECT   MAX(1) 
                                     FROM   DATADISTRIBUTION DD 
                                    WHERE   EL_CODE = ESCH.EVI_CODE 
                                      AND   DD_BATCHID =  ESCH.EVI_VERSION
                                      AND   DD_RELEASE_STATUS <> 1 
                                      AND   DD_RELEASE_STATUS <> 4
                                      AND   DD_STATUS  = 'S'
                                      AND   DD_SEQNBR = (SELECT MAX(DD2.DD_SEQNBR) FROM DATADISTRIBUTION DD2 WHERE DD.EL_CODE = DD2.EL_CODE AND DD.DP_ID = DD2.DP_ID AND DD.DD_BATCHID = DD2.DD_BATCHID))
                                     WHEN 1 THEN 'PENDENTE'
                                     ELSE 'OK'
                              END AS DD_RELEASE_STATUS,
                              ESCH.ESCH_COMMENT
                         FROM EXECUTEDSCHEDULER ESCH 
                        INNER JOIN SCHEDULEDPROCESS SCHP 
                           ON SCHP.SCHPRC_ID = ESCH.SCHPRC_ID
                        INNER JOIN EOD_VERSIONINFO EVI
                           ON EVI.EVI_CODE =  ESCH.EVI_CODE 
                          AND EVI.EVI_VERSION = ESCH.EVI_VERSION 
                        WHERE 1 = 1                         
						";
            }
        }

        #endregion

        #region qListLastVersionCondition

        public static string qListLastVersionCondition
        {
            get
            {
                // Meant to follow qList, because it uses qList's ESCH and EVI aliases and is
                // invalid on its own. It keeps only rows whose version is the highest in
                // EOD_VERSIONINFO for the same EVI_CODE. Example: versions 3, 4 and 5 of one code
                // leave only the version 5 executions.
                return " AND EVI.EVI_VERSION IN(SELECT MAX(EVI_VERSION) \r\n" +
                       "                                                   FROM EOD_VERSIONINFO \r\n" +
                       "                                                  WHERE EVI_CODE = ESCH.EVI_CODE) ";
            }
        }

        #endregion

        #region qGetLastVersion

        public static string qGetLastVersion
        {
            get
            {
                // Takes the maximum across all executions with no filter. An empty table yields
                // one row holding NULL rather than no rows.
                return @"  SELECT MAX(ESCH.EVI_VERSION)
                             FROM EXECUTEDSCHEDULER ESCH
                       ";
            }
        }

        #endregion

        #region qGetDataDistribution

        public static string qGetDataDistribution
        {
            get
            {
                // Both scalar subqueries look up the same execution, so >>ESCH_ID appears twice
                // and needs the same value in each place. If no execution has that ID, both
                // subqueries yield NULL and the query returns no rows.
                return @"
                        SELECT DDT.EL_CODE,
                               DDT.DP_ID,
                               DDT.DD_BATCHID,
                                DDT.DD_SEQNBR,
                                DDT.DD_STATUS,
                                DDT.DD_REGDATE,
                                DDT.DD_REGUSER,
                                DDT.TP_ID,
                                DDT.DD_DT_DELIVERY,
                                DDT.DD_DT_RELEASE,
                                DDT.DD_RELEASE_STATUS,
                                DDT.DD_PATH,
                                DDT.DD_DELIVERY_STATUS,
                                DDT.DD_RECEIVED_DT,
                                DDT.DD_RECEIVED_MSG,
                                DDT.DD_RECEIVED_DATE 
                           FROM DATADISTRIBUTION DDT
                          WHERE DDT.EL_CODE = (SELECT ESCH.EVI_CODE 
                                                 FROM EXECUTEDSCHEDULER ESCH
                                                WHERE ESCH.ESCH_ID = >>ESCH_ID)
                            AND DDT.DD_BATCHID = (SELECT ESCH.EVI_VERSION
                                                    FROM EXECUTEDSCHEDULER ESCH
                                                   WHERE ESCH.ESCH_ID = >>ESCH_ID)
                        ";
            }
        }

        #endregion
    }
}
