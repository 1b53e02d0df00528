/*
 * Holds the SQL text for SCM_DEVICETYPES as static read-only properties. Placeholders written as
 * >>NAME are bound to fields of the same name. The list and delete queries end with 1 = 1, and the
 * count query ends with its own condition, so all of them accept appended AND filters.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScmDeviceTypesQd
    {
        /// <summary>
        /// Selects all device-type columns and, with nothing appended, every row.
        /// </summary>
        public static string qScmDeviceTypes
        {
            get
            {
                return 
                    @"
                        SELECT
                            SDT_ID,
                            SDT_DESC,
                            SDT_STATUS,
                            SDT_REGDATE,
                            SDT_REGUSER
                        FROM
                            SCM_DEVICETYPES SDT
                        WHERE
                            1 = 1
                        "; 
            }
        }



        /// <summary>
        /// Matches one SDT_ID and returns it only when its status is 'T' or 'A'.
        /// </summary>
        public static string qListById
        {
            get
            {
                return
                    @"
                        SELECT
                            SDT_ID,
                            SDT_DESC,
                            SDT_STATUS,
                            SDT_REGDATE,
                            SDT_REGUSER
                        FROM
                            SCM_DEVICETYPES SDT
                        WHERE
                                SDT_ID      = >>SDT_ID
                            AND SDT_STATUS IN ('T','A')
                        ";
            }
        } 

        /// <summary>
        /// Counts the device types whose SDT_ID differs from the bound one. The WHERE starts with
        /// that test, not with 1 = 1, and appended AND clauses still follow it correctly.
        /// </summary>
        public static string qScmDeviceTypesCheckExistsForUpdate
        {
            get
            {
                return
                    @"
                        SELECT 
							COUNT(SDT_ID)	                            
						FROM 
							SCM_DEVICETYPES
						WHERE								
	                        SDT_ID <> >>SDT_ID           
						";
            }
        }

        /// <summary>
        /// Same columns and base condition as qScmDeviceTypes.
        /// </summary>
        public static string qScmDeviceTypesWithoutFilter
        {
            get
            {
                return
                    @"
                        SELECT
                            SDT_ID,
                            SDT_DESC,
                            SDT_STATUS,
                            SDT_REGDATE,
                            SDT_REGUSER
                        FROM
                            SCM_DEVICETYPES SDT
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Deletes every device type unless the caller appends AND conditions.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return
                    @"
                        DELETE FROM 
                            SCM_DEVICETYPES
                        WHERE
                            1 = 1
						";
            }
        }

    }
}
