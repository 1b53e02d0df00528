/*
 * Reads pKey from the settingsNFE section; returns an empty string when absent.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsNFE
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsNFE");
        }

    }
}
