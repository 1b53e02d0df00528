namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// SQL text for the SCM_DEVICEPARAMETERS table.
    /// </summary>
    public static class ScmDeviceParametersQd
    {
        /// <summary>
        /// Obtiene el listado de la tabla SCM_DEVICEPARAMETERS aplicando los filtros 
        /// indicados en la clase que los llama
        /// </summary>
        public static string qScmDeviceParameters
        {
            get { return @"
                        SELECT
                            SD_ID,
                            SDP_CODE,
                            SDP_DATATYPE,
                            SDP_VALUE,
                            SDP_STATUS,
                            SDP_REGDATE,
                            SDP_REGUSER
                        FROM
                            SCM_DEVICEPARAMETERS SDP
                            INNER JOIN SD
                        WHERE
                            1 = 1
                        "; 
            }
        }

        /// <summary>
        /// Obtiene la lista de SCM_DEVICEPARAMETERS informada para el filtrado
        /// </summary>
        public static string qListById
        {
            get
            {
                // Finds the parameters of the device in >>SD_ID with status 'T' or 'A'. A device
                // can have several rows, one for each SDP_CODE.
                return @"
                        SELECT
                            SD_ID,
                            SDP_CODE,
                            SDP_DATATYPE,
                            SDP_VALUE,
                            SDP_STATUS,
                            SDP_REGDATE,
                            SDP_REGUSER
                        FROM
                            SCM_DEVICEPARAMETERS SDP
                        WHERE
                                SD_ID      = >>SD_ID
                            AND SDP_STATUS IN ('T','A')
                        ";
            }
        }
        /// <summary>
        /// Comprueba si existe un parametro independientemente de si esta activo.
        /// </summary>
        public static string qScmDeviceParametersCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(SD_ID)	                            
						FROM 
							SCM_DEVICEPARAMETERS SDP
						WHERE								
	                            1 = 1
	                        AND SD_ID <> >>SD_ID           
						";
            }
        }

        /// <summary>
        /// Listado de todos los SCM_DEVICEPARAMETERS posibles sin ningún filtro
        /// </summary>
        public static string qScmDeviceParametersWithoutFilter
        {
            get
            {
                // The "1 = 1" lets callers append filters. With none appended, all parameters are
                // returned whatever their status.
                return @"
                        SELECT
                            SD_ID,
                            SDP_CODE,
                            SDP_DATATYPE,
                            SDP_VALUE,
                            SDP_STATUS,
                            SDP_REGDATE,
                            SDP_REGUSER
                        FROM
                            SCM_DEVICEPARAMETERS SDP
                        WHERE
                            1 = 1
                        ";
            }
        }
        /// <summary>
        /// Borrado de todas los SCM_DEVICEPARAMETERS sin ningún filtro
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                // Run unchanged, this deletes every device parameter. Callers must append their
                // conditions first.
                return @"
                        DELETE FROM 
                            SCM_DEVICEPARAMETERS
                        WHERE
                            1 = 1
						";
            }
        }
    }
}
