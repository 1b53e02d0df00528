/*
 * Holds SQL text that lists the ID and code of every row in the LOGRTYPES table.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class LogradouroTypeQd
    {

        public static string qReturnLogradouroType
        {
            get
            {
                return "SELECT LTR_ID, LTR_CODE FROM LOGRTYPES";
            }
        }

    }
}
