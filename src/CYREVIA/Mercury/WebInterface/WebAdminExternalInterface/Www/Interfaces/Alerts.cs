using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Interfaces
{
    /// <summary>
    /// Kinds of alert the pages pass to BaseMaster.JavaScriptAlert (Scm_DeviceParameters_Form).
    /// </summary>
    public static class Alerts
    {
        public const BaseMaster.JavaScriptAlertType Warning = BaseMaster.JavaScriptAlertType.Warning;
    }
}
