/*
 * Holds two queries on TRANSPORTPROVIDERSXLINEMT: a row count and a list of TP_ID values. Both
 * match every row until AND conditions are appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TransportProvidersXLineMtQd
    {
        public static string qSelectTransportProvidersXLineMt
        {
            get
            {
                return "SELECT COUNT(1) FROM TRANSPORTPROVIDERSXLINEMT WHERE 1 = 1 ";
            }
        }

        public static string gGetListOfTransportProvidersByLmId
        {
            get
            {
                return "SELECT TP_ID FROM TRANSPORTPROVIDERSXLINEMT WHERE 1 = 1 ";
            }
        }
    }
}
