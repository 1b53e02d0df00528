/*
 * Holds the SQL that lists, per issuer and application, the validator conditions linked to it with
 * their descriptions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class AppsXValidatorConditionsQd
    {
        #region Queries

        public static string qAppXValidatorCond
        {
            get
            {
                // With no WHERE, every link is returned; the INNER JOIN drops links whose VC_ID
                // has no VALIDATORCONDITIONS row.
                return @"SELECT APPXVC.ISS_ID                ,
                                APPXVC.APP_ID                ,
                                VC.VC_ID                     ,
                                VC.VC_DESC
                           FROM APPSXVALIDATORCONDITIONS APPXVC
                          INNER JOIN VALIDATORCONDITIONS VC
                             ON APPXVC.VC_ID = VC.VC_ID      ";
            }
        }

        #endregion
    }
}
