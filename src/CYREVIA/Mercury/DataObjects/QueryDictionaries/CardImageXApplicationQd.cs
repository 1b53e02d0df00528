/*
 * Holds two lookups on the table that links a user's card images to applications, both keyed by
 * the USR_ID, CI_ID and ISS_ID placeholders.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardImageXApplicationQd
    {

        /// <summary>
        /// Returns every application row attached to one card image rather than a single row. Each
        /// row carries validity dates, per-use limit, status and registration columns.
        /// </summary>
        public static string qCardImagesXApplications
        {
            get
            {
                return @"    
						SELECT 
                            CIAPP.USR_ID, CIAPP.CI_ID, CIAPP.ISS_ID,
                            CIAPP.APP_ID, CIAPP.CIAPP_SEQNBR, CIAPP.TG_ID,
                            CIAPP.PUT_ID, CIAPP.VT_ID, CIAPP.DS_ID,
                            CIAPP.CIAPP_VALSTADATE, CIAPP.CIAPP_VALENDDATE,
                            CIAPP.CIAPP_PERUSELIMIT, CIAPP.CIAPP_VALDATEQTY,
                            CIAPP.CIAPP_STATUS, CIAPP.CIAPP_REGDATE, CIAPP.CIAPP_REGUSER
                        FROM   
                            CARDIMAGESXAPPLICATIONS CIAPP
                        WHERE  
                            CIAPP.USR_ID = >>USR_ID
                            AND CIAPP.ISS_ID = >>ISS_ID
                            AND CIAPP.CI_ID = >>CI_ID
						";
            }
        }

        /// <summary>
        /// Narrows the same key to one APP_ID and returns only CIAPP_SEQNBR. No row comes back when
        /// that application is not linked to the card image.
        /// </summary>
        public static string qGetCIAPP_SEQNBR
        {
            get
            {
                return @"SELECT 
                        CIAPP_SEQNBR 
                      FROM 
                        CARDIMAGESXAPPLICATIONS 
                      WHERE 
                        USR_ID = >>USR_ID 
                        AND CI_ID =>>CI_ID 
                        AND ISS_ID = >>ISS_ID 
                        AND APP_ID = >>APP_ID";
            }
        }

    }
}
