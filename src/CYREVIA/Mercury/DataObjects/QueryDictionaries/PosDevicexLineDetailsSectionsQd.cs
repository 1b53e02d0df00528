namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// SQL text for section settings per device-line link. Only rows with status 'A' count as
    /// current.
    /// </summary>
    public class PosDevicexLineDetailsSectionsQd
    {
        public static string qAllFieldsFromPosDevicexLineDetailsSections
        {
            get
            {
                // SELECT * makes the result columns follow the table definition.
                return @"
                        SELECT * 
                          FROM POS_DEVICEXLINEDETAILSSECTIONS
                         WHERE PDLDS_STATUS = 'A'
                        ";
            }
        }
       
        /// <summary>
        /// Comprueba si EXISTE una configuracion para el PDLD_ID y el PDLDS_SECTIONNBR
        /// devuelve 1 o 0
        /// </summary>
        public static string qExistConfiguration
        {
            get
            {
                // The join limits the count to sections whose link exists. Callers append the
                // PDLD_ID and section number conditions, and the result is the number of matching
                // rows.
                return @"
                        SELECT COUNT(*)
                          FROM POS_DEVICEXLINEDETAILSSECTIONS PDLDS INNER JOIN POS_DEVICEXLINEDETAILS PDLD
                            ON PDLDS.PDLD_ID = PDLD.PDLD_ID
                         WHERE PDLDS.PDLDS_STATUS = 'A'
                        ";
            }
        }

        /// <summary>
        /// Comprueba si la seccion tiene algun registro en la tabla asociado a el CODIGO DE POSDEVICE
        /// </summary>
        public static string qSelectedSection
        {
            get
            {
                // Returns which LDR_ID is set for each section number. Callers append the device
                // code filter through the PDLD alias.
                return @"
                        SELECT PDLDS.PDLD_ID,
                               PDLDS.PDLDS_SECTIONNBR,
                               PDLDS.LDR_ID
                          FROM POS_DEVICEXLINEDETAILSSECTIONS PDLDS INNER JOIN POS_DEVICEXLINEDETAILS PDLD
                            ON PDLDS.PDLD_ID = PDLD.PDLD_ID
                         WHERE PDLDS.PDLDS_STATUS = 'A'
                        ";
            }
        }
    }
}
