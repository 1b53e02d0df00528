/*
 * Reads one recharge row by RI_ID with its owner's name, its active usage-plan link, and that
 * link's issuer, application and plan ids.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class RechargeInfoXUsagePlanAppQd
	{
		/// <summary>
		/// USERS is an inner join, so a recharge row whose USR_ID has no user returns nothing; the
		/// two outer joins keep the row, with null link and plan columns, when no active link
		/// exists.
		/// </summary>
		public static string qGetRechargeInfoXUsagePlanApp
		{
			get
			{
				return @"
                        SELECT
                           USR.USR_ID, USR.USR_NAME, RI.RI_ID, RI.UT_ID, UPAPP.ISS_ID, UPAPP.APP_ID, UPAPP.UP_ID,
                           RIUPAPP.RIUPAPP_ID, RIUPAPP.UPAPP_ID, RIUPAPP.UPCMT_ID_LASTCLOSUREPROCESS, 
                           RIUPAPP.RIUPAPP_LASTCLOSUREPROCESS, RIUPAPP.RIUPAPP_NEXTCLOSUREPROCESS,                                                                                                        
                           RIUPAPP.UPBMT_ID, RIUPAPP.RIUPAPP_REGDATE, RIUPAPP.RIUPAPP_REGUSER, RIUPAPP.RIUPAPP_STATUS
                        FROM
                            USERS USR INNER JOIN RECHARGEINFO RI ON USR.USR_ID = RI.USR_ID
                            LEFT OUTER JOIN RECHARGEINFOXUSAGEPLANAPP RIUPAPP ON RI.RI_ID = RIUPAPP.RI_ID AND RIUPAPP.RIUPAPP_STATUS = 'A'
                            LEFT OUTER JOIN USAGEPLANXAPPLICATION UPAPP ON RIUPAPP.UPAPP_ID = UPAPP.UPAPP_ID
                        WHERE
                            RI.RI_ID = >>RI_ID                            
						";
			}
		}
	}
}
