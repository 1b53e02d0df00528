/*
 * Signature that reads the string value of one setting, looked up by its string key.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    [Unbreakable]
    public delegate string ReadSettingDelegate(string pSettingKey);
}
