/*
 * Supplies one fixed SQL text that reads every row of the profile-to-application link table. Each
 * row carries the link's own fare rule, grace period and status beside its profile, issuer and
 * application keys. Nothing in it is formatted or parameterised.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    #region QueryDictionary

    /// <summary>
    /// Query texts for profile-to-application links.
    /// </summary>
    public static class EodProfilesXApplicationsQd
    {
        #region qProfilesXApplications

        /// <summary>
        /// Each call builds the same literal. The trailing spaces after the table name keep any
        /// clause a caller appends apart from it.
        /// </summary>
        public static string qProfilesXApplications
        {
            get
            {
                // Has no WHERE clause, so filters appended by callers must begin with WHERE.
                return @"SELECT
                            EPRF_ID                     ,
                            ISS_ID                      ,
                            APP_ID                      ,
                            EPRFAPP_ID                  ,
                            EPRFAPP_FARERULE            ,
                            EPRFAPP_FAREGRACEPERIOD     ,
                            EPRFAPP_STATUS              ,
                            EPRFAPP_REGDATE             ,
                            EPRFAPP_REGUSER
                        FROM
                            EOD_PROFILESXAPPLICATIONS   ";
            }
        }
        #endregion
    }

    #endregion
}
