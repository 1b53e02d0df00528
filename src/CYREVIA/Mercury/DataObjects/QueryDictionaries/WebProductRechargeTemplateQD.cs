/*
 * Supplies the query for the active recharge templates of one web product, bound through the
 * >>WPD_ID marker. Rows come back with the lowest WPDRT_PRIORITY value first, so a caller taking
 * the first row gets the smallest priority number.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebProductRechargeTemplateQd
    {
        public static string qGetWebProductRechargeTemplate
        {
            get
            {
                return @"
                        SELECT 
                           	WPD_ID, 
                            WPDRT_SEQNBR,
                            WPDRT_DESC,
                            WPDRT_VALUE,
                            WPDRT_PRIORITY,
                            WPDRT_STATUS,
                            WPDRT_REGDATE,
                            WPDRT_REGUSER
				                            
						FROM 
							WEBPRODUCTRECHARGETEMPLATE
						WHERE
							WPD_ID              = >>WPD_ID	                        
                            AND WPDRT_STATUS    = 'A'
                        ORDER BY 
                            WPDRT_PRIORITY ASC
						";
            }
        }
    }
}
