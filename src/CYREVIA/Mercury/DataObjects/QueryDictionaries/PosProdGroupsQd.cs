/*
 * Supplies the SQL text for the POS_PRODGROUPS table, keyed by PPG_CODE. Every select returns the
 * code, the short and long descriptions, the status and the registration columns. The lookup also
 * requires status 'T' or 'A', the count covers groups with other codes, and the delete removes all
 * rows unless narrowed by appended AND conditions. The >>PPG_CODE token has to be replaced by a
 * value before any of this text runs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosProdGroupsQd
    {
        /// <summary>
        /// Returns all product groups through WHERE 1 = 1. qPosProdGroupsWithoutFilter returns the
        /// same text.
        /// </summary>
        public static string qPosProdGroupsQd
        {
            get
            {
                return @"
                        SELECT
                            PPG_CODE,
                            PPG_SHORTDESC,
                            PPG_LONGDESC,
                            PPG_STATUS,
                            PPG_REGDATE,
                            PPG_REGUSER
                        FROM
                            POS_PRODGROUPS PPG
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Matches a single PPG_CODE and keeps it only while PPG_STATUS is 'T' or 'A'. Otherwise no
        /// rows are returned.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PPG_CODE,
                            PPG_SHORTDESC,
                            PPG_LONGDESC,
                            PPG_STATUS,
                            PPG_REGDATE,
                            PPG_REGUSER
                        FROM
                            POS_PRODGROUPS PPG
                        WHERE
                                PPG_CODE      = >>PPG_CODE
                            AND PPG_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts product groups with a different PPG_CODE. With three groups stored and
        /// &gt;&gt;PPG_CODE naming one of them, the count is 2.
        /// </summary>
        public static string qPosProdGroupsCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PPG_CODE)	                            
						FROM 
							POS_PRODGROUPS
						WHERE								
	                            1 = 1
	                        AND PPG_CODE <> >>PPG_CODE           
						";
            }
        }

        /// <summary>
        /// Identical columns and filter to qPosProdGroupsQd.
        /// </summary>
        public static string qPosProdGroupsWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PPG_CODE,
                            PPG_SHORTDESC,
                            PPG_LONGDESC,
                            PPG_STATUS,
                            PPG_REGDATE,
                            PPG_REGUSER
                        FROM
                            POS_PRODGROUPS PPG
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Executed as returned, this clears POS_PRODGROUPS entirely.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_PRODGROUPS
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
