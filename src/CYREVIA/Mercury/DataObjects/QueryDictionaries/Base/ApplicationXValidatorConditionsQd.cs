/*
 * SQL text for the APPSXVALIDATORCONDITIONS link table, which ties an ISS_ID and APP_ID to a
 * validator condition: listing links, finding a condition's VC_ID by its VC_BINID, and deleting
 * one link.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class ApplicationXValidatorConditionsQd
    {
        /// <summary>
        /// WHERE 1 = 1 keeps the text valid when further AND conditions are appended to it.
        /// </summary>
        public static string qList 
        {
            get
            {
                return @"
                          SELECT ISS_ID,
                                 APP_ID,
                                 VC_ID
                            FROM APPSXVALIDATORCONDITIONS
                            WHERE 1 = 1
                        ";
            }
        }

        public static string qValConByBinId
        {
            get
            {
                    return @"
                          SELECT VC.VC_ID 
                            FROM VALIDATORCONDITIONS VC
                           WHERE VC.VC_BINID = >>VC_BINID
                        ";

            }
        }

        public static string qDelete
        {
            get
            {
                // All three key columns must be bound; the delete removes only rows matching the
                // whole triple.
                return @"
                          DELETE FROM APPSXVALIDATORCONDITIONS 
                           WHERE ISS_ID = >>ISS_ID
                             AND APP_ID = >>APP_ID
                             AND VC_ID  = >>VC_ID
                        ";
            }
        }
    }
}
