/*
 * Holds the SQL that lists the application links of one card image, matched on user, issuer and
 * card image together, with each link's validity dates, usage limits, status and registration
 * data.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardImagesXApplicationsQd
    {
       
        public static string qCardImagesXApplicationsListByCard
        {
            get
            {
                // Each >>NAME token is filled from the query parameter of that name, so callers
                // must supply USR_ID, ISS_ID and CI_ID.
                return @"
                            SELECT CIXA.USR_ID,
                                   CIXA.CI_ID,
                                   CIXA.ISS_ID,
                                   CIXA.APP_ID,
                                   CIXA.CIAPP_SEQNBR,
                                   CIXA.TG_ID,
                                   CIXA.PUT_ID,
                                   CIXA.VT_ID,
                                   CIXA.DS_ID,
                                   CIXA.CIAPP_VALSTADATE,
                                   CIXA.CIAPP_VALENDDATE,
                                   CIXA.CIAPP_PERUSELIMIT,
                                   CIXA.CIAPP_VALDATEQTY,
                                   CIXA.CIAPP_STATUS,
                                   CIXA.CIAPP_REGDATE,
                                   CIXA.CIAPP_REGUSER
                            FROM   CARDIMAGESXAPPLICATIONS CIXA
                            WHERE  CIXA.USR_ID = >>USR_ID
                            AND    CIXA.ISS_ID = >>ISS_ID
                            AND    CIXA.CI_ID = >>CI_ID
						";
            }
        }
    }
}
