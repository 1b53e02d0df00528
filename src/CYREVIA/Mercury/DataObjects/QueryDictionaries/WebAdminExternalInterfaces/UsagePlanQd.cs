/*
 * Holds one SQL text listing usage plans with their status and registration fields, unfiltered
 * until AND conditions follow WHERE 1 = 1.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class UsagePlanQd
	{
		public static string qUsagePlan
		{
			get
			{
				return @"
                        SELECT  
                            UP_ID, UP_DESC, UP_STATUS, UP_REGDATE, UP_REGUSER
                        FROM
                            USAGEPLAN  
                        WHERE
                            1 = 1
						";
			}
		}
	}
}
