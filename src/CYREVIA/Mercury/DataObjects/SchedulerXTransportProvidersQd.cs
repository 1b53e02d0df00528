/*
 * Supplies SQL that lists links between schedules and transport providers, with each provider's
 * description and name on card.
 */
namespace CYREVIA.Mercury.DataObjects
{
	public static class SchedulerXTransportProvidersQd
	{

		#region QueryDictionary

		#region qList

		public static string qList
		{
			get
			{
				// The plain JOIN is an inner join, so links whose TP_ID has no provider row are
				// dropped. WHERE 1 = 1 accepts appended AND filters.
				return @"
                                SELECT  SCHTP.SCH_ID       ,
                                SCHTP.TP_ID        ,
                                SCHTP_STATUS ,
                                SCHTP_REGDATE,
                                SCHTP_REGUSER,
                                TP.TP_DESC  AS TP_DESC,
                                TP.TP_NAMEONCARD AS TP_NAMEONCARD
                          FROM  SCHEDULERXTRANSPORTPROVIDERS SCHTP
                           JOIN TRANSPORTPROVIDERS TP
                             ON SCHTP.TP_ID = TP.TP_ID 
                         WHERE  1 = 1
						";
			}
		}

		#endregion

		#endregion

	}
}
