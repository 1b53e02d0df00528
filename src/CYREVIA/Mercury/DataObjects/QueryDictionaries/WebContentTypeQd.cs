/*
 * Holds the SQL texts that list web content types as distinct WCT_ID and WCT_DESC pairs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebContentTypeQd
    {
        public static string qListType
        {
            get
            {
                // Ends in WHERE 1 = 1 so callers can append AND filters without checking whether
                // one came first.
                return @" 
			       SELECT DISTINCT  
                          WCT_ID, 
                          WCT_DESC                                          
			         FROM WEBCONTENTTYPE
                    WHERE 1 = 1";
            }
        }
        public static string qListTypeCombo
        {
            get
            {
                return @" 
			        SELECT DISTINCT  
                           WCT_ID, 
                           WCT_DESC                             
			          FROM WEBCONTENTTYPE
                     WHERE 1 = 1";
            }
        }
    }
}
