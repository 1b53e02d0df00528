/*
 * Provides queries over the links between web products and web product conditions, keyed by
 * WPD_ID, WPDC_ID and a sequence number.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebProductxWebProductConditionQd
    {
        public static string qLoadWebProductxWebProductCondition
        {
            get
            {
                // Positional slots {0}, {1} and {2} take WPD_ID, WPDC_ID and WPDWPDC_SEQNBR, in
                // that order.
                return " select * from WebProductxWebProductCondition  WHERE WPD_ID = {0} AND WPDC_ID = {1} AND WPDWPDC_SEQNBR = {2} ";
            }
        }

        public static string qWebProductxWebProductConditionList
        {
            get
            {
                // Lists every link with no filter, active or not.
                return @" 
			                 SELECT  WPD_ID
	  		                       , WPDC_ID
	  		                       , WPDWPDC_SEQNBR
	  		                       , WPDWPDC_STATUS
	  		                       , WPDWPDC_REGDATE
	  		                       , WPDWPDC_REGUSER
			                    from WebProductxWebProductCondition";
            }
        }

        public static string qGetWPDWPDC
        {
            get
            {
                // Filters on product and condition only, so several active rows that differ in
                // WPDWPDC_SEQNBR can come back.
                return @"
                            SELECT * 
                            FROM WEBPRODUCTXWEBPRODUCTCONDITION
                            WHERE WPD_ID = {0} AND WPDC_ID = {1} AND WPDWPDC_STATUS = 'A'

                        ";
            }
        }

        public static string qGetWebConditionByWebProductId
        {
            get
            {
                // Selects the same rows as qGetWPDWPDC, but through named >> markers and with
                // explicit columns. This suits callers that bind named parameters instead of
                // calling string.Format.
                return @"
                            SELECT 
                                WPD_ID,
                                WPDC_ID,
                                WPDWPDC_SEQNBR,
                                WPDWPDC_STATUS,
                                WPDWPDC_REGDATE,
                                WPDWPDC_REGUSER
                            FROM 
                                WEBPRODUCTXWEBPRODUCTCONDITION
                            WHERE 
                                WPD_ID          = >>WPD_ID AND 
                                WPDC_ID         = >>WPDC_ID AND 
                                WPDWPDC_STATUS  = 'A'

                        ";
            }
        }
    }
}
