/*
 * Returns the value for pKey from the settingsCaruana section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsCaruana
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsCaruana");
        }

    }
}
