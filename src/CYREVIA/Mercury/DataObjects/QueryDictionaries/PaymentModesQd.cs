/*
 * Lists rows from PAYMENTMODES in three ways. One returns every mode with a PM_PAYGATECODE, one
 * returns active modes sorted by description, and one returns each gateway mode with its active
 * web product links. None of them takes parameters.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class PaymentModesQd
	{
		/// <summary>
		/// No status filter is applied, so inactive modes that have a gateway code are included.
		/// </summary>
		public static string qPayGateList
		{
			get
			{
				string sql;
				return sql =
					@" 
			                 SELECT  
                                PM_CODE, 
                                PM_DESC,
                                PM_PAYGATECODE
			                 FROM 
                                PAYMENTMODES
                             WHERE PM_PAYGATECODE IS NOT NULL";
			}
		}
        /// <summary>
        /// Filters on PM_STATUS 'A' only, ignores the gateway code, and sorts by PM_DESC.
        /// </summary>
        public static string qList
        {
            get
            {
                string sql;

                return sql = @"SELECT PM_CODE,
                                PM_DESC
                           FROM PAYMENTMODES
                          WHERE PM_STATUS = 'A'
                          ORDER BY PM_DESC";
            }
        }

        /// <summary>
        /// The LEFT JOIN keeps modes that have no active link, returning null WPDPM_ID and WPD_ID
        /// for them. A mode linked to several products appears once per link. WPDPM_STATUS is
        /// tested in the ON clause, so an inactive link gives nulls instead of removing the mode.
        /// </summary>
        public static string qWebProductXPaymentModesList
        {
            get
            {
                string sql;

                return sql = @"SELECT PM.PM_CODE, 
                                PM.PM_DESC,
                                PM.PM_PAYGATECODE,
                                WPDPM.WPDPM_ID,
                                WPDPM.WPD_ID
                           FROM PAYMENTMODES PM
                           LEFT JOIN WEBPRODUCTXPAYMENTMODES WPDPM
                             ON WPDPM.PM_CODE = PM.PM_CODE
                            AND WPDPM.WPDPM_STATUS = 'A' 
                          WHERE PM.PM_PAYGATECODE IS NOT NULL";
            }
        }
	}
}
