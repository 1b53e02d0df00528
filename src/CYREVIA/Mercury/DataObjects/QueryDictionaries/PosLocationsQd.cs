/*
 * Holds the SQL text for the POS_LOCATIONS table as static read-only properties. Placeholders
 * written as >>NAME are bound by callers to fields of the same name. Most queries end their WHERE
 * clause with a condition such as 1 = 1, so callers can append " AND ..." filters. The lookup by
 * code and the active list return only rows whose status is 'T' or 'A'.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosLocationsQd
    {
        /// <summary>
        /// With nothing appended, WHERE 1 = 1 lets every row through. Callers add their filters
        /// after it.
        /// </summary>
        public static string qPosLocations
        {
            get
            {
                return 
                    @"
                        SELECT
                            PL_CODE,
                            LOC_CODE,
                            PL_SHORTDESC,
                            PL_LONGDESC,
                            PL_TYPE,
                            PL_STATUS,
                            PL_REGDATE,
                            PL_REGUSER
                        FROM
                            POS_LOCATIONS PL
                        WHERE
                            1 = 1
                        "; 
            }
        }



        /// <summary>
        /// Returns the location whose PL_CODE matches the bound value, but only when its status is
        /// 'T' or 'A'. A location with any other status gives no rows.
        /// </summary>
        public static string qListById
        {
            get
            {
                return
                    @"
                        SELECT
                            PL_CODE,
                            LOC_CODE,
                            PL_SHORTDESC,
                            PL_LONGDESC,
                            PL_TYPE,
                            PL_STATUS,
                            PL_REGDATE,
                            PL_REGUSER
                        FROM
                            POS_LOCATIONS PL
                        WHERE
                                PL_CODE      = >>PL_CODE
                            AND PL_STATUS IN ('T','A')
                        ";
            }
        } 

        /// <summary>
        /// Counts the rows whose PL_CODE differs from the bound code, which leaves out the row
        /// being updated. Conditions that callers append with AND narrow this count further.
        /// </summary>
        public static string qPosLocationsCheckExistsForUpdate
        {
            get
            {
                return
                    @"
                        SELECT 
							COUNT(PL_CODE)	                            
						FROM 
							POS_LOCATIONS
						WHERE								
	                            1 = 1
	                        AND PL_CODE <> >>PL_CODE           
						";
            }
        }

        /// <summary>
        /// Same text as qPosLocations: all columns, and no rows are excluded until callers append
        /// conditions.
        /// </summary>
        public static string qPosLocationsWithoutFilter
        {
            get
            {
                return
                    @"
                        SELECT
                            PL_CODE,
                            LOC_CODE,
                            PL_SHORTDESC,
                            PL_LONGDESC,
                            PL_TYPE,
                            PL_STATUS,
                            PL_REGDATE,
                            PL_REGUSER
                        FROM
                            POS_LOCATIONS PL
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Run as is, it deletes every row in POS_LOCATIONS. Only conditions appended by the caller
        /// after 1 = 1 limit what is removed.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return
                    @"
                        DELETE FROM 
                            POS_LOCATIONS
                        WHERE
                            1 = 1
						";
            }
        }
        /// <summary>
        /// Has no placeholder and filters on status 'T' or 'A' only. Appended AND clauses narrow
        /// this further.
        /// </summary>
        public static string qActiveList
        {
            get
            {
                return 
                    @"
                        SELECT
                            PL_CODE,
                            LOC_CODE,
                            PL_SHORTDESC,
                            PL_LONGDESC,
                            PL_TYPE,
                            PL_STATUS,
                            PL_REGDATE,
                            PL_REGUSER
                        FROM
                            POS_LOCATIONS PL
                        WHERE
                            PL_STATUS IN ('T','A')
                        "; 
            }
        }
    }
}
