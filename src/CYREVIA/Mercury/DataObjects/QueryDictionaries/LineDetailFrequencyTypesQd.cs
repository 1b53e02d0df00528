/*
 * Holds one query listing frequency type ids and descriptions. WHERE 1 = 1 matches every row and
 * leaves room for appended AND conditions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineDetailFrequencyTypesQd
    {
        public static string qLineDetailFrequencyTypes
        {
            get
            {
                return @" SELECT LDFT_ID,
                                 LDFT_DESC
                            FROM LINEDETAILFREQUENCYTYPES
                           WHERE 1 = 1";
            }
        }
    }
}
