/*
 * Holds one SQL text that lists every column of POS_DEVICETYPES in any status. It ends in WHERE 1
 * = 1, so filters joined with AND can follow.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public class PosDeviceTypesQd
    {     

        public static string qPosDeviceTypesQd
        {
            get
            {
                return @"

                        SELECT 
                              PDT_ID,
                              PDT_DESC,
                              PDT_STATUS,
                              PDT_REGDATE,
                              PDT_REGUSER 
                         FROM POS_DEVICETYPES
                        WHERE 1 = 1

                        ";
            }
        }    


    }
}
