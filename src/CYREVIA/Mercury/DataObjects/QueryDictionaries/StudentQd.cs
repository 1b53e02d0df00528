/*
 * Reads the active student records of one user from STUDENTS.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class StudentQd
	{
		/// <summary>
		/// Returns the listed columns of every STUDENTS row with status 'A' for the user, so a user
		/// with several active rows gets each of them. The columns are named explicitly, so code
		/// that reads them by position depends on this order.
		/// </summary>
		public static string qGetStudent
		{
			get
			{
				string sql;

				return sql = @"SELECT
                            STU_ID,
                            USR_ID,
                            UT_ID,
                            USRUT_SEQNBR,
                            PRV_ID,
                            SE_ID,
                            RES_ID,
                            LA_ID,
                            STU_CLASS,
                            STU_REGISTRATIONNBR,
                            STU_DTACTIVE,
                            STU_DTINACTIVE,
                            STU_CYCLE,
                            STU_STAGE,
                            STU_SERIES,
                            STU_DTAGENDA,
                            STU_REGISTRATIONDATE,
                            STU_UDF1,
                            STU_UDF2,
                            STU_UDF3,
                            STU_STATUS,
                            STU_REGDATE,
                            STU_REGUSER,
                            COU_ID,
                            STU_COUDESC,
                            STUTP_ID,
                            RQ_ID
                        FROM
                            STUDENTS
                        WHERE
                                STU_STATUS = 'A'
                            AND USR_ID = >>USR_ID";
			}
		}
	}
}
