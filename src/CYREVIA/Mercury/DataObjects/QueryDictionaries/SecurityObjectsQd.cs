/*
 * Returns the id and description of every SECURITYOBJECTS row with status 'A'. It applies no other
 * filter and no ordering.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class SecurityObjectsQd
	{
		public static string qReturnObjectWithoutFilter
		{
			get
			{
				string sql;

				return sql = @"
                        SELECT
                            SECURITYOBJECTS.SO_OBJECTID, SECURITYOBJECTS.SO_DESC
                        FROM 
                            SECURITYOBJECTS                            
                        WHERE
                            SECURITYOBJECTS.SO_STATUS = 'A'
                        ";
			}
		}
	}
}
