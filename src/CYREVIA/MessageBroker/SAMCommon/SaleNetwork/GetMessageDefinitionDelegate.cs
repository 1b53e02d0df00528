/*
 * Signature mapping a one-byte message ID to a message definition typed as object.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    using global::CYREVIA.MessageBroker.CoreCommon;

    [Unbreakable]
    public delegate object GetMessageDefinitionDelegate(byte pMessageID);
}
