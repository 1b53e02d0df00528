/*
 * Holds two SQL texts over TRANSPORTPROVIDERS, each ending in WHERE 1 = 1 so that further AND
 * conditions can be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class TransportProviderQd
    {
        public static string qTransportProviderWithoutFilter
        {
            get
            {
                return @"SELECT 
                                TP_ID,
                                TP_DESC,
                                TP_NAMEONCARD
                            FROM
                                TRANSPORTPROVIDERS                                  
                            WHERE
                                1 = 1
                        ";
            }
        }

        /// <summary>
        /// The inner join drops transport providers whose PRV_ID has no PROVIDERS row. The left
        /// join keeps providers without an ENTITY row, with EN_ENTID as NULL. A provider with two
        /// entity rows yields two rows.
        /// </summary>
        public static string qTransportProviderWithProviderEntity
        {
            get
            {
                return @"SELECT 
                                TP_ID, TP_DESC, PRV.PRV_ID, EN.EN_ENTID
                            FROM
                                TRANSPORTPROVIDERS TP INNER JOIN PROVIDERS PRV ON TP.PRV_ID = PRV.PRV_ID
                                LEFT OUTER JOIN ENTITY EN ON PRV.PRV_ID = EN.PRV_ID
                            WHERE
                                1 = 1
                        ";
            }
        }
    }
}
