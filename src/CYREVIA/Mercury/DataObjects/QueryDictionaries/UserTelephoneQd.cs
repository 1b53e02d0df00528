/*
 * Reads rows from USERTELEPHONES, either for one user and status or unfiltered.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class UserTelephoneQd 
	{
		/// <summary>
		/// Both the user and the status come from placeholders, so the caller chooses which status
		/// to read. SELECT * makes the returned columns follow the table definition.
		/// </summary>
		public static string qGetUserTelephoneByUserId
		{
			get
			{
				string sql;

				return sql =
                    @"
                        SELECT 
							*
						FROM 
							USERTELEPHONES
						WHERE
							USR_ID = >>USR_ID
                            AND USRTEL_STATUS = >>USRTEL_STATUS
                        ";

			}
		}

        /// <summary>
        /// Names each column explicitly. WHERE 1 = 1 returns every row as written; any appended AND
        /// condition attaches directly to it.
        /// </summary>
        public static string qGetUserTelephone
        {
            get
            {
                string sql;

                return sql =
                    @"
                        SELECT USR_ID, 
                               TT_ID, 
                               USRTEL_SEQNBR, 
                               USRTEL_AREACODE,  
                               USRTEL_NUMBER,  
                               USRTEL_COMPLEMENT,  
                               USRTEL_STATUS,  
                               USRTEL_REGDATE,  
                               USRTEL_REGUSER
						  FROM USERTELEPHONES
                         WHERE 1 = 1
						";
            }
        }
	}
}
