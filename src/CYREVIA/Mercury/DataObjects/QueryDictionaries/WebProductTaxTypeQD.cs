/*
 * Lists every tax type by id and description, ordered by id ascending; no status column is
 * filtered, so all rows come back.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebProductTaxTypeQd
    {
        public static string qList
        {
            get
            {
                return @"
                        SELECT
                             WPDTT_ID
                            ,WPDTT_DESC
                        FROM    
                            WEBPRODUCTTAXTYPE                        
                        ORDER BY
                            WPDTT_ID ASC    
						";
            }
        }
    }
}
