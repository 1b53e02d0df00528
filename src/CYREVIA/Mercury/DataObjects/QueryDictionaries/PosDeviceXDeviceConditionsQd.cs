/*
 * Provides SQL for the links between POS devices and device conditions. One text lists each link
 * together with its device and condition descriptions; the other lists conditions as a drop-down
 * source.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosDeviceXDeviceConditionsQd
    {
        public static string qPosDeviceXDeviceConditions
        {
            get
            {
                // The inner joins drop any link row whose DC_ID or PD_CODE has no match, so links
                // to missing conditions or devices never appear.
                return @"
                            
                        SELECT
                            PDDC.PD_CODE,
                            PD.PD_DESC,
                            PDDC.DC_ID,
                            DC.DC_DESC,
                            DC.DC_STATUS,
                            DC.DC_BINID
                        FROM
                            POS_DEVICEXDEVICECONDITIONS PDDC
                        INNER JOIN DEVICECONDITIONS DC ON PDDC.DC_ID = DC.DC_ID
                        inner join pos_device PD ON PD.PD_CODE = PDDC.PD_CODE
                        WHERE
                            1 = 1
                        ";
            }
        }
        

        public static string qConditionComboQuery
        {
            get 
            { 
                // No status filter is applied, so inactive conditions are listed too unless a
                // condition is appended.
                return @"
                        SELECT DC_ID, DC_DESC FROM 
                            DEVICECONDITIONS
                        WHERE
                            1 = 1
						"; 
            }
        }


    }
}
