/*
 * Holds the SQL that lists active nationalities as NAT_ID and NAT_DESC pairs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries 
{
	public static class NationalityQd
    {
        #region Nationality

        /// <summary>
        /// Consulta para retorno das nacionalidades.
        /// </summary>
        public static string qReturnNationality
        {
            get
            {
                // Only rows with NAT_STATUS 'A' come back, sorted by NAT_DESC. With a single
                // table, the unqualified columns resolve to NATIONALITY.
                return @"SELECT N.NAT_ID, 
                                N.NAT_DESC 
                           FROM NATIONALITY N
                          WHERE NAT_STATUS = 'A' 
                       ORDER BY NAT_DESC";
            }
        }

        #endregion Nationality
    }
}
