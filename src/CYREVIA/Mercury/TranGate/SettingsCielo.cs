/*
 * Returns the value for pKey from the settingsCielo section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsCielo
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsCielo");
        }

    }
}
