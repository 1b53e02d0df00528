/*
 * Provides two SQL texts over bill closures and the scheduled payments tied to them. One gathers
 * everything needed to produce a bill; the other lists closures with payment date, value and
 * provider.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class UsagePlanBillClosureQd
	{
		/// <summary>
		/// Picks only closures whose UPBC_BILLETHTML is still null and brings in payment, CEDENTE,
		/// user, address and document fields. Payments need a CEDENTE row matching both CED_ID and
		/// BK_ID, and the user must exist. Address and document are outer joins, so a closure
		/// missing them still appears with nulls. A closure with two scheduled payments yields two
		/// rows.
		/// </summary>
		public static string qUsagePlanBillClosureToGenerateBill
		{
			get
			{
				return @"
                        SELECT 
                           UPBC.UPBC_ID, UPBC.UPBC_GENERATIONDATE, UPBC.UPBC_DISCOUNTVALUE,
                           SP.SP_ID, SP.UPBC_ID, SP.SP_NN, SP.SP_DTVCTO, SP.SP_VALUE, SP.SP_VALORBOLETO,
                           CED.BK_ID, CED.CED_ID, CED.CED_DESC, CED.CED_ARQUIVOLICENCA, CED.CED_AGENCY, 
                           CED.CED_CC, CED.CED_CODCEDENTE, CED.CED_LOCALPGTO, CED.CED_OBS01, CED.CED_OBS02, 
                           CED.CED_FIMNOSSONUMERO, CED.CED_INSTRUCT1, CED.CED_INSTRUCT2,
                           USR.USR_NAME, USRDOC.DT_ID, USRDOC.USRDOC_NUMBER,
                           USRADD.USRADD_ADDRESS, USRADD.USRADD_ADDNBR, USRADD.USRADD_ADDCOMP, 
                           USRADD.USRADD_DISTRICT, USRADD.USRADD_CITY, USRADD.ST_CODE, USRADD.USRADD_ZIP                              
                        FROM
                           USAGEPLANBILLCLOSURE UPBC INNER JOIN SCHEDULEDPAYMENTS SP ON UPBC.UPBC_ID = SP.UPBC_ID
                           INNER JOIN CEDENTE CED ON SP.CED_ID = CED.CED_ID AND SP.BK_ID = CED.BK_ID
                           INNER JOIN USERS USR ON UPBC.USR_ID = USR.USR_ID
                           LEFT OUTER JOIN USERADDRESSES USRADD ON UPBC.USR_ID = USRADD.USR_ID AND UPBC.AT_ID = USRADD.AT_ID AND UPBC.USRADD_SEQNBR = USRADD.USRADD_SEQNBR
                           LEFT OUTER JOIN USERDOCUMENTS USRDOC ON UPBC.USR_ID = USRDOC.USR_ID AND UPBC.DT_ID = USRDOC.DT_ID AND UPBC.USRADD_SEQNBR = USRDOC.USRDOC_SEQNBR
                        WHERE
                            UPBC.UPBC_BILLETHTML IS NULL
						";
			}
		}

		/// <summary>
		/// Returns one row per scheduled payment of each closure; closures with no payment are left
		/// out by the inner join.
		/// </summary>
		public static string qUsagePlanBillClosure
		{
			get
			{
				return @"
                        SELECT  
                            UPBC.UPBC_ID, UPBC.UPBC_GENERATIONDATE, UPBC.UPBC_PAYLIMITDATE, UPBC.UPBC_SUMMARYVALUE, UPBC.UPBC_STATUS,
                            SP.SP_DTPAYMENT, SP.SP_VALUE, SP.PRV_ID
                        FROM
                            USAGEPLANBILLCLOSURE UPBC INNER JOIN SCHEDULEDPAYMENTS SP ON UPBC.UPBC_ID = SP.UPBC_ID
                        WHERE
                            1 = 1
						";
			}
		}
	}
}
