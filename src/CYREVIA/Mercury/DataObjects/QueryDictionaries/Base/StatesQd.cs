/*
 * Holds the SQL text listing ST_CODE and ST_DESC from States, sorted ascending by ST_DESC.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class StatesQd
    {
        public static string qReturnStates
        {
            get
            {
                return @"SELECT ST_CODE, ST_DESC FROM States ORDER BY ST_DESC ASC";
            }
        }
    }
}
