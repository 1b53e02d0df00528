/*
 * Holds SQL text that counts USERTELEPHONES rows for one user, telephone type and sequence number,
 * so a count above zero means that row already exists.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class UserTelephonesQd
    {
        #region UserTelephones

        public static string qUserTelephonesCheckExists
        {
            get
            {
                return @"
                        SELECT 
							COUNT(USR_ID)	                            
						FROM 
							USERTELEPHONES
						WHERE
								USR_ID  = >>USR_ID
	                        AND	TT_ID	= >>TT_ID
	                        AND	USRTEL_SEQNBR = >>USRTEL_SEQNBR
						";
            }
        }

        #endregion UserTelephones
    }
}
