/*
 * Supplies the SQL text for POS_RECEIPTTEXT, where each row is one line of a receipt, identified
 * by PR_CODE and PRT_LINENBR. It carries the line's text, header and footer flags, size, font,
 * bold, italic, underline and strikethrough settings, status and registration columns. The selects
 * all return these fourteen columns in the same order. A lookup returns every line of one receipt,
 * a count text compares both key parts, and a delete removes rows. The >>PR_CODE and >>PRT_LINENBR
 * tokens must be replaced with values before execution.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosReceiptTextQd
    {
        /// <summary>
        /// Lists all receipt lines through WHERE 1 = 1. qPosReceiptTextWithoutFilter returns the
        /// same text.
        /// </summary>
        public static string qPosReceiptTextQd
        {
            get
            {
                return @"
                        SELECT
                            PR_CODE,
                            PRT_LINENBR,
                            PRT_TEXT,
                            PRT_HEADERFLAG,
                            PRT_FOOTERFLAG,
                            PRT_SIZE,
                            PRT_FONT,
                            PRT_BOLD,
                            PRT_ITALIC,
                            PRT_UNDERLINE,
                            PRT_STRIKETHROUGH,
                            PRT_STATUS,
                            PRT_REGDATE,
                            PRT_REGUSER
                        FROM
                            POS_RECEIPTTEXT PRT
                        WHERE
                            1 = 1
                        ";
            }
        }


        /// <summary>
        /// Filters on PR_CODE only, with no status test, so it returns one row per stored line of
        /// that receipt. A receipt with four lines gives four rows, and the text adds no ORDER BY,
        /// so the row order is not fixed by it.
        /// </summary>
        public static string qListByReceiptID
        {
            get
            {
                return @"
                        SELECT
                            PR_CODE,
                            PRT_LINENBR,
                            PRT_TEXT,
                            PRT_HEADERFLAG,
                            PRT_FOOTERFLAG,
                            PRT_SIZE,
                            PRT_FONT,
                            PRT_BOLD,
                            PRT_ITALIC,
                            PRT_UNDERLINE,
                            PRT_STRIKETHROUGH,
                            PRT_STATUS,
                            PRT_REGDATE,
                            PRT_REGUSER
                        FROM
                            POS_RECEIPTTEXT PRT
                        WHERE
                                PR_CODE      = >>PR_CODE
                        ";
            }
        }

        /// <summary>
        /// Counts a line only when both its PR_CODE and its PRT_LINENBR differ from the given
        /// values. With &gt;&gt;PR_CODE 3 and &gt;&gt;PRT_LINENBR 2, the line (3, 5) is not counted
        /// because its receipt code matches, and (4, 2) is not counted because its line number
        /// matches.
        /// </summary>
        public static string qPosReceiptCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PR_CODE)	                            
						FROM 
							POS_RECEIPTTEXT
						WHERE								
	                        PR_CODE <> >>PR_CODE  
                            AND PRT_LINENBR <> >>PRT_LINENBR
						";
            }
        }

        /// <summary>
        /// Same fourteen columns and filter as qPosReceiptTextQd.
        /// </summary>
        public static string qPosReceiptTextWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PR_CODE,
                            PRT_LINENBR,
                            PRT_TEXT,
                            PRT_HEADERFLAG,
                            PRT_FOOTERFLAG,
                            PRT_SIZE,
                            PRT_FONT,
                            PRT_BOLD,
                            PRT_ITALIC,
                            PRT_UNDERLINE,
                            PRT_STRIKETHROUGH,
                            PRT_STATUS,
                            PRT_REGDATE,
                            PRT_REGUSER
                        FROM
                            POS_RECEIPTTEXT PRT
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Run as returned, this deletes every receipt line in POS_RECEIPTTEXT. Only conditions
        /// appended with AND limit it.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_RECEIPTTEXT
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
