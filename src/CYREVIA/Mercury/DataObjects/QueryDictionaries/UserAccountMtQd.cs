 /// <summary>
 /// Classe que define as queries do Banco de dados para tabela UserAccountMt
 /// </summary>
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserAccountMtQd
    {
        /// <summary>
        /// Reads a user's active account with its debit, credit, amount and negative limit. The
        /// USRA_ID read here is the value qReturnDebitByUserAccountMt filters on. An inactive or
        /// missing account gives no row.
        /// </summary>
        public static string qReturnUserAccountMtByUser 
        {
            get
            {
                return @"
                            SELECT 
                                USRA.USRA_ID, USRA.USR_ID, USRA.USRA_DEBIT, USRA.USRA_CREDIT, USRA.USRA_AMOUNT, USRA.USRA_NEGATIVELIMIT
                            FROM 
                                UserAccountMt USRA
                            WHERE 
                                USRA.USR_ID = >>USR_ID
                                AND USRA.USRA_STATUS = 'A'";
            }
        }      
    }
}
