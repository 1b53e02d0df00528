/*
 * SQL text that fetches one bank joined to one of its cedente rows; >>BK_ID and >>CED_ID are
 * placeholders to be filled before running.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class BankQd
    {
        public static string qReturnCedenteBank
        {
            get
            {
                // The BK_ID_CED_ID column joins both keys with a comma, so bank 7 with cedente 3
                // yields "7,3".
                return @" 
			                 SELECT  
                                BK.BK_ID, BK.BK_DESC, BK.BK_DESCSHORT, CED.CED_ID,                                 
                                BK.BK_ID || ',' || CED.CED_ID AS BK_ID_CED_ID
			                 FROM 
                                BANKS BK INNER JOIN CEDENTE CED ON BK.BK_ID = CED.BK_ID
                             WHERE
                                BK.BK_ID = >>BK_ID
                                AND CED.CED_ID = >>CED_ID
                                AND BK.BK_STATUS = 'A'
                                AND CED.CED_STATUS = 'A'";
            }
        }
    }
}
