/*
 * Holds one SQL text listing every bonus reference type row with its status and registration
 * fields; conditions starting with AND can follow WHERE 1 = 1.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class UsagePlanBonusReferenceTypeQd
	{
		public static string qUsagePlanReferenceType
		{
			get
			{
				return @"
                        SELECT  
                            UPBRT_ID, UPBRT_DESC, UPBRT_STATUS, UPBRT_REGDATE, UPBRT_REGUSER
                        FROM
                            USAGEPLANBONUSREFERENCETYPE
                        WHERE
                            1 = 1
						";
			}
		}
	}
}
