/*
 * Supplies SQL that lists, for each profile and application pair, the validator conditions linked
 * to it, with the condition IDs and descriptions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    #region QueryDictionary

    public static class EodProfilesXAppsXValCondQd
    {
        #region qProfileXAppsxValCond

        public static string qProfileXAppsxValCond
        {
            get
            {
                // Two inner joins leave out pairs with no linked condition and links that point to
                // a missing condition. The query has no filter and no ordering, so it returns
                // every profile's links in database order.
                return @"SELECT EPRFAPP.EPRF_ID                    ,
                                EPRFAPP.ISS_ID                     ,
                                EPRFAPP.APP_ID                     ,
                                EPRFAPPVC.EPRFAPPVC_ID             ,
                                VC.VC_ID                           ,
                                VC.VC_DESC
                           FROM EOD_PROFILESXAPPLICATIONS EPRFAPP
                          INNER JOIN EOD_PROFILESXAPPSXVALCOND EPRFAPPVC
                             ON EPRFAPP.EPRFAPP_ID = EPRFAPPVC.EPRFAPP_ID
                          INNER JOIN VALIDATORCONDITIONS VC
                             ON EPRFAPPVC.VC_ID = VC.VC_ID          ";
            }
        }
        #endregion
    }

    #endregion
}
