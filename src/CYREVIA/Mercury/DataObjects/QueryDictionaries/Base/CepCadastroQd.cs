/*
 * Holds the SQL text that reads every CEPCADASTRO row with its address columns, sorted by
 * CC_REGUSER in descending order.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{	
	public static class CepCadastroQd
    {
        #region "CepCadastro"    

        public static string qList
        {
            get
            {
                // The query has no WHERE clause and no placeholders, so it can run as written and
                // returns the whole table in one result.
                return @"
                      SELECT
                            CC_ID,
                            CC_LOCALIDADE,
                            CC_ENDERECO,
                            CC_BAIRRO,
                            CC_UF,
                            CC_CEP,
                            CC_COMPLEMENTO,
                            CC_REGUSER
                        FROM
                            CEPCADASTRO
                       ORDER BY 
                            CC_REGUSER DESC
                        ";
            }
        }        


        #endregion         
        
	}
}
