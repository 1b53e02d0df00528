/*
 * Supplies SQL that lists document protocol types of every status.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions.Queries
{
	public static class DocumentProtocolTypeQd
	{

		#region qList

		public static string qList
		{
			get
			{
				// The text is built from \r\n-joined pieces ending in WHERE 1 = 1, so AND filters,
				// such as one on DOCPT_STATUS, can be appended.
				return "SELECT DOCPT_ID,\r\n" +
                       "                                DOCPT_DESC,\r\n" +
                       "                                DOCPT_STATUS\r\n" +
                       "                           FROM DOCUMENTPROTOCOLTYPE\r\n" +
                       "                          WHERE 1 = 1";
			}
		}

		#endregion

	}
}
