/*
 * Holds two SQL texts for reading issuers, handed out as constant strings through static
 * properties; they share no state and need no call order. One lists issuers with a combined id and
 * description column. The other keeps only issuers linked through APPLICATIONS rows whose AF_ID is
 * in a fixed list.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class IssuerQd
	{
		/// <summary>
		/// Returns every issuer column plus ISS_ID_DESCSHORT, built with ||, so issuer 7 with short
		/// text ABC reads 7 | ABC. The text ends on WHERE 1 = 1, so it runs as is, and any
		/// condition added after it must start with AND.
		/// </summary>
		public static string qListIssuer
		{
			get
			{
				return @"
                        SELECT
                             ISS_ID
                            ,ISS_DESCSHORT
                            ,ISS_DESCLONG
                            ,ISS_KEY_STR
                            ,ISS_KEY_ID
                            ,ISS_CERTIFICATE
                            ,ISS_STATUS
                            ,ISS_REGDATE
                            ,ISS_REGUSER
                            ,ISS_SAMDF
                            ,ISS_ID || ' | ' || ISS_DESCSHORT AS ISS_ID_DESCSHORT
                            

                        FROM    
                            ISSUERS

                        WHERE
                            1 = 1
						";
			}
		}

        /// <summary>
        /// Joins issuers to APPLICATIONS and keeps those whose AF_ID is one of the six listed
        /// names; DISTINCT folds an issuer that matches two applications back into one row.
        /// </summary>
        public static string qListCorrelationIssuer
        {
            get
            {
                return @"
                        SELECT DISTINCT ISS.ISS_ID           ,
                                        ISS.ISS_DESCSHORT    ,
                                        ISS.ISS_DESCLONG     ,
                                        ISS.ISS_KEY_STR      ,
                                        ISS.ISS_KEY_ID       ,
                                        ISS.ISS_CERTIFICATE  ,
                                        ISS.ISS_STATUS       ,
                                        ISS.ISS_REGDATE      ,
                                        ISS.ISS_REGUSER      ,
                                        ISS.ISS_SAMDF     
                          FROM ISSUERS ISS
                         INNER JOIN APPLICATIONS APP 
                            ON ISS.ISS_ID = APP.ISS_ID 
                         WHERE APP.AF_ID IN ( CAF_VALUE         ,
                                              CAF_VALUE_SAM     ,
                                              CAF_PERIOD        ,
                                              CAF_PERIOD_SAM    ,
                                              CAF_ATTENDANT     ,
                                              CAF_ATTENDANT_SAM )
						";
            }
        }
	}
}
