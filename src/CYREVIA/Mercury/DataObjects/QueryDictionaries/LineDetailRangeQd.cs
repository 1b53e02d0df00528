/*
 * Holds one query listing range ids and descriptions from LINEDETAILRANGE, covering all rows
 * unless AND conditions follow the WHERE 1 = 1.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineDetailRangeQd
    {
        public static string qLineDetailRange
        {
            get
            {
                return @" SELECT LDRNG_ID,
                                 LDRNG_DESC
                            FROM LINEDETAILRANGE
                           WHERE 1 = 1";
            }
        }
    }
}
