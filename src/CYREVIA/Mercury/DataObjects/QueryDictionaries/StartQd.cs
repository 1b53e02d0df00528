/*
 * Holds the SQL for the start-up checks of an external user: open orders, open scheduled slots,
 * pending recharge authorizations and slots booked for an action. Each property returns a fixed
 * string keyed by >>EUSR_ID, with further >>NAME markers where a query needs more input.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Classe que define as queries referentes ao Modulo de Start Web Service Server
    /// </summary>
    public static class StartQd
    {
        /// <summary>
        /// Returns orders with status 'N' for the USERS record linked to the external user;
        /// unlinked external users get no rows.
        /// </summary>
        public static string qOrderOpened
        {
            get
            {
                return @"
                        SELECT
                          OD.OD_ID, OD.OD_DATE, OD.OD_VALUE
                        FROM
                          EXTERNALUSER EXT INNER JOIN USERS USR ON EXT.USR_ID = USR.USR_ID
                          INNER JOIN ORDERMT OD ON USR.USR_ID = OD.USR_ID  
                        WHERE                          
                          EXT.EUSR_ID = >>EUSR_ID                           
                          AND OD.OD_STATUS = 'N'
					";
            }
        }

        /// <summary>
        /// Applies only to external users not yet linked to USERS. Keeps active bookings from the
        /// given moment on: a slot on &gt;&gt;DSH_DATE counts when DSH_HOUR &gt;= &gt;&gt;DSH_HOUR,
        /// and any later date always counts. With date D and hour 14, D at 15 and D+1 at 08 pass,
        /// but D at 13 does not.
        /// </summary>
        public static string qScheduleOpened
        {
            get
            {
                return @"
                        SELECT
                            EXT.EUSR_ID, DSHU.TPSA_ID, DSH.DSH_ID, DSH.DSH_DATE, SHO_HOUR, TPS.TPS_DESC
                        FROM
                            EXTERNALUSER EXT INNER JOIN DATASCHEDULEHOURSXUSERS DSHU ON EXT.EUSR_ID = DSHU.EUSR_ID
                            INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID                            
                            INNER JOIN SCHEDULEDHOURS SHO ON DSH.SHO_ID = SHO.SHO_ID
                            INNER JOIN TRANSPPROVIDERSTORE TPS ON DSH.TPS_ID = TPS.TPS_ID
                        WHERE
                            EXT.USR_ID              IS NULL
                            AND EXT.EUSR_ID         = >>EUSR_ID  
                            AND DSHU.TPSA_ID        = >>TPSA_ID                             
                            AND DSHU.DSHU_STATUS    = 'A'  
                            AND ((DSH_DATE = >>DSH_DATE AND DSH_HOUR >= >>DSH_HOUR)
                                  OR
                                  DSH_DATE > >>DSH_DATE)                            
					";
            }
        }

        /// <summary>
        /// Returns recharge permissions in status 'T' for the USERS record linked to the external
        /// user.
        /// </summary>
        public static string qRequestAuthotization
        {
            get
            {
                return @"
                        SELECT 
                          USRRP.USR_ID, USRRP.USRRP_SEQNBR
                        FROM 
                          EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                          INNER JOIN USERRECHARGEPERMISSION USRRP ON USR.USR_ID = USRRP.USR_ID
                        WHERE
                          EUSR.EUSR_ID = >>EUSR_ID
                          AND USRRP.USRRP_STATUS = 'T'                          
					";
            }
        }

        /// <summary>
        /// Returns active bookings of the external user whose slot is tied to action
        /// &gt;&gt;TPSA_ID through DATASCHEDULEDHOURSXTPSACTION. The inner join with PREINSERTUSERS
        /// drops external users without a pre-registration, and no date is checked.
        /// </summary>
        public static string qScheduleOpenedByExternalUserByTpsAction
        {
            get
            {
                return @"
                        SELECT
                          DSH.DSH_ID
                        FROM
                          EXTERNALUSER EXT INNER JOIN PREINSERTUSERS PIU ON EXT.PIU_ID = PIU.PIU_ID
                          INNER JOIN DATASCHEDULEHOURSXUSERS DSHU ON EXT.EUSR_ID = DSHU.EUSR_ID
                          INNER JOIN DATASCHEDULEDHOURS DSH ON DSHU.DSH_ID = DSH.DSH_ID
                          INNER JOIN DATASCHEDULEDHOURSXTPSACTION DSHPTSA ON DSH.DSH_ID  = DSHPTSA.DSH_ID
                          INNER JOIN TPSACTION TPSA ON DSHPTSA.TPSA_ID = TPSA.TPSA_ID
                        WHERE
                          EXT.EUSR_ID = >>EUSR_ID  
                          AND TPSA.TPSA_ID = >>TPSA_ID  
                          AND DSHU.DSHU_STATUS = 'A'                        
					";
            }
        }
    }
    
}
