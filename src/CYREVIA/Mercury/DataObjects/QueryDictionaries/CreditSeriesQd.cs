/*
 * Holds one query returning every column of the credit series whose CRS_ID matches the >>CRS_ID
 * marker.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CreditSeriesQd
    {
        public static string qReturnCreditSeriesById
        {
            get
            {
                return @"
                         SELECT CS.*
                         FROM   CREDITSERIES CS
                         WHERE  CS.CRS_ID  = >>CRS_ID

                        ";
            }

        }
    }
}
