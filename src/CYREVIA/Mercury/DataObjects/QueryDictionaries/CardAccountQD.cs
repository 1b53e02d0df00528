/*
 * Supplies one SQL query that reads card accounts matching all four >>CAC_KEY tokens and only rows
 * whose CAC_TYPE is 'C'; each token must be replaced before execution.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardAccountQd
    {
        public static string qCardAccount
        {
            get{
                return @"
						SELECT * 
                          FROM CARDACCOUNT CAC
						 WHERE CAC.CAC_KEY1 = >>CAC_KEY1
                           AND CAC.CAC_KEY2 = >>CAC_KEY2
                           AND CAC.CAC_KEY3 = >>CAC_KEY3
                           AND CAC.CAC_KEY4 = >>CAC_KEY4
                           AND CAC.CAC_TYPE = 'C'
						";
            }
        }
    }
}
