/*
 * Reads pKey from the settingsItau section; returns an empty string when absent.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsItau
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsItau");
        }

    }
}
