/*
 * Adds to the partial UserDocumentsQd a query for a user's documents of one DT_ID whose status
 * comes from the >>USRDOC_STATUS token, so the caller decides which status is read.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class UserDocumentsQd
    {
        #region 11/08/2016 - JIRA 2301
        public static string qUserDocumentsByUsrIdDtIdActive
        {
            get
            {
                return @"
                        SELECT *
                        FROM   USERDOCUMENTS 
                        WHERE  USR_ID = >>USR_ID
                        AND    DT_ID = >>DT_ID
                        AND    USRDOC_STATUS = >>USRDOC_STATUS
						";
            }
        }
        #endregion
    }
}
