/*
 * Holds the SQL texts that list web content groups as distinct WCG_ID and WCG_DESC pairs. Both
 * texts return the same columns.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebContentGroupQd
    {
        public static string qListGroup
        {
            get
            {
                // The closing WHERE 1 = 1 lets a caller append filters that each start with AND,
                // or use the text as is to get every group.
                return @" 
			       SELECT DISTINCT  
                                WCG_ID, 
                                WCG_DESC                                          
			        FROM 
                                WEBCONTENTGROUP
                             	WHERE
                                1 = 1";
            }
        }
        public static string qListGroupCombo
        {
            get
            {
                return @" 
			        SELECT DISTINCT  
                                WCG_ID, 
                                WCG_DESC                             
			        FROM 
                                WEBCONTENTGROUP
                             	WHERE
                                1 = 1";
            }
        }
    }
}
