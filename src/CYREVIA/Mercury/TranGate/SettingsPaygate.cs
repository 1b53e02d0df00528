/*
 * Returns the value for pKey from the settingsPaygate section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsPaygate
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsPaygate");
        }

    }
}
