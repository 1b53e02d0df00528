/*
 * Checks how many active user documents already use a given number and document type.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class InsertUsersQd
	{

		/// <summary>
		/// Counts USERDOCUMENTS rows with status 'A', the given USRDOC_NUMBER and the given DT_ID.
		/// Selecting from DUAL yields exactly one row, and NVL maps a null count to 0. A DOC_QTTY
		/// of 0 means no active document matches.
		/// </summary>
		public static string qValidateUniqueDocument
		{
			get
			{
				string sql;

				return sql = 
					@"SELECT NVL((SELECT COUNT(1)
                                       FROM USERDOCUMENTS USRDOC
                                      WHERE USRDOC.USRDOC_NUMBER = >>USRDOC_NUMBER
                                        AND USRDOC.DT_ID = >>DT_ID
                                        AND USRDOC.USRDOC_STATUS = 'A'),0) DOC_QTTY
                           FROM DUAL";
			}
		}

	}
}
