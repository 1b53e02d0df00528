/*
 * Holds the SQL text for the POS_MAINGROUPS table, keyed by PMG_CODE. Each select returns the
 * code, the short and long descriptions, the status and the registration columns. The lookup keeps
 * only rows with status 'T' or 'A', the count covers rows with other codes, and the delete clears
 * the table unless conditions are appended. The >>PMG_CODE token must be replaced by a value
 * before the text is executed.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosMainGroupsQd
    {
        /// <summary>
        /// Lists all main groups through WHERE 1 = 1, ready for appended AND conditions.
        /// qPosMainGroupsWithoutFilter returns the same text.
        /// </summary>
        public static string qPosMainGroupsQd
        {
            get
            {
                return @"
                        SELECT
                            PMG_CODE,
                            PMG_SHORTDESC,
                            PMG_LONGDESC,
                            PMG_STATUS,
                            PMG_REGDATE,
                            PMG_REGUSER
                        FROM
                            POS_MAINGROUPS PMG
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Finds one main group by PMG_CODE, but only in status 'T' or 'A'. A group in any other
        /// status gives an empty result.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PMG_CODE,
                            PMG_SHORTDESC,
                            PMG_LONGDESC,
                            PMG_STATUS,
                            PMG_REGDATE,
                            PMG_REGUSER
                        FROM
                            POS_MAINGROUPS PMG
                        WHERE
                                PMG_CODE      = >>PMG_CODE
                            AND PMG_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts main groups whose PMG_CODE is not the given one. With codes 10, 20 and 30 stored
        /// and &gt;&gt;PMG_CODE set to 40, the count is 3.
        /// </summary>
        public static string qPosMainGroupsCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PMG_CODE)	                            
						FROM 
							POS_MAINGROUPS
						WHERE								
	                            1 = 1
	                        AND PMG_CODE <> >>PMG_CODE           
						";
            }
        }

        /// <summary>
        /// Same columns and filter as qPosMainGroupsQd.
        /// </summary>
        public static string qPosMainGroupsWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PMG_CODE,
                            PMG_SHORTDESC,
                            PMG_LONGDESC,
                            PMG_STATUS,
                            PMG_REGDATE,
                            PMG_REGUSER
                        FROM
                            POS_MAINGROUPS PMG
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// As returned, deletes every main group.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_MAINGROUPS
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
