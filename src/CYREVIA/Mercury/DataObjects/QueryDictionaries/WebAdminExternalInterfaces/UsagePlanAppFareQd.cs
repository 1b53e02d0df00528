/*
 * Holds one SQL text listing usage-plan fares with their application's id and short description.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class UsagePlanAppFareQd
	{
		/// <summary>
		/// The inner join drops fares whose APP_ID has no application row; conditions starting with
		/// AND can be appended after WHERE 1 = 1.
		/// </summary>
		public static string qUsagePlanAppFare
		{
			get
			{
				return @"
                        SELECT  
                            UPFRE.UPFRE_ID, UPFRE.UPFRE_STARTPERIOD, UPFRE.UPFRE_ENDPERIOD, 
                            UPFRE.UPFRE_STATUS, UPFRE.UPFRE_FAREVALUE,
                            APP.APP_ID, APP.APP_DESCSHORT
                        FROM
                            USAGEPLANAPPFARE UPFRE INNER JOIN APPLICATIONS APP ON UPFRE.APP_ID = APP.APP_ID
                        WHERE
                            1 = 1
						";
			}
		}
	}
}
