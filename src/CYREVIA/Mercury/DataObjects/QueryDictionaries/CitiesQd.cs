namespace CYREVIA.Mercury.DataObjects.QueryDictionaries 
{
	/// <summary>
	/// City lookups; some texts end in "WHERE 1 = 1" so the caller can append "AND ..." filters.
	/// </summary>
	public static class CitiesQd
    {
        #region Cities
        /// <summary>
        /// Consulta para retorno das cidades de acordo com o estado em aberto.
        /// </summary>
        public static string qReturnCitiesByState
        {
            get
            {
                // On its own this returns every city; no state filter is applied until the caller
                // appends one.
                return @"SELECT C.CIT_ID,
                                C.CIT_DESC 
                           FROM CITIES C
                          WHERE 1 = 1";
            }
        }

        /// <summary>
        /// Consulta para retornar todas as cidades de acordo com o estado informado e as cidades selecionadas.
        /// </summary>
        public static string qReturnCitiesByStateAndIds
        {
            get
            {
                // A string.Format template: {0} and {2} are column names, {1} the LIKE search text
                // and {3} a comma list for IN. An empty {3} yields "IN ()", which is invalid SQL.
                return @"SELECT C.CIT_ID,
                                C.CIT_DESC 
                           FROM CITIES C
                          WHERE {0} LIKE '%{1}%'
                            AND {2} IN ({3})";
            }
        }

        /// <summary>
        /// Consulta para retorno das cidades de acordo com o estado.
        /// </summary>
        public static string qReturnCitiesByStateParam
        {
            get
            {
                // City names come back uppercased, unlike the other city queries.
                return @"SELECT C.CIT_ID,
                                UPPER(C.CIT_DESC) AS CIT_DESC
                           FROM CITIES C
                          WHERE ST_CODE = >>ST_CODE";
            }
        }

        /// <summary>
        /// Consulta para retorno das cidades de acordo com o estado.
        /// </summary>
        public static string qReturnCities
        {
            get
            {
                return @"SELECT C.CIT_ID,
                                C.CIT_DESC 
                           FROM CITIES C";
            }
        }        

        #endregion Cities
    }
}
