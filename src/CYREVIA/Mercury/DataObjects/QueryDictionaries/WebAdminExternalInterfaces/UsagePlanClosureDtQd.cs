/*
 * Holds one SQL text listing usage-plan closure detail lines.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class UsagePlanClosureDtQd
	{
        /// <summary>
        /// UPCDT_BONUSVALUE is computed as UPCDT_FAREVALUE minus UPCDT_FAREVALUEWITHBONUS, so 4.50
        /// and 3.00 give 1.50, and it is null if either is null. The inner join with
        /// USAGEPLANCLOSUREMT drops details whose master is missing.
        /// </summary>
        public static string qUsagePlanClosureDtList
        {
            get
            {
                return @"
                        SELECT 
                           UPCDT.UPCDT_ID, UPCDT.UPCMT_ID, UPCDT.USR_ID, UPCDT.UPCDT_USRNAME, 
                           UPCDT.UPCDT_USREMAIL,UPCDT.UPCDT_CARDNUMBER, UPCDT.UPCDT_USAGEDATE, UPCDT.UPCDT_LINEDESC, 
                           UPCDT.UPCDT_LDDESC, UPCDT.UPCDT_BONUSDESC, UPCDT.UPCDT_FAREVALUE, 
                           UPCDT.UPCDT_FAREVALUEWITHBONUS, UPCDT.UPCDT_FAREVALUE - UPCDT.UPCDT_FAREVALUEWITHBONUS AS UPCDT_BONUSVALUE, 
                           UPCDT.UPCDT_TOTALAPPBONUSDESC, UPCDT.UPCDT_STATUS, UPCDT.UPCDT_REGDATE, UPCDT.UPCDT_REGUSER
                        FROM
                           USAGEPLANCLOSUREMT UPCMT INNER JOIN USAGEPLANCLOSUREDT UPCDT ON UPCMT.UPCMT_ID = UPCDT.UPCMT_ID                           
                        WHERE
                            1 = 1
						";
            }
        }
	}
}
