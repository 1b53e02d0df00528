/*
 * Holds one SQL text listing every bonus reference value type with its status and registration
 * fields, open to AND conditions after WHERE 1 = 1.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class UsagePlanBonusReferenceValueTypeQd
	{
		public static string qUsagePlanReferenceValueType
		{
			get
			{
				return @"
                        SELECT  
                            UPBRVT_ID, UPBRVT_DESC, UPBRVT_STATUS, UPBRVT_REGDATE, UPBRVT_REGUSER
                        FROM
                            USAGEPLANBONUSREFVALUETYPE
                        WHERE
                            1 = 1
						";
			}
		}
	}
}
