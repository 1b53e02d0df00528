/*
 * Supplies the SQL text for POS_CARDACTIONS, keyed by PCA_CODE, as static string properties. It
 * covers unfiltered selects, a lookup limited to status 'T' or 'A', a count of rows with other
 * codes, and a delete. The getters only return strings. The >>PCA_CODE token must be replaced by a
 * value before execution. Texts that end in WHERE 1 = 1 take extra conditions appended with AND.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosCardActionsQd
    {
        /// <summary>
        /// Lists every card action with its status and registration columns.
        /// qPosCardActionsWithoutFilter returns the same column list and filter.
        /// </summary>
        public static string qPosPaymentModes
        {
            get
            {
                return @"
                        SELECT
                            PCA_CODE,
                            PCA_DESC,
                            PCA_STATUS,
                            PCA_REGDATE,
                            PCA_REGUSER
                        FROM
                            POS_CARDACTIONS PCA
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Matches one PCA_CODE and also requires PCA_STATUS 'T' or 'A'. An action in another
        /// status therefore comes back as no rows.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PCA_CODE,
                            PCA_DESC,
                            PCA_STATUS,
                            PCA_REGDATE,
                            PCA_REGUSER
                        FROM
                            POS_CARDACTIONS PCA
                        WHERE
                                PCA_CODE      = >>PCA_CODE
                            AND PCA_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts the card actions whose PCA_CODE differs from the given code. With five actions
        /// stored and &gt;&gt;PCA_CODE naming one of them, the result is 4.
        /// </summary>
        public static string qPosCardActionsCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PCA_CODE)	                            
						FROM 
							POS_CARDACTIONS
						WHERE								
	                        1 = 1
	                        AND PCA_CODE <> >>PCA_CODE           
						";
            }
        }

        public static string qPosCardActionsWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PCA_CODE,
                            PCA_DESC,
                            PCA_STATUS,
                            PCA_REGDATE,
                            PCA_REGUSER
                        FROM
                            POS_CARDACTIONS PCA
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Removes all rows of POS_CARDACTIONS unless the caller appends AND conditions.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_CARDACTIONS
                        WHERE
                            1 = 1
						";
            }
        }  

    }
}
