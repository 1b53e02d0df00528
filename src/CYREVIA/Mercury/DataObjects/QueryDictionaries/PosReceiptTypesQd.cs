/*
 * Holds the SQL text for POS_RECEIPTTYPES as static read-only properties. Placeholders written as
 * >>NAME are bound to fields of the same name. The base list, count and delete queries end with 1
 * = 1 so callers can append AND filters.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosReceiptTypesQd
    {
        /// <summary>
        /// Returns all columns and, with nothing appended, all receipt types whatever their status.
        /// </summary>
        public static string qPosReceiptTypes
        {
            get
            {
                return 
                    @"
                        SELECT
                            PRT_CODE,
                            PRT_SHORTDESC,
                            PRT_LONGDESC,
                            PRT_STATUS,
                            PRT_REGDATE,
                            PRT_REGUSER
                        FROM
                            POS_RECEIPTTYPES PRT
                        WHERE
                            1 = 1
                        "; 
            }
        }



        /// <summary>
        /// Returns the receipt type for the bound PRT_CODE only when its status is 'T' or 'A'.
        /// </summary>
        public static string qListById
        {
            get
            {
                return
                    @"
                        SELECT
                            PRT_CODE,
                            PRT_SHORTDESC,
                            PRT_LONGDESC,
                            PRT_STATUS,
                            PRT_REGDATE,
                            PRT_REGUSER
                        FROM
                            POS_RECEIPTTYPES PRT
                        WHERE
                                PRT_CODE      = >>PRT_CODE
                            AND PRT_STATUS IN ('T','A')
                        ";
            }
        } 

        /// <summary>
        /// Counts the receipt types other than the one with the bound PRT_CODE. Appended AND
        /// conditions narrow the count.
        /// </summary>
        public static string qPosReceiptTypesCheckExistsForUpdate
        {
            get
            {
                return
                    @"
                        SELECT 
							COUNT(PRT_CODE)	                            
						FROM 
							POS_RECEIPTTYPES
						WHERE								
	                        1 = 1
	                        AND PRT_CODE <> >>PRT_CODE           
						";
            }
        }

        /// <summary>
        /// Same text as qPosReceiptTypes.
        /// </summary>
        public static string qPosReceiptTypesWithoutFilter
        {
            get
            {
                return
                    @"
                        SELECT
                            PRT_CODE,
                            PRT_SHORTDESC,
                            PRT_LONGDESC,
                            PRT_STATUS,
                            PRT_REGDATE,
                            PRT_REGUSER
                        FROM
                            POS_RECEIPTTYPES PRT
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Removes all receipt types unless AND conditions are appended after 1 = 1.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return
                    @"
                        DELETE FROM 
                            POS_RECEIPTTYPES
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
