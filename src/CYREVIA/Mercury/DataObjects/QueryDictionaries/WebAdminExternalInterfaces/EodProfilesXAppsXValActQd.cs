/*
 * Supplies SQL that lists, for each profile and application pair, the validator actions linked to
 * it, with the action IDs and descriptions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    #region QueryDictionary

    public static class EodProfilesXAppsXValActQd
    {
        #region qProfileXAppsxValAction

        public static string qProfileXAppsxValAction
        {
            get
            {
                // Two inner joins leave out pairs with no linked action and links that point to a
                // missing action. The query has no filter and no ordering, so it returns every
                // profile's links in database order.
                return @"SELECT EPRFAPP.EPRF_ID                    ,
                                EPRFAPP.ISS_ID                     ,
                                EPRFAPP.APP_ID                     ,
                                EPRFAPPVA.EPRFAPPVA_ID             ,
                                VA.VA_ID                           ,
                                VA.VA_DESC
                           FROM EOD_PROFILESXAPPLICATIONS EPRFAPP
                          INNER JOIN EOD_PROFILESXAPPSXVALACTIONS EPRFAPPVA
                             ON EPRFAPP.EPRFAPP_ID = EPRFAPPVA.EPRFAPP_ID
                          INNER JOIN VALIDATORACTIONS VA
                             ON EPRFAPPVA.VA_ID = VA.VA_ID         ";
            }
        }
        #endregion
    }

    #endregion
}
