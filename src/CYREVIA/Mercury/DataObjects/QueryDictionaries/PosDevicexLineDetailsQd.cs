/*
 * Holds SQL for assigning line details to POS devices through POS_DEVICEXLINEDETAILS, where only
 * rows with PDLD_STATUS 'A' count as current assignments. The texts list assigned lines, lines
 * still free for one device, every line, and assignment ids.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public class PosDevicexLineDetailsQd
    {


        /// <summary>
        /// Devuelve las lineas asociadas al POSDevicexLineDetails
        /// </summary>
        public static string qLineDetailsFromPosDevicexLineDetails
        {
            get
            {
                // The inner join yields one row per active assignment, so a line assigned to two
                // devices appears twice.
                return @"
                        SELECT LD.*,
                               POS.PD_CODE,
                               POS.PDLD_ID
                          FROM POS_DEVICEXLINEDETAILS POS INNER JOIN LINEDETAILS LD
                            ON POS.LD_ID = LD.LD_ID
                         WHERE POS.PDLD_STATUS = 'A'
                        ";
            }
        }

        /// <summary>
        /// Devuelve las LineDetails disponibles para asignar a los POS Device
        /// </summary>
        public static string qLineDetails_PosDevicexLineDetails
        {
            get
            {
                return @"
                        SELECT LD.LD_ID, LD.LD_DESC
                          FROM LINEDETAILS LD 
                         WHERE LD.LD_ID NOT IN (
                                                 SELECT PDLD.LD_ID 
                                                   FROM POS_DEVICEXLINEDETAILS PDLD
                                                  WHERE PDLD.PD_CODE = >>PD_CODE
                                                    AND PDLD.PDLD_STATUS = 'A'
                                               )
                        ";
            }
        }

        public static string qLineDetails
        {
            get
            {
                return @"
                        SELECT 
                            LD_ID, 
                            LD_DESC
                        FROM LINEDETAILS
                        ORDER BY LD_ID
                        ";
            }
        }

        /// <summary>
        /// para convertir el CODIGO del POSDEVICE en su ID
        /// </summary>
        public static string qGetPDLD_ID
        {
            get
            {
                // The text has no PD_CODE filter of its own, so it returns every active PDLD_ID
                // until conditions are appended.
                return @"
                        SELECT PDLD_ID 
                          FROM POS_DEVICEXLINEDETAILS
                         WHERE PDLD_STATUS = 'A'
                        ";
            }
        }       
    }
}
