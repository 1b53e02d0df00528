/*
 * Holds one query listing every LINERANGE id and description. It has no WHERE clause to extend.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineRangeQd
    {
        public static string qLineRange
        {
            get
            {
                return @" SELECT LR_ID,
                                 LR_DESC 
                            FROM LINERANGE";
            }
        }
    }
}
