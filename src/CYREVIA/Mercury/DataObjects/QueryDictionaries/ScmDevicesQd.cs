/*
 * Holds SQL texts for SCM_DEVICES: a general listing, a lookup by id, a count used before updates
 * and an unfiltered delete. The SELECTs return the same ten columns. Texts that carry >>SD_ID need
 * that token replaced by a value before they run.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScmDevicesQd
    {
        /// <summary>
        /// Query SCM_DEVICES
        /// </summary>
        public static string qScmDevicesQd
        {
            // This is the same text as qScmDevicesWithoutFilter apart from whitespace. WHERE 1 = 1
            // returns every row in any status until AND conditions are added.
            get { return @"
                        SELECT
                            SD_ID, 
                            SDT_ID, 
                            SD_DESC, 
                            SD_LASTSLID, 
                            SD_STATUS, 
                            SD_REGDATE, 
                            SD_REGUSER, 
                            SD_OPERATIONTYPE, 
                            SD_STARTTIME, 
                            SD_ENDTIME
                        FROM
                            SCM_DEVICES SD
                        WHERE
                            1 = 1
                        "; 
            }
        }

        /// <summary>
        /// Obtiene la lista de SCM_DEVICES informada para el filtrado
        /// </summary>
        public static string qListById
        {
            get
            {
                // Only statuses 'T' and 'A' are returned, so a device in any other status reads as
                // missing here.
                return @"
                        SELECT
                            SD_ID, 
                            SDT_ID, 
                            SD_DESC, 
                            SD_LASTSLID, 
                            SD_STATUS, 
                            SD_REGDATE, 
                            SD_REGUSER, 
                            SD_OPERATIONTYPE, 
                            SD_STARTTIME, 
                            SD_ENDTIME
                        FROM
                            SCM_DEVICES SD
                        WHERE
                                SD_ID      = >>SD_ID
                            AND SD_STATUS IN ('T','A')
                        ";
            }
        }
        /// <summary>
        /// Comprueba si existe un device independientemente de si esta activo.
        /// </summary>
        public static string qScmDevicesCheckExistsForUpdate
        {
            get
            {
                // Counts devices of any status whose SD_ID differs from the supplied id. With ids
                // 10, 11 and 12 stored and 11 supplied, the result is 2 before appended conditions
                // narrow it.
                return @"
                        SELECT 
							COUNT(SD_ID)	                            
						FROM 
							SCM_DEVICES
						WHERE								
	                        1 = 1
	                        AND SD_ID <> >>SD_ID           
						";
            }
        }

        /// <summary>
        /// Listado de todos los SCM_DEVICES posibles sin ningún filtro
        /// </summary>
        public static string qScmDevicesWithoutFilter
        {
            get
            {
                // Matches every row in any status; appended AND conditions are the only way to
                // narrow it.
                return @"
                        SELECT
                            SD_ID, 
                            SDT_ID, 
                            SD_DESC, 
                            SD_LASTSLID, 
                            SD_STATUS, 
                            SD_REGDATE, 
                            SD_REGUSER, 
                            SD_OPERATIONTYPE, 
                            SD_STARTTIME, 
                            SD_ENDTIME
                        FROM
                            SCM_DEVICES SD
                        WHERE
                            1 = 1
                        ";
            }
        }
        /// <summary>
        /// Borrado de todas las SCM_DEVICES sin ningún filtro
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                // Unless an AND condition follows, every SCM_DEVICES row is deleted.
                return @"
                        DELETE FROM 
                            SCM_DEVICES
                        WHERE
                            1 = 1
						";
            }
        }
    }
}
