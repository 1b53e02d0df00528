/*
 * Holds the SQL text that lists every active web product condition together with its link to the
 * product given by >>WPD_ID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class WebProductConditionQd
    {
        public static string qGetWebProductConditionsXWebProduct
        {
            get
            {
                // The product and link status tests sit in the ON clause, not in WHERE, so
                // conditions not linked to that product still appear, with the WPDWPDC columns
                // null.
                return @"
                        SELECT
                           WPDC.WPDC_ID, WPDC.WPDC_DESC, WPDC.WPDC_COMMENT,
                           WPDWPDC.WPD_ID, WPDWPDC.WPDC_ID, WPDWPDC.WPDWPDC_SEQNBR, WPDWPDC.WPDWPDC_STATUS
                        FROM
                           WEBPRODUCTCONDITION WPDC LEFT OUTER JOIN WEBPRODUCTXWEBPRODUCTCONDITION WPDWPDC ON WPDC.WPDC_ID = WPDWPDC.WPDC_ID 
                                                    AND WPDWPDC.WPD_ID          = >>WPD_ID
                                                    AND WPDWPDC.WPDWPDC_STATUS  = 'A'   
                        WHERE
                           WPDC.WPDC_STATUS = 'A'                        
                        ORDER BY 
                           WPDC.WPDC_ID ASC 
						";
            }
        }
    }
}
