/*
 * Returns the value for pKey from the settingsSicoob section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsSicoob
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsSicoob");
        }
    }
}
