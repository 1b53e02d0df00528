/*
 * Holds one SQL text that reads SYSTEMUSERS rows for a login.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class SystemUserQd
	{
		/// <summary>
		/// Returns a row only when login name, stored SU_PASSWORD and status all equal the supplied
		/// values exactly; if any one differs the result is empty, and it does not tell which field
		/// failed.
		/// </summary>
		public static string qListSystemUsers
		{
			get
			{
				return @"
                        SELECT
                             SU_ID
                            ,PRV_ID
                            ,USR_ID
                            ,UT_ID
                            ,SU_LOGINNAME
                            ,SU_PASSWORD
                            ,SU_STATUS

                        FROM    
                            SYSTEMUSERS

                        WHERE
                                SU_LOGINNAME    = >>SU_LOGINNAME
                            AND SU_PASSWORD     = >>SU_PASSWORD
                            AND SU_STATUS       = >>SU_STATUS
						";
			}
		}
	}
}
