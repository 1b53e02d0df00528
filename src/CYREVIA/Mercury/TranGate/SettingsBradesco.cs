/*
 * Returns the value for pKey from the settingsBradesco section, or an empty string.
 */
namespace CYREVIA.Mercury.TranGate
{
    public static class SettingsBradesco
    {
        public static string GetSetting(string pKey)
        {
            return SettingsTrangate.GetSetting(pKey, "settingsBradesco");
        }

    }
}
