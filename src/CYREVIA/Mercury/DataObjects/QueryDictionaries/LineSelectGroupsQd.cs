/*
 * Holds one query listing every LINESELECTGROUPS id and description, with no WHERE clause to
 * extend.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LineSelectGroupsQd
    {
        public static string qLineSelectGroups
        {
            get
            {
                return @"SELECT LSG_ID,
                                LSG_DESC 
                           FROM LINESELECTGROUPS";
            }
        }
    }
}
