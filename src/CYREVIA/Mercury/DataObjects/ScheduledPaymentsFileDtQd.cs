/*
 * Supplies an existence check on scheduled payment file details, joined to their file header so
 * the header's status can be filtered on.
 */
namespace CYREVIA.Mercury.DataObjects
{
	public static class ScheduledPaymentsFileDtQd
	{
		#region GetByScheduledPaymentTypeAndStatus

		public static string GetByScheduledPaymentTypeAndStatus
		{
			get
			{
				// Returns a constant 1 for each matching detail row, so any row means a match
				// exists and an empty result means none. All three markers must be bound.
				return "SELECT 1\r\n" +
                       "                           FROM SCHEDULEDPAYMENTSFILEDT SPFD\r\n" +
                       "                          INNER JOIN SCHEDULEDPAYMENTSFILEMT SPFM\r\n" +
                       "                             ON SPFM.SPFM_ID = SPFD.SPFM_ID\r\n" +
                       "                          WHERE SPFD.SP_ID = >>SP_ID\r\n" +
                       "                            AND SPFD.SPFD_COMMAND = >>SPFD_COMMAND\r\n" +
                       "                            AND SPFM.SPFM_STATUS = >>SPFM_STATUS";
			}
		}

		#endregion
	}
}
