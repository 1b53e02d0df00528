/// <summary>
/// Classe que define as queries do Banco de dados para tabela UserAccountDt
/// </summary>

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserAccountDtQd
    {
        /// <summary>
        /// Returns all columns of the debit entries (type 'D') of account &gt;&gt;USRA_ID tied to
        /// one order, identified by order id and order type together. SELECT * makes the column set
        /// follow the table.
        /// </summary>
        public static string qReturnDebitByUserAccountMt
        {
            get
            {
                return @"
                            SELECT 
                                *
                            FROM 
                                UserAccountDt USRAD
                            WHERE 
                                USRAD.USRA_ID = >>USRA_ID
                                AND USRAD.USRAD_ORDERID = >>USRAD_ORDERID
                                AND USRAD.USRAD_ORDERTYPE = >>USRAD_ORDERTYPE
                                AND USRAD.USRAD_TYPE = 'D'";
            }
        }
    }
}
