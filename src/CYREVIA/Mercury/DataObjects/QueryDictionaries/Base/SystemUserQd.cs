/*
 * Holds one query that returns, for the user in >>SU_ID, each active security object id with its
 * permission. The inner join drops rows whose object is absent from SECURITYOBJECTS.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class SystemUserQd
    {
        public static string qGetPermissions
        {
            get
            {

                return @"SELECT SUD.SO_OBJECTID, 
                                SUD.SUD_PERMISSION 
                           FROM SECURITYUSERSDT SUD
               		  INNER JOIN SECURITYOBJECTS SO
                             ON SUD.SO_OBJECTID = SO.SO_OBJECTID 
                          WHERE SUD.SUD_STATUS = 'A' 
                            AND SUD.SU_ID = >>SU_ID";
            }
        }

    }
}
