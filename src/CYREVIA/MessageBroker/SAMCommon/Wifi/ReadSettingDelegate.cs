/*
 * Wifi-namespace signature that reads a setting's string value by its key.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.SAMCommon.Wifi
{
    [Unbreakable]
    public delegate string ReadSettingDelegate(string pSettingKey);
}
