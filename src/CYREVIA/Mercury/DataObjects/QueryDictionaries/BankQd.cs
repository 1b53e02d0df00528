/*
 * Holds the SQL that looks up one bank joined to one of its cedente records, returning a row only
 * when both are in status 'A'. The caller supplies BK_ID and CED_ID for the >>-prefixed
 * placeholders.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class BankQd
    {
        public static string qReturnCedenteBank
        {
            get
            {
                // BK_ID_CED_ID joins the two keys with a comma, so BK_ID 7 with CED_ID 3 gives
                // '7,3'.
                return " " +
                       @" 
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
