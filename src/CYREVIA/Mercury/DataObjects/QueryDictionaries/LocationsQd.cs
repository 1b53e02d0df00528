/*
 * Keeps SQL texts for the Locations table. Several SELECTs return the same five LOC_ columns under
 * different WHERE clauses; one text is a count used before updates, and one is an unfiltered
 * DELETE. Texts that contain >>LOC_CODE carry a token that is not valid SQL, so it must be
 * replaced by a value before the text runs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class LocationsQd
    {
        

        /// <summary>
        /// Returns every location regardless of LOC_STATUS. WHERE 1 = 1 lets any condition be
        /// appended with AND.
        /// </summary>
        public static string qLocations
        {
            get
            {
                return @"
                        SELECT
                            LOC_CODE, 
                            LOC_DESC,
                            LOC_STATUS,
                            LOC_REGDATE,
                            LOC_REGUSER

                        FROM
                            Locations L
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Returns only rows whose code equals the supplied value and whose status is 'A'. A
        /// location in any other status therefore reads as not found.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            LOC_CODE, 
                            LOC_DESC,
                            LOC_STATUS,
                            LOC_REGDATE,
                            LOC_REGUSER
                        FROM
                            Locations L
                        WHERE
                                LOC_CODE      = >>LOC_CODE
                            AND LOC_STATUS IN ('A')
                        ";
            }
        }

        /// <summary>
        /// Counts rows whose LOC_CODE differs from the supplied code, whatever their status. With
        /// codes A, B and C stored and B supplied, the result is 2 before any appended condition
        /// narrows it.
        /// </summary>
        public static string qLocationsCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(LOC_CODE)	                            
						FROM 
							Locations
						WHERE								
	                        1 = 1
	                        AND LOC_CODE <> >>LOC_CODE           
						";
            }
        }

        public static string qLocationsWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            LOC_CODE, 
                            LOC_DESC,
                            LOC_STATUS,
                            LOC_REGDATE,
                            LOC_REGUSER
                        FROM
                            Locations PL
                        WHERE
                            1 = 1
                        ";
            }
        }        
        
        /// <summary>
        /// Unless an AND condition is appended, this removes every row of Locations.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            Locations
                        WHERE
                            1 = 1
						";
            }
        }

        /// <summary>
        /// Same columns as qLocations but limited to LOC_STATUS 'A'. Further filters can still be
        /// appended with AND.
        /// </summary>
        public static string qActiveList
        {
            get
            {
                return @"
                        SELECT
                            LOC_CODE, 
                            LOC_DESC,
                            LOC_STATUS,
                            LOC_REGDATE,
                            LOC_REGUSER
                        FROM
                            Locations PL
                        WHERE
                            LOC_STATUS IN ('A')
                        ";
            }
        }
    }
}
