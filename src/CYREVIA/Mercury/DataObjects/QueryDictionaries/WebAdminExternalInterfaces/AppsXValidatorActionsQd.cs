/*
 * Holds the SQL that lists, per issuer and application, the validator actions linked to it with
 * their descriptions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class AppsXValidatorActionsQd
    {
        #region Queries

        public static string qAppXValidatorAction
        {
            get
            {
                // With no WHERE, every link is returned; the INNER JOIN drops links whose VA_ID
                // has no VALIDATORACTIONS row.
                return @"SELECT APPXVA.ISS_ID                ,
                                APPXVA.APP_ID                ,
                                VA.VA_ID                     ,
                                VA.VA_DESC
                           FROM APPSXVALIDATORACTIONS APPXVA
                          INNER JOIN VALIDATORACTIONS VA
                             ON APPXVA.VA_ID = VA.VA_ID      ";
            }
        }


        #endregion
        
    }
}
