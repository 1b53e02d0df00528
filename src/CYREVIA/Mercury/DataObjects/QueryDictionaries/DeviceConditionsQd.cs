/*
 * Holds the SQL text for the DEVICECONDITIONS table as read-only static string properties. It
 * covers full selects, a lookup by DC_ID, a count of other rows, a select joined to DEVICETYPES
 * and a delete. No query runs here: each getter only returns text. The >>DC_ID token is not valid
 * SQL, so it has to be replaced by a value before the text is executed. Texts that end in WHERE 1
 * = 1 match every row as returned, and callers can append further conditions that begin with AND.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class DeviceConditionsQd
    {
        public static string qDeviceConditions
        {
            get
            {
                return @"
                        SELECT
                            DC_ID,
                            DC_BINID,
                            DVT_ID,
                            DC_DESC,
                            DC_STATUS
                        FROM
                            DEVICECONDITIONS DC
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Returns the row whose DC_ID equals the substituted value, but only while DC_STATUS is
        /// 'T' or 'A'. A condition in any other status gives an empty result.
        /// </summary>
        public static string qListById
        {
            get
            {
                return @"
                        SELECT
                            DC_ID,
                            DC_BINID,
                            DVT_ID,
                            DC_DESC,
                            DC_STATUS
                        FROM
                            DEVICECONDITIONS DC
                        WHERE
                                DC_ID      = >>DC_ID
                            AND DC_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Counts rows whose DC_ID differs from the given one. For example, with ids 1, 2 and 3
        /// stored and &gt;&gt;DC_ID set to 2, the count is 2.
        /// </summary>
        public static string qDeviceConditionsCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(DC_ID)	                            
						FROM 
							DEVICECONDITIONS
						WHERE								
	                        1 = 1
	                        AND DC_ID <> >>DC_ID           
						";
            }
        }

        /// <summary>
        /// The inner join drops conditions whose DVT_ID has no DEVICETYPES row. DC.DVT_ID is
        /// qualified because both tables have a DVT_ID column, and DVT_DESC is added from the
        /// device type.
        /// </summary>
        public static string qDeviceConditionsWithoutFilter
        {
            get
            {
                return @"
                         SELECT
                            DC_ID,
                            DC_BINID,
                            DC.DVT_ID,
                            DVT_DESC,
                            DC_DESC,
                            DC_STATUS
                        FROM
                            DEVICECONDITIONS DC
                          inner join DEVICETYPES DVT ON DVT.DVT_ID = DC.DVT_ID
                        WHERE
                            1 = 1                    
                        ";
            }
        }

        /// <summary>
        /// Run as returned, this deletes every row of DEVICECONDITIONS. Only conditions appended
        /// with AND narrow it.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            DEVICECONDITIONS
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
