/*
 * Supplies two SQL texts that read provider usage-plan rows joined with their
 * USAGEPLANXAPPLICATION entry, which adds ISS_ID, APP_ID and UP_ID; the inner join drops any row
 * whose UPAPP_ID has no match. Each text carries a >> marker that must be replaced with a value
 * before it is valid SQL.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class ProviderXUsagePlanQd
	{
		/// <summary>
		/// Filters by provider, so it can return many rows, and leaves out PRVUP_NEXTBILLPROCESS.
		/// </summary>
		public static string qGetProviderXUsagePlanQd
		{
			get
			{
				return @"
                        SELECT                           
                           PRVUP.PRVUP_ID, PRVUP.PRV_ID, PRVUP.UPAPP_ID,
                           PRVUP.UPBMT_ID, PRVUP.PRVUP_PAYLIMITDAY,
                           PRVUP.PRVUP_STATUS, PRVUP.PRVUP_REGDATE, PRVUP.PRVUP_REGUSER,
                           UPAPP.ISS_ID, UPAPP.APP_ID, UPAPP.UP_ID
                        FROM
                            PROVIDERXUSAGEPLAN PRVUP INNER JOIN USAGEPLANXAPPLICATION UPAPP ON PRVUP.UPAPP_ID = UPAPP.UPAPP_ID                            
                        WHERE
                            PRVUP.PRV_ID = >>PRV_ID                            
						";
			}
		}
		/// <summary>
		/// Filters by PRVUP_ID rather than by provider, and adds PRVUP_NEXTBILLPROCESS to the
		/// columns.
		/// </summary>
		public static string qGetProviderXUsagePlanRowQd
		{
			get
			{
				return @"
                        SELECT                           
                           PRVUP.PRVUP_ID, PRVUP.PRV_ID, PRVUP.UPAPP_ID,
                           PRVUP.UPBMT_ID, PRVUP.PRVUP_PAYLIMITDAY, PRVUP.PRVUP_NEXTBILLPROCESS,
                           PRVUP.PRVUP_STATUS, PRVUP.PRVUP_REGDATE, PRVUP.PRVUP_REGUSER,
                           UPAPP.ISS_ID, UPAPP.APP_ID, UPAPP.UP_ID
                        FROM
                            PROVIDERXUSAGEPLAN PRVUP INNER JOIN USAGEPLANXAPPLICATION UPAPP ON PRVUP.UPAPP_ID = UPAPP.UPAPP_ID                            
                        WHERE
                            PRVUP.PRVUP_ID = >>PRVUP_ID                            
						";
			}
		}
	}
}
