/*
 * Holds the query text that lists issuers whose status is active, read through a static property.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class IssuersQd
    {
        /// <summary>
        /// Active issuers.
        /// </summary>
        public static string qActiveList
        {
            get
            {
                // The status 'A' is written into the text, so the query binds no parameters and
                // returns rows ordered by ISS_ID.
                return @"SELECT ISS_ID, 
                                ISS_DESCSHORT, 
                                ISS_DESCLONG, 
                                ISS_STATUS 
                           FROM ISSUERS 
                          WHERE ISS_STATUS = 'A' 
                          ORDER BY ISS_ID";
            }
        }
    }
}
