namespace CYREVIA.Mercury.DataObjects.QueryDictionaries 
{
	/// <summary>
	/// District lookups; names come back trimmed.
	/// </summary>
	public static class DistrictQd
    {
        #region District

        /// <summary>
        /// Consulta para retorno dos distritos pelo codigo da UF.
        /// </summary>
        public static string qReturnDistrict
        {
            get
            {
                return @"SELECT D.DIS_ID,
                                 TRIM(D.DIS_DESC) AS DIS_DESC
                           FROM DISTRICTS D";
            }
        }
        
        /// <summary>
        /// Consulta para retorno dos distritos pelo codigo da UF.
        /// </summary>
        public static string qReturnDistrictByCity
        {
            get
            {
                // Ends in "WHERE 1 = 1" so the city filter can be appended as "AND ...".
                return @"SELECT D.DIS_ID,
                               TRIM(D.DIS_DESC) AS DIS_DESC
                           FROM DISTRICTS D
                          WHERE 1 = 1";
            }
        } 

        #endregion District
    }
}
