/*
 * Holds the query text that looks up report-service users, read through a static property.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class RCSystemUserQd
    {
        /// <summary>
        /// Report-service users with the login LOGIN.
        /// </summary>
        public static string qSystemUserByLoginAndEmail
        {
            get
            {
                // The only bound parameter is >>LOGIN; EMAIL is returned but not compared.
                return @"SELECT RCSYSTEMUSERID, 
                                NAME, 
                                EMAIL, 
                                LOGIN 
                           FROM RCSYSTEMUSERS 
                          WHERE LOGIN = >>LOGIN";
            }
        }
    }
}
