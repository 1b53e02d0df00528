/*
 * Holds the SQL that lists every card design's id and description; WHERE 1 = 1 lets a caller
 * append AND filters.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardDesignQd
    {
        public static string qListCardDesign
        {
            get
            {
                return " " +
                       @" 
                                 SELECT  
                                CD_ID, 
                                CD_DESC
			                 FROM 
                                CARDDESIGN
                             WHERE
                                1 = 1";
            }
        }
    }
}
