/*
 * Gives each column of the firmware version grid a name whose integer value is that column's
 * position, counting from zero.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceFirmwareVersionList
    {
        /// <summary>
        /// Columns of grdDeviceFirmwareVersion (DeviceFirmwareVersionList.aspx), in their order.
        /// </summary>
        private enum GridUseControls
        {
            /// <summary>
            /// Later members count up from 0, so RegDate is 8, and inserting or reordering members
            /// shifts every value after that point.
            /// </summary>
            Edit = 0,
            PK,
            DeviceType,
            Supplier,
            Version,
            Date1,
            Date2,
            SituationDesc,
            RegDate
        }
    }
}
