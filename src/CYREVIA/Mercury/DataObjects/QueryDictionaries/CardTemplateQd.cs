/*
 * Holds the SQL that lists all card templates' ids and descriptions; WHERE 1 = 1 lets callers
 * append AND conditions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardTemplateQd
    {
        public static string qListCardTemplate
        {
            get
            {
                return " " +
                       @" 
                                 SELECT  
                                CTE_ID, 
                                CTE_DESC
			                 FROM 
                                CARDTEMPLATES
                             WHERE
                                1 = 1";
            }
        }
    }
}
