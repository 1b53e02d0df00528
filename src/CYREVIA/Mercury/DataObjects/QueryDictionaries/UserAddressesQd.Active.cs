/*
 * Adds to the partial UserAddressesQd a query for a user's addresses of one AT_ID whose status is
 * given as a token, not fixed, so the caller picks which status to read.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region 13/03/2017 - Jira 4127
    public static partial class UserAddressesQd
    {
        public static string qUserAddressesByUsrIdDtIdActive
        {
            get
            {
                return @"
                        SELECT *
                        FROM   USERADDRESSES 
                        WHERE  USR_ID = >>USR_ID
                        AND    AT_ID = >>AT_ID
                        AND    USRADD_STATUS = >>USRADD_STATUS
						";
            }
        }
    }
}
#endregion
