/*
 * Wifi-namespace signature mapping a one-byte message ID to an object definition.
 */
namespace CYREVIA.MessageBroker.SAMCommon.Wifi
{
    using global::CYREVIA.MessageBroker.CoreCommon;

    [Unbreakable]
    public delegate object GetMessageDefinitionDelegate(byte pMessageID);
}
