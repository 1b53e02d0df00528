/*
 * Holds SQL texts that read the applications linked to a usage plan. They join
 * USAGEPLANXAPPLICATION to APPLICATIONS on ISS_ID and APP_ID and keep only rows whose status is
 * 'A' in both tables. The >>NAME markers are named parameters that the caller binds through fields
 * of the same name.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class UsagePlanXApplicationQd
    {
		//Pegar as aplicações do plano.
		public static string qGetUsagePlanApplicationList
		{
			get
			{
				return @"
                        SELECT
                           UPAPP.UPAPP_ID, APP.ISS_ID, APP.APP_ID, APP.APP_DESCSHORT
                        FROM      
                           USAGEPLANXAPPLICATION UPAPP INNER JOIN APPLICATIONS APP ON UPAPP.ISS_ID = APP.ISS_ID AND UPAPP.APP_ID = APP.APP_ID
                        WHERE  
                           UPAPP.UP_ID      = >>UP_ID
                           AND APP.ISS_ID   = >>ISS_ID
                           AND UPAPP.UPAPP_STATUS = 'A' AND APP.APP_STATUS = 'A'
						";
			}
		}
		//Get Usage Plan Application.
		public static string qGetUsagePlanApplication
		{
			get
			{
				// Same columns and join as the list query, narrowed to one application by the
				// extra >>APP_ID parameter.
				return @"
                        SELECT
                           UPAPP.UPAPP_ID, APP.ISS_ID, APP.APP_ID, APP.APP_DESCSHORT
                        FROM      
                           USAGEPLANXAPPLICATION UPAPP INNER JOIN APPLICATIONS APP ON UPAPP.ISS_ID = APP.ISS_ID AND UPAPP.APP_ID = APP.APP_ID
                        WHERE                             
                           APP.ISS_ID   = >>ISS_ID
                           AND APP.APP_ID   = >>APP_ID
                           AND UPAPP.UP_ID      = >>UP_ID
                           AND UPAPP.UPAPP_STATUS = 'A' AND APP.APP_STATUS = 'A'
						";
			}
		}                
    }
}
