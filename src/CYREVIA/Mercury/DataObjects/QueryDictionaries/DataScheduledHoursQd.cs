/*
 * Returns constant SQL text for reading the DataScheduledHours table, either alone or joined with
 * its user, action, external user, store and scheduled hour tables. Two parameter styles appear.
 * {0} is a composite format item filled in by string formatting. >>NAME tokens are not valid SQL,
 * so the caller must replace them before execution. Most of these queries keep only rows whose
 * status columns equal 'A'.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class DataScheduledHoursQd   
    {
        /// <summary>
        /// Takes DSH_ID through a {0} format item, so the id has to be formatted into the text, and
        /// select * returns every column of that row.
        /// </summary>
        public static string qLoadDataScheduledHours
        {
            get 
            {
                return @" select * from DataScheduledHours  WHERE DSH_ID = {0} ";
            }
        }
        /// <summary>
        /// Names the table's columns but has no WHERE clause, so every row comes back whatever its
        /// DSH_STATUS.
        /// </summary>
        public static string qDataScheduledHoursList
        {
            get 
            {
                return @" 
			                 SELECT  DSH_ID
	  		                       , SHO_ID
	  		                       , UT_ID
	  		                       , DSH_DATE
	  		                       , DSH_QTMAX
	  		                       , DSH_QTCAD
	  		                       , DSH_STATUS
	  		                       , DSH_REGDATE
	  		                       , DSH_REGUSER
	  		                       , DSH_HOUR
	  		                       , TPS_ID
			                    from DataScheduledHours";
            }
        }

        /// <summary>
        /// Counts every row with no status filter, matching the unfiltered list above.
        /// </summary>
        public static string qDataScheduledHoursCount
        {
            get
            {
                return @" select count(*) from DataScheduledHours";
            }
        }

        /// <summary>
        /// Yields one row per combination of slot, slot user and matching action row for the given
        /// external user and action. The slot, the slot user and the external user must all have
        /// status 'A'. The SCHEDULEDHOURS join adds no column but still drops slots whose SHO_ID
        /// has no match, and the store join does the same for TPS_ID.
        /// </summary>
        public static string qDataScheduledCallProtocolView
        {
            get
            {
                return @" 
			                 SELECT
                                DSH.DSH_ID,
                                DSH.DSH_HOUR,
                                DSH.DSH_DATE,
                                TPS.TPS_ID,
                                TPS.TPS_DESC,
                                TPS.TPS_ADDRESS,
                                DSHU.DSHU_ID,
                                DSHU.DSHU_NAME,
                                DSHU.DSHU_DOCUMENT1,
                                DSHU.DSHU_DOCUMENT2 

                            FROM
                                DATASCHEDULEDHOURS DSH INNER JOIN DATASCHEDULEHOURSXUSERS DSHU ON DSH.DSH_ID = DSHU.DSH_ID
                                INNER JOIN DATASCHEDULEDHOURSXTPSACTION DSHTPSA ON DSH.DSH_ID = DSHTPSA.DSH_ID 
                                INNER JOIN EXTERNALUSER EUSR ON DSHU.EUSR_ID = EUSR.EUSR_ID
                                INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                                INNER JOIN SCHEDULEDHOURS SHO ON DSH.SHO_ID = SHO.SHO_ID

                             WHERE
                                DSH.DSH_STATUS = 'A'
                                AND DSHU.DSHU_STATUS = 'A'
                                AND EUSR.EUSR_STATUS = 'A'                            
                                AND EUSR.EUSR_ID = >>EUSR_ID
                                AND DSHTPSA.TPSA_ID = >>TPSA_ID
                            ";
            }
        }

        /// <summary>
        /// Same as the view above plus a DSH_ID condition that narrows the result to one slot, so
        /// &gt;&gt;DSH_ID must be replaced along with &gt;&gt;EUSR_ID and &gt;&gt;TPSA_ID.
        /// </summary>
        public static string qDataOneScheduledCallProtocolView
        {
            get
            {
                return @" 
			                 SELECT
                                DSH.DSH_ID,
                                DSH.DSH_HOUR,
                                DSH.DSH_DATE,
                                TPS.TPS_ID,
                                TPS.TPS_DESC,
                                TPS.TPS_ADDRESS,
                                DSHU.DSHU_ID,
                                DSHU.DSHU_NAME,
                                DSHU.DSHU_DOCUMENT1,
                                DSHU.DSHU_DOCUMENT2 

                            FROM
                                DATASCHEDULEDHOURS DSH INNER JOIN DATASCHEDULEHOURSXUSERS DSHU ON DSH.DSH_ID = DSHU.DSH_ID
                                INNER JOIN DATASCHEDULEDHOURSXTPSACTION DSHTPSA ON DSH.DSH_ID = DSHTPSA.DSH_ID 
                                INNER JOIN EXTERNALUSER EUSR ON DSHU.EUSR_ID = EUSR.EUSR_ID
                                INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                                INNER JOIN SCHEDULEDHOURS SHO ON DSH.SHO_ID = SHO.SHO_ID

                             WHERE
                                DSH.DSH_STATUS = 'A'
                                AND DSHU.DSHU_STATUS = 'A'
                                AND EUSR.EUSR_STATUS = 'A'                            
                                AND EUSR.EUSR_ID = >>EUSR_ID
                                AND DSHTPSA.TPSA_ID = >>TPSA_ID
                                AND DSH.DSH_ID = >>DSH_ID
                            ";
            }
        }

        /// <summary>
        /// All three tokens must be replaced, and rows with any DSH_STATUS other than 'A' are left
        /// out.
        /// </summary>
        public static string qGetDataScheduledHours
        {
            get
            {
                return @" SELECT 
                               * 
                            FROM 
                               DataScheduledHours  
                            WHERE 
                               SHO_ID = >>SHO_ID  AND TPS_ID = >>TPS_ID AND DSH_DATE = >>DSH_DATE AND DSH_STATUS = 'A' " ;
            }
        }

        /// <summary>
        /// Returns only the DSH columns of active slots for the given hour and date that the
        /// external user holds through an active DATASCHEDULEHOURSXUSERS row. DSH_QTCAD &gt; 0
        /// drops slots whose DSH_QTCAD is zero or negative. A slot linked to that user by two
        /// active rows appears twice.
        /// </summary>
        public static string qGetDataScheduledHoursByEusrIdAndShoId
        {
            get
            {
                return @" SELECT 
                               DSH.* 
                            FROM 
                               DATASCHEDULEDHOURS DSH INNER JOIN DATASCHEDULEHOURSXUSERS DSHU ON DSH.DSH_ID = DSHU.DSH_ID
                            WHERE 
                               DSH.SHO_ID = >>SHO_ID                                 
                               AND DSH.DSH_DATE = >>DSH_DATE 
                               AND DSHU.EUSR_ID = >>EUSR_ID
                               AND DSH.DSH_STATUS = 'A'
                               AND DSHU.DSHU_STATUS = 'A'
                               AND DSH.DSH_QTCAD > 0";
            }
        }

        /// <summary>
        /// Filters the action on DSHU.TPSA_ID and keeps rows whose date equals &gt;&gt;DSH_DATE
        /// with hour at least &gt;&gt;DSH_HOUR, or whose date is later. With date D and hour 10, a
        /// slot on D at 9 is dropped, slots on D at 10 or 14 are kept, and every slot on D+1 is
        /// kept. &gt;&gt;DSH_DATE occurs twice, so both occurrences need replacing.
        /// </summary>
        public static string qDataScheduledHoursListByExternalUserId
        {
            get
            {
                return @" 
			            SELECT  
                            DSHU.DSHU_ID, DSH.DSH_ID, DSH.DSH_DATE, SHO.SHO_ID, SHO.SHO_HOUR, TPS.TPS_ID, TPS.TPS_DESC, EUSR.EUSR_REQTYPE
                        FROM 
                            DATASCHEDULEDHOURS DSH INNER JOIN DATASCHEDULEHOURSXUSERS DSHU ON DSH.DSH_ID = DSHU.DSH_ID                            
                            INNER JOIN EXTERNALUSER EUSR ON DSHU.EUSR_ID = EUSR.EUSR_ID
                            INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                            INNER JOIN SCHEDULEDHOURS SHO ON DSH.SHO_ID = SHO.SHO_ID
                        WHERE
                            DSH.DSH_STATUS = 'A'
                            AND DSHU.DSHU_STATUS = 'A'                                                       
                            AND DSHU.TPSA_ID = >>TPSA_ID                            
                            AND EUSR.EUSR_ID = >>EUSR_ID
                            AND ((DSH_DATE = >>DSH_DATE AND DSH_HOUR >= >>DSH_HOUR)
                                  OR
                                  DSH_DATE > >>DSH_DATE)";
            }
        }
    }
}
