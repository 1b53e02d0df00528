/*
 * Supplies SQL that lists the scheduled payment file headers for one BK_ID and CED_ID pair, newest
 * first.
 */
namespace CYREVIA.Mercury.DataObjects
{
	public static class ScheduledPaymentsFileMtQd
	{
		#region GetByPayee

		public static string GetByPayee
		{
			get
			{
				// Rows are sorted by SPFM_REGDATE descending, and SPFM_STATUS ascending only
				// breaks ties on the same date. Example: two files registered at the same moment
				// with statuses 'A' and 'P' come back with 'A' first. The pieces are joined with
				// \r\n, and both >>BK_ID and >>CED_ID must be bound.
				return "SELECT SPFM.SPFM_ID,\r\n" +
                       "                                SPFM.SPFM_FILENAME,\r\n" +
                       "                                SPFM.SPFM_CREATIONDATE,\r\n" +
                       "                                SPFM.SPFM_RECORDQTY,\r\n" +
                       "                                SPFM.SPFM_TOTALAMOUNT,\r\n" +
                       "                                SPFM.SPFM_FILELAYOUT,\r\n" +
                       "                                SPFM.SPFM_FOLDERNAME,\r\n" +
                       "                                SPFM.SPFM_STATUS,\r\n" +
                       "                                SPFM.SPFM_REGDATE,\r\n" +
                       "                                SPFM.SPFM_REGUSER,\r\n" +
                       "                                SPFM.BK_ID,\r\n" +
                       "                                SPFM.CED_ID\r\n" +
                       "                           FROM SCHEDULEDPAYMENTSFILEMT SPFM\r\n" +
                       "                          WHERE SPFM.BK_ID  = >>BK_ID\r\n" +
                       "                            AND SPFM.CED_ID = >>CED_ID\r\n" +
                       "                          ORDER BY SPFM_REGDATE DESC, \r\n" +
                       "                                   SPFM_STATUS ASC";
			}
		}

		#endregion
	}
}
