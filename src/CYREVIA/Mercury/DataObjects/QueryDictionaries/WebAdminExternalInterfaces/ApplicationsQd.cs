/*
 * Holds two SQL texts over APPLICATIONS: a combo list whose second column the caller supplies, and
 * the issuer lookup for an application id.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ApplicationsQd
    {
		#region Queries

        public static string qLoadCombo
        {
            get
            {
                // {0} must be replaced by a column list before running; WHERE 1 = 1 accepts
                // appended AND conditions.
                return @"
                        SELECT  
                            APP_ID, {0}
                        FROM
                            APPLICATIONS  
                        WHERE
                            1 = 1
						";
            }
        }
        public static string qGetIssuer
        {
            get
            {
                // Gives one ISS_ID per APPLICATIONS row whose APP_ID matches >>APP_ID, and no rows
                // when none does.
                return @"
                        SELECT  
                            ISS_ID
                        FROM
                            APPLICATIONS  
                        WHERE
                            APP_ID = >>APP_ID
						";
            }
        }
		#endregion
    }
}
