/*
 * Holds the SQL text that lists the id and description of every row in CIVILSTATUSES, with no
 * filter and no ordering.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class CivilStatusQd
    {
        public static string qReturnCivilStatus
        {
            get
            {
                return "SELECT CS_ID, CS_DESC FROM CIVILSTATUSES";
            }
        }
    }
}
