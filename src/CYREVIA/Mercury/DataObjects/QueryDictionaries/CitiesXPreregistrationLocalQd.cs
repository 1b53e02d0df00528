namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Lists cities of a provider's active addresses with their preregistration locals.
    /// </summary>
    public static class CitiesXPreregistrationLocalQd
    {
        #region CitiesXPreregistrationLocal

        /// <summary>
        /// Consulta para retornar as cidades de acordo com a prestadora e o questionário.
        /// O PRL só irá retornar 1, mas como no inner tem mais de um registro digitado para a mesma cidade, o distinct as filtra concatenando os PRLs diferentes.
        /// </summary>
        public static string qReturnCitiesXPreregistrationLocal
        {
            get
            {
                // The self-join on PROVIDERADDRESSES (PAC) multiplies rows per city; DISTINCT
                // collapses the duplicates, one row per distinct provider, city and PRL.
                return @"SELECT DISTINCT
                                PRV.PRV_ID,
                                PRV.PRV_DESC,
                                CIT.CIT_ID,
                                CIT.CIT_DESC,
                                PRL.PRL_DESC,
                                PRL.PRL_ID
                          FROM PROVIDERS PRV 
                          JOIN PROVIDERADDRESSES PA
                            ON PA.PRV_ID = PRV.PRV_ID     
                           AND PA.PRVADD_STATUS = 'A'
                    INNER JOIN CITIES CIT
                            ON CIT.CIT_ID = PA.CIT_ID       
                    INNER JOIN PROVIDERADDRESSES PAC
                            ON CIT.CIT_ID = PAC.CIT_ID
                    INNER JOIN CITIESXPREREGISTRATIONLOCAL CITPRL 
                            ON PA.CIT_ID = CITPRL.CIT_ID
                    INNER JOIN PREREGISTRATIONLOCAL PRL 
                            ON PRL.PRL_ID = CITPRL.PRL_ID       
                        WHERE PRV.PRV_ID = >>PRV_ID";
            }
        }
        #endregion CitiesXPreregistrationLocal

    }
}
