/*
 * Provides the SQL text for POS_PRODUCTSCONDITIONS, whose selects read only PPC_CODE and
 * PPC_DESCRIPTION. It covers a full list, a lookup by code, a count of rows with other codes and a
 * delete. The >>PPC_CODE token must be replaced with a value before execution. Texts ending in
 * WHERE 1 = 1 return or delete every row unless AND conditions are appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosProductsConditionsQd
    {
        /// <summary>
        /// Lists every product condition. qPosProductsConditionsWithoutFilter returns the same
        /// text.
        /// </summary>
        public static string qPosProductsConditions
        {
            get
            {
                return @"
                        SELECT
                            PPC_CODE,
                            PPC_DESCRIPTION
                        FROM
                            POS_PRODUCTSCONDITIONS PPC
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Matches on PPC_CODE alone and adds no status test, so any stored row with that code is
        /// returned.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            PPC_CODE,
                            PPC_DESCRIPTION
                        FROM
                            POS_PRODUCTSCONDITIONS PPC
                        WHERE
                                PPC_CODE      = >>PPC_CODE
                        ";
            }
        }

        /// <summary>
        /// Counts conditions whose PPC_CODE differs from the given one. With codes A, B and C
        /// stored and &gt;&gt;PPC_CODE set to B, the count is 2.
        /// </summary>
        public static string qPosProductsConditionsCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(PPC_CODE)	                            
						FROM 
							POS_PRODUCTSCONDITIONS
						WHERE								
	                        1 = 1
	                        AND PPC_CODE <> >>PPC_CODE
						";
            }
        }

        public static string qPosProductsConditionsWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PPC_CODE,
                            PPC_DESCRIPTION
                        FROM
                            POS_PRODUCTSCONDITIONS PPC
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Removes every product condition unless conditions are appended.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            POS_PRODUCTSCONDITIONS
                        WHERE
                            1 = 1
						";
            }
        }  

    }
}
