/*
 * Holds the SQL text for TRANSPORTPROVIDERSXSCM_DEVICES, which links transport providers to SCM
 * devices, as static read-only properties. Placeholders written as >>NAME are bound to fields of
 * the same name. Most queries end with a WHERE condition so callers can append AND filters. One
 * query joins TRANSPORTPROVIDERS to add the provider description, and another lists providers for
 * a combo.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TransportProvidersXScmDevicesQd
    {
        /// <summary>
        /// Returns all link columns with no join and, with nothing appended, every row.
        /// </summary>
        public static string qTransportProvidersXScmDevices
        {
            get
            {
                return 
                    @"
                        SELECT
                            TPSD_ID,
                            TP_ID,
                            SD_ID,
                            TPSD_STATUS,
                            TPSD_REGDATE,
                            TPSD_REGUSER
                        FROM
                            TRANSPORTPROVIDERSXSCM_DEVICES TPSD
                        WHERE
                            1 = 1
                        "; 
            }
        }



        /// <summary>
        /// Returns the link with the bound TPSD_ID only when its status is 'T' or 'A'.
        /// </summary>
        public static string qListById
        {
            get
            {
                return
                    @"
                        SELECT
                            TPSD_ID,
                            TP_ID,
                            SD_ID,
                            TPSD_STATUS,
                            TPSD_REGDATE,
                            TPSD_REGUSER
                        FROM
                            TRANSPORTPROVIDERSXSCM_DEVICES TPSD
                        WHERE
                                TPSD_ID      = >>TPSD_ID                           
                            AND TPSD_STATUS IN ('T','A')
                        ";
            }
        } 

        /// <summary>
        /// Unlike the count queries for the other tables, this one counts rows whose TPSD_ID equals
        /// the bound value. A result of 0 means no link has that id.
        /// </summary>
        public static string qTransportProvidersXScmDevicesCheckExistsForUpdate
        {
            get
            {
                return
                    @"
                        SELECT 
						   COUNT(TPSD_ID)	                            
						FROM 
						    TRANSPORTPROVIDERSXSCM_DEVICES
						WHERE								
	                        TPSD_ID      = >>TPSD_ID
						";
            }
        }

        /// <summary>
        /// TP_ID is qualified as TPSD.TP_ID because both joined tables have that column, and any
        /// appended filter on TP_ID needs the same qualifier. The plain JOIN is an inner join, so
        /// links without a matching provider are left out.
        /// </summary>
        public static string qTransportProvidersXScmDevicesWithoutFilter
        {
            get
            {
                return
                    @"
                        SELECT
                            TPSD_ID,
                            TPSD.TP_ID,
                            TP.TP_DESC,
                            SD_ID,
                            TPSD_STATUS,
                            TPSD_REGDATE,
                            TPSD_REGUSER
                        FROM
                            TRANSPORTPROVIDERSXSCM_DEVICES TPSD
                             JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = TPSD.TP_ID
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Deletes every link row unless conditions are appended after 1 = 1. The TPSD alias lets
        /// those conditions refer to TPSD columns.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return
                    @"
                        DELETE FROM 
                            TRANSPORTPROVIDERSXSCM_DEVICES TPSD
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Lists every provider with its TP_DESC renamed DESCRIPTION and no status filter. Appended
        /// AND clauses can narrow the list.
        /// </summary>
        public static string qTransportProviderComboQuery
        {
            get
            {
                return
                    @"
                        SELECT TP_ID, 
                               TP_DESC as DESCRIPTION FROM 
                            TRANSPORTPROVIDERS
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
