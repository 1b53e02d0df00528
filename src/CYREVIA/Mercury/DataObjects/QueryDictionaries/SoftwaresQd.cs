/*
 * Supplies the SQL listing software ids and descriptions; the always-true WHERE 1 = 1 lets AND
 * conditions be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class SoftwaresQd
    {
        public static string qList
        {
            get
            {
                return @" 
			        SELECT SF_ID, 
                           SF_DESC                             
			          FROM SOFTWARES
                     WHERE 1 = 1";
            } 
        }//end qList   
    }
}
