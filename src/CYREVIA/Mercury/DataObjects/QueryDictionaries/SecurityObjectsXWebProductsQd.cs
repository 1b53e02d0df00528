/*
 * Reads the active links between security objects and one web product from
 * SECURITYOBJECTSXWEBPRODUCTS. Each row is joined to SECURITYOBJECTS to add SO_DESC. Both queries
 * select the same columns: one returns all of a product's links ordered by SO_OBJECTID, and the
 * other narrows the result to one object id.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class SecurityObjectsXWebProductsQd
	{
		/// <summary>
		/// The inner join drops links whose SO_OBJECTID has no SECURITYOBJECTS row. Only the link's
		/// SOWPD_STATUS is tested, not the object's own status.
		/// </summary>
		public static string qGetSecurityObjectsXWebProducts
		{
			get
			{
				string sql;

				return sql = @"
                        SELECT 
                           	SOWPD.SOWPD_ID, 
                            SOWPD.SO_OBJECTID,                            
                            SOWPD.WPD_ID,
                            SOWPD.SOWPD_STATUS,
                            SOWPD.SOWPD_REGDATE,
                            SOWPD.SOWPD_REGUSER,                            
                            SO.SO_DESC				                            
						FROM 
							SECURITYOBJECTSXWEBPRODUCTS SOWPD INNER JOIN SECURITYOBJECTS SO ON SOWPD.SO_OBJECTID = SO.SO_OBJECTID
						WHERE
							SOWPD.WPD_ID              = >>WPD_ID	                        
                            AND SOWPD.SOWPD_STATUS    = 'A'
                        ORDER BY 
                            SOWPD.SO_OBJECTID ASC
						";
			}
		}

		/// <summary>
		/// Adds an SO_OBJECTID filter to the query above and has no ORDER BY, so the order of any
		/// multiple rows is not fixed.
		/// </summary>
		public static string qGetSecurityObjectsXWebProductsByObjectId
		{
			get
			{
				string sql;

				return sql = @"
                        SELECT 
                           	SOWPD.SOWPD_ID, 
                            SOWPD.SO_OBJECTID,                            
                            SOWPD.WPD_ID,
                            SOWPD.SOWPD_STATUS,
                            SOWPD.SOWPD_REGDATE,
                            SOWPD.SOWPD_REGUSER,
                            SO.SO_DESC				                            
						FROM 
							SECURITYOBJECTSXWEBPRODUCTS SOWPD INNER JOIN SECURITYOBJECTS SO ON SOWPD.SO_OBJECTID = SO.SO_OBJECTID
						WHERE
							SOWPD.WPD_ID              = >>WPD_ID	                        
                            AND SOWPD.SO_OBJECTID     = >>SO_OBJECTID     
                            AND SOWPD.SOWPD_STATUS    = 'A'                        
						";
			}
		}
	}
}
