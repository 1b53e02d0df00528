/*
 * Supplies SQL text that reads one transport provider's id and description.
 */
namespace CYREVIA.Mercury.DataObjects.EOD
{
    public static class TransportProviderQd
    {
        public static string qGetTransportProvider
        {
            get
            {
                // The >>TP_ID token marks where the provider id goes in the WHERE clause.
                return @"SELECT TP.TP_ID,
                                TP.TP_DESC                                
                           FROM TRANSPORTPROVIDERS TP                          
                          WHERE TP.TP_ID = >>TP_ID
                        ";
            }
        }
    }
}
