/*
 * Provides one query returning every device mode id and description. It ends in an always-true
 * WHERE 1 = 1 so further AND filters can be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class DeviceModeQd
    {
        public static string qDeviceMode
        {
            get
            {
                return @"
                        SELECT
                            DVM_ID, DVM_DESC
                        FROM
                            DEVICEMODE
                        WHERE
                            1 = 1
						";
            }
        }
    }
}
