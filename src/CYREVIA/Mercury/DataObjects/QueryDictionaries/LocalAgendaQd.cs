/*
 * Holds the SQL that lists active LOCALAGENDA entries as LA_ID and LA_DESC pairs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LocalAgendaQd
    {
        #region LocalAgenda

        /// <summary>
        /// Retorna os locais de agendamento.
        /// </summary>
        public static string qReturnLocalAgenda
        {
            get
            {
                // Only rows with LA_STATUS 'A' come back, ordered by LA_DESC in the database's
                // collation.
                return @"SELECT LA.LA_ID, 
                                LA.LA_DESC
                           FROM LOCALAGENDA LA
                          WHERE LA.LA_STATUS = 'A'
                       ORDER BY LA.LA_DESC";
            }
        }

        #endregion
    }
}
