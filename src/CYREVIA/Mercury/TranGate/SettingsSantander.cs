/*
 * Returns the value for pKey from the settingsSantander section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsSantander
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsSantander");
        }

    }
}
