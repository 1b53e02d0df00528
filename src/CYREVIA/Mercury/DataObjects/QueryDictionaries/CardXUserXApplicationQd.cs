/*
 * SQL texts that read card-application rows from CARDSXUSERSXAPPLICATIONS joined to CARDSXUSERS on
 * the three-part card key, plus one query that finds a validity end date through the user's web
 * product. Two properties reduce the result to a single card: the first keeps the link with the
 * newest card image, and the second ranks links by status. The others filter by card key or by
 * status. Inputs are >>NAME placeholders supplied by the caller.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class CardXUserXApplicationQd
	{
		/// <summary>
		/// Keeps only links whose CI_ID equals the user's highest CI_ID in CARDIMAGES for that
		/// CD_ID, so links tied to older images are dropped. No status is filtered; CRDUSR_STATUS
		/// is returned for the caller to check.
		/// </summary>
		public static string qCardUserApplicationByAppId
		{
			get
			{
				string sql;

				return sql =
                    @"
                        SELECT 
                            CRDUSRAPP.ISS_ID, CRDUSRAPP.CD_ID, CRDUSRAPP.CRD_SNR, CRDUSRAPP.APP_ID, CRDUSR.CRDUSR_STATUS
                        FROM
                            CARDSXUSERS CRDUSR INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON CRDUSR.ISS_ID = CRDUSRAPP.ISS_ID AND CRDUSR.CD_ID   = CRDUSRAPP.CD_ID
                                                                                                                                 AND CRDUSR.CRD_SNR = CRDUSRAPP.CRD_SNR
                        WHERE  
                            CRDUSR.USR_ID            = >>USR_ID
                            AND CRDUSRAPP.APP_ID     = >>APP_ID                                                            	                           
                            AND CRDUSR.CI_ID IN(SELECT MAX(CI_ID) FROM CARDIMAGES CI WHERE CI.USR_ID = CRDUSR.USR_ID AND CI.CD_ID = CRDUSR.CD_ID)                            
                        ";
			}

		}
        /// <summary>
        /// Keeps one best link for each APP_ID and CD_ID of the user. CARD_ORDER ranks status 'T'
        /// as 0, 'A' as 1 and 'H' as 2, and ties are broken by the higher CI_ID. For example, an
        /// 'A' link with CI_ID 9 and a 'T' link with CI_ID 3 give the 'T' row rank 1. Any other
        /// status gets a null CARD_ORDER, which Oracle sorts last in ascending order. RANK gives
        /// tied rows the same rank, so two links with equal CARD_ORDER and CI_ID are both returned.
        /// </summary>
        public static string qCardUserApplicationByAppId2
        {
			get
			{
				string sql;
                return sql = @" SELECT ISS_ID,
                         CD_ID,
                         CRD_SNR,
                         APP_ID,
                         CRDUSR_STATUS,                                
                         RANK_ORDER
                    FROM (SELECT  ISS_ID,
                                  CD_ID,
                                  CRD_SNR,
                                  APP_ID,
                                  CRDUSR_STATUS,                                
                                  RANK() OVER (PARTITION BY APP_ID, CD_ID ORDER BY CARD_ORDER, CI_ID DESC) AS RANK_ORDER
                            FROM ( SELECT CRDUSRAPP.ISS_ID, 
                                          CRDUSRAPP.CD_ID,
                                          CARDSXUSERS.CRD_SNR,
                                          CRDUSRAPP.APP_ID,
                                          CRDUSRAPP.CI_ID,
                                          CARDSXUSERS.CRDUSR_STATUS,
                                          CASE CARDSXUSERS.CRDUSR_STATUS 
                                             WHEN 'T' THEN
                                             0
                                             WHEN 'A' THEN
                                             1
                                             WHEN 'H' THEN
                                             2                                             
                                          END AS CARD_ORDER                                          
                                     FROM CARDSXUSERS 
                                    INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                       ON CRDUSRAPP.ISS_ID = CARDSXUSERS.ISS_ID
                                      AND CRDUSRAPP.CD_ID  = CARDSXUSERS.CD_ID
                                      AND CRDUSRAPP.CRD_SNR = CARDSXUSERS.CRD_SNR
                                    WHERE CARDSXUSERS.USR_ID = >>USR_ID
                                      AND CRDUSRAPP.APP_ID = >>APP_ID                                   
                                 ) CARDS) SUB
                             WHERE SUB.RANK_ORDER = 1
                        ";

			}

		}

		/// <summary>
		/// Returns one card, found by its three-part key, with every application row whose
		/// CRDUSRAPP_STATUS is 'T' or 'A', plus USR_ID, CI_ID and APP_ISS_ID. The status filter is
		/// on the application row; the link's CRDUSR_STATUS is not checked.
		/// </summary>
		public static string qGetActiveCardUserXApplication
		{
			get
			{
				string sql;

				return sql =
                    @"
						SELECT
                            CRD.ISS_ID, CRD.CD_ID, CRD.CRD_SNR, CRDUSR.USR_ID, CRDUSR.CI_ID, CRDUSRAPP.APP_ID, CRDUSRAPP.APP_ISS_ID                                             
                         FROM
                             CARDS CRD INNER JOIN CARDSXUSERS CRDUSR ON CRD.ISS_ID  = CRDUSR.ISS_ID
                                                                    AND CRD.CD_ID   = CRDUSR.CD_ID
                                                                    AND CRD.CRD_SNR = CRDUSR.CRD_SNR 
                             INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON CRDUSR.ISS_ID  = CRDUSRAPP.ISS_ID                                               
                                                                          AND CRDUSR.CD_ID   = CRDUSRAPP.CD_ID
                                                                          AND CRDUSR.CRD_SNR = CRDUSRAPP.CRD_SNR   
                         WHERE 
                             CRD.ISS_ID                         = >>ISS_ID
                             AND CRD.CD_ID                      = >>CD_ID
                             AND CRD.CRD_SNR                    = >>CRD_SNR
                             AND CRDUSRAPP.CRDUSRAPP_STATUS     IN('T','A')
						";
			}
		}

        /// <summary>
        /// Starts from the user's EXTERNALUSER row. Its WPD_ID leads to the web product, whose
        /// CD_ID and APP_ID select the user's 'T' or 'A' links and the matching application rows.
        /// MAX returns the latest CRDUSRAPP_VALENDDATE in a single row, and that value is null when
        /// nothing matches.
        /// </summary>
        public static string qGetCardValidityDateByUser
        {
            get
            {
                return @"SELECT MAX(CRDUSRAPP.CRDUSRAPP_VALENDDATE) AS CRDUSRAPP_VALENDDATE
                           FROM EXTERNALUSER EUSR
                          INNER JOIN WEBPRODUCT WPD ON WPD.WPD_ID = EUSR.WPD_ID
                          INNER JOIN CARDSXUSERS CRDUSR 
                             ON CRDUSR.USR_ID        = EUSR.USR_ID
                            AND CRDUSR.CD_ID         = WPD.CD_ID
                            AND CRDUSR.CRDUSR_STATUS IN ('T','A')
                          INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP 
                             ON CRDUSRAPP.ISS_ID           = CRDUSR.ISS_ID
                            AND CRDUSRAPP.CD_ID            = CRDUSR.CD_ID
                            AND CRDUSRAPP.CRD_SNR          = CRDUSR.CRD_SNR
                            AND CRDUSRAPP.APP_ID           = WPD.APP_ID
                          WHERE EUSR.USR_ID = >>USR_ID";
            }
        }
    }
}
