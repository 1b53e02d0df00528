/*
 * Lists the id and description of every TRANSPORTDELIVERY row, sorted by description.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class TransportDeliveryQd
	{
		/// <summary>
		/// WHERE 1 = 1 matches every row, so no status or other filter applies. An AND condition
		/// inserted before ORDER BY would attach directly to it.
		/// </summary>
		public static string qTransportDeliveryWithoutFilter
		{
			get
			{
				string sql;

				return sql =
                 @" SELECT 
                                TPD_ID,
                                TPD_DESC
                            FROM
                                TRANSPORTDELIVERY
                           WHERE
                                1 = 1
                           ORDER BY 
                                TPD_DESC
                        ";

			}
		}
	}
}
