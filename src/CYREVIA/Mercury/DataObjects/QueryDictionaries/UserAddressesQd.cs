namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Classe que define as queries do Banco de dados para tabela UserAddresses
    /// </summary>
    public static partial class UserAddressesQd
    {
        /// <summary>
        /// Ends in WHERE 1 = 1 so callers can append AND filters; it selects every column.
        /// </summary>
        public static string qReturnUserAddresses
        {
            get
            {
                return @"
                        SELECT 
							*
						FROM 
							USERADDRESSES
						WHERE
							1 = 1
                        ";
            }
        }
    }
}
