/*
 * Supplies SQL text for reading USEREMAILS through read-only properties that return fixed strings,
 * with >>NAME markers left in for the caller to fill before running.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserEmailsQd
    {
        #region UserEmails

        /// <summary>
        /// Returns USR_ID only for rows in status 'A', so an account stored under any other status
        /// reads as absent.
        /// </summary>
        public static string qUserEmailsExists
        {
            get
            {
                return @"
                        SELECT 
							USR_ID                           
						FROM 
							USEREMAILS 
						WHERE
								USR_ID          = >>USR_ID	                        
	                        AND	USREM_ACCOUNT   = >>USREM_ACCOUNT
                            AND USREM_STATUS    = 'A'
						";
            }
        }

        /// <summary>
        /// Lists every account of one email type for a user that is in status 'A', so several rows
        /// can come back.
        /// </summary>
        public static string qGetUserEmailListByEmailType
        {
            get
            {
                return @"
                        SELECT 
							USREM_ACCOUNT                          
						FROM 
							USEREMAILS 
						WHERE
								USR_ID          = >>USR_ID	                        	                        
							AND	EMT_ID          = >>EMT_ID	                        	                        
                            AND USREM_STATUS    = 'A'
						";
            }
        }
        /// <summary>
        /// Ends at WHERE 1 = 1 so that any appended filter can begin with AND; run unchanged, it
        /// returns every row with all listed columns.
        /// </summary>
        public static string qGetUserEmails
        {
            get
            {
                return @"
                        SELECT EMT_ID,
                               USR_ID,
                               USREM_SEQNBR,
                               USREM_ACCOUNT,
                               USREM_STATUS,
                               USREM_REGDATE,
                               USREM_REGUSER
                          FROM USEREMAILS
                         WHERE 1 = 1
						";
            }
        }

        #endregion
    }
}
