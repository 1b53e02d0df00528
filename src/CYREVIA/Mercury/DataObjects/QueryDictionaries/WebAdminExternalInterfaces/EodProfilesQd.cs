/*
 * Provides SQL text for EOD profiles: listing the profiles, listing the active application and
 * issuer pairs, and checking which profile a transport provider carries. The >>NAME markers must
 * be bound before the text is valid SQL. qApplications also needs its {0} filled through string
 * formatting first.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    #region QueryDictionary

    public static class EodProfilesQd
    {
        #region qEodProfiles

        public static string qEodProfiles
        {
            get
            {
                return @"SELECT
                            EPRF_ID         ,
                            EPRF_DESC       ,
                            EPRF_TIMEOUT    ,
                            EPRF_STATUS     ,
                            EPRF_REGDATE    ,
                            EPRF_REGUSER
                        FROM
                            EOD_PROFILES";
            }
        }
        #endregion

        #region qApplications

        public static string qApplications
        {
            get
            {
                // Each {0} sits between two values that are joined into the ID_APP_ISS or
                // DS_APP_ISS key, so string.Format must fill it before the text runs. Only pairs
                // where both the application and the issuer have status 'A' appear.
                return @" SELECT APP.APP_ID {0} '|' {0} ISS.ISS_ID AS ID_APP_ISS                         ,
                                 APP.APP_DESCSHORT {0} ' - ' {0} ISS.ISS_DESCSHORT AS DS_APP_ISS         ,
                                 APP.APP_ID                                                              ,
                                 ISS.ISS_ID                                                              ,
                                 APP.APP_FAREGRACEPERIOD                                                 ,
                                 APP.APP_FARERULE
                            FROM APPLICATIONS APP INNER JOIN ISSUERS ISS
                              ON APP.ISS_ID = ISS.ISS_ID
                           WHERE APP.APP_STATUS = 'A'
                             AND ISS.ISS_STATUS = 'A'                                                     ";
            }
        }

        #endregion

        #region qTPWithoutProfile

        public static string qTPWithoutProfile
        {
            get
            {
                // Returns the provider only when it has no profile or already has the given one,
                // so an empty result means it belongs to a different profile. Example: TP_ID 5
                // holding EPRF_ID 3 returns a row when >>EPRF_ID is 3 and no row when it is 4.
                return @" SELECT TP_ID 
                            FROM TRANSPORTPROVIDERS 
                           WHERE (EPRF_ID IS NULL OR EPRF_ID = >>EPRF_ID) 
                             AND TP_ID = >>TP_ID";
            }
        }

        #endregion

        #region qTPProfile

        public static string qTPProfile
        {
            get
            {
                // This is an inner join, so a provider with no profile returns no row rather than
                // a NULL description.
                return @" SELECT TP.TP_DESC                 ,
                                 EPRF.EPRF_DESC
                            FROM TRANSPORTPROVIDERS TP
                           INNER JOIN EOD_PROFILES EPRF
                              ON TP.EPRF_ID = EPRF.EPRF_ID
                           WHERE TP_ID = >>TP_ID";
            }
        }

        #endregion
    }

    #endregion
}
