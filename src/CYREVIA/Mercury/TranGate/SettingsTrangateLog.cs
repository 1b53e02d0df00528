/*
 * Returns the value for pKey from the settingsTrangateLog section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsTrangateLog
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsTrangateLog");
        }

    }
}
