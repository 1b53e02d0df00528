/*
 * SQL text for the APPSXVALIDATORACTIONS link table, which ties applications to validator actions:
 * listing links, looking up a VA_ID by VA_BINID, and listing the applications attached to an
 * action chosen by its VA_BINID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class ApplicationsXValidatorActionsQd
    {
        public static string qListByBinId
        {
            get
            {
                // The inner joins drop links whose action lacks the bound VA_BINID or whose
                // application lacks status 'A'; VC_ID comes from a subquery on a fixed VC_BINID
                // literal, not a parameter, so every row carries the same value.
                return @"
                         SELECT APP.APP_ID,
                                APP.App_Descshort,
                                APP.APP_RANDOMFINGER,
                                VA.VA_BINID,
                                (SELECT VC.VC_ID 
                                   FROM VALIDATORCONDITIONS VC
                                  WHERE VC.VC_BINID = 16777216 )AS VC_ID,
                                APPXVAL.VA_ID
                           FROM APPSXVALIDATORACTIONS APPXVAL
                          INNER JOIN VALIDATORACTIONS VA
                             ON APPXVAL.VA_ID = VA.VA_ID
                            AND VA.VA_BINID = >>VA_BINID
                          INNER JOIN APPLICATIONS APP
                             ON APPXVAL.APP_ID = APP.APP_ID
                            AND APP.APP_STATUS = 'A'
                        ";
            }
        }       

        public static string qGetVA_IDByBinId
        {
            get
            {
                return @"
                        SELECT VA.VA_ID 
                            FROM VALIDATORACTIONS VA
                           WHERE VA.VA_BINID = >>VA_BINID
                        ";
                
            }
        }

        public static string qList
        {
            get
            {
                // As in the conditions table's qList, WHERE 1 = 1 lets AND clauses be appended.
                return @"
                        SELECT ISS_ID,
                               APP_ID,
                               VA_ID 
                         FROM APPSXVALIDATORACTIONS
                        WHERE 1 = 1
                        ";
            }
        }
    }
}
