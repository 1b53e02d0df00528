/*
 * Holds the SQL text for the POS_RECEIPT table, keyed by PR_CODE. Each select returns the code,
 * the description, the status and the registration columns. The lookup also requires status 'T' or
 * 'A', the count covers receipts with other codes, and the delete removes all receipts unless
 * narrowed. The >>PR_CODE token must be replaced by a value before the text is executed.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosReceiptQd
    {
        /// <summary>
        /// Lists every receipt. qPosReceiptWithoutFilter returns the same text.
        /// </summary>
        public static string qPosReceiptQd
        {
            get
            {
                return @"
                        SELECT
                            PR_CODE,
                            PR_DESC,
                            PR_STATUS,
                            PR_REGDATE,
                            PR_REGUSER
                        FROM
                            POS_RECEIPT PR
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Returns the receipt with the given PR_CODE only while PR_STATUS is 'T' or 'A'. Otherwise
        /// the result is empty.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PR_CODE,
                            PR_DESC,
                            PR_STATUS,
                            PR_REGDATE,
                            PR_REGUSER
                        FROM
                            POS_RECEIPT PR
                        WHERE
                                PR_CODE      = >>PR_CODE
                            AND PR_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts receipts whose PR_CODE differs from the given one. With six receipts stored and
        /// &gt;&gt;PR_CODE naming one of them, the result is 5.
        /// </summary>
        public static string qPosReceiptCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PR_CODE)	                            
						FROM 
							POS_RECEIPT
						WHERE								
	                            1 = 1
	                        AND PR_CODE <> >>PR_CODE           
						";
            }
        }

        public static string qPosReceiptWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PR_CODE,
                            PR_DESC,
                            PR_STATUS,
                            PR_REGDATE,
                            PR_REGUSER
                        FROM
                            POS_RECEIPT PR
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Deletes every receipt as returned. Appended AND conditions narrow it.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_RECEIPT
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
