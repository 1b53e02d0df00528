/*
 * Reads one CEDENTE row together with its bank; both the cedente and the bank must have status
 * 'A'. Each query also counts the SCHEDULEDPAYMENTSFILEMT rows created today for that bank and
 * cedente, and adds 1 as COUNT_DAY_FILES.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CedenteQd__DEPRECATED
    {
        /// <summary>
        /// Returns CED.* plus COUNT_DAY_FILES. TRUNC on both sides compares calendar days and
        /// ignores the time of day. For example, two files created today give 3, and none gives 1.
        /// If the pair is missing or inactive, no row is returned.
        /// </summary>
        public static string qReturnCedente
        {
            get
            {
                string sql;

                sql = @"SELECT CED.*,
                               (SELECT COUNT(1)
                                  FROM SCHEDULEDPAYMENTSFILEMT SPFM
                                 WHERE SPFM.BK_ID = CED.BK_ID
                                   AND SPFM.CED_ID = CED.CED_ID
                                   AND TRUNC(SPFM_CREATIONDATE) = TRUNC(CURRENT_DATE)) + 1 COUNT_DAY_FILES
                          FROM CEDENTE CED 
                          JOIN BANKS BK 
                            ON CED.BK_ID = BK.BK_ID 
                         WHERE CED.CED_ID = >>CED_ID
                               AND BK.BK_ID = >>BK_ID                                                       
                               AND CED.CED_STATUS    = 'A'                                 
                               AND BK.BK_STATUS = 'A'";

                return sql;
            }
        }

        /// <summary>
        /// Computes the same COUNT_DAY_FILES without the cedente columns. Because the count is
        /// selected from the joined CEDENTE and BANKS rows, a missing or inactive pair returns no
        /// row instead of a count.
        /// </summary>
        public static string qReturnCedenteCountDay
        {
            get
            {
                return @"SELECT (SELECT COUNT(1)
                                  FROM SCHEDULEDPAYMENTSFILEMT SPFM
                                 WHERE SPFM.BK_ID = CED.BK_ID
                                   AND SPFM.CED_ID = CED.CED_ID
                                   AND TRUNC(SPFM_CREATIONDATE) = TRUNC(CURRENT_DATE)) + 1 COUNT_DAY_FILES
                          FROM CEDENTE CED 
                          JOIN BANKS BK 
                            ON CED.BK_ID = BK.BK_ID 
                         WHERE CED.CED_ID = >>CED_ID
                               AND BK.BK_ID = >>BK_ID                                                       
                               AND CED.CED_STATUS    = 'A'                                 
                               AND BK.BK_STATUS = 'A'";
            }
        }
    }
}
