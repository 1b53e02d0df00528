/*
 * Wifi message-processing signature, shaped like the SaleNetwork one but using the WifiStructs
 * ProtocolHeader.
 */
namespace CYREVIA.MessageBroker.SAMCommon.Wifi
{
    using global::CYREVIA.MessageBroker.CoreCommon;
    using global::CYREVIA.MessageBroker.WifiStructs;

    [Unbreakable]
    public delegate bool ProcessMessageClassDelegate(byte[] pData, ref byte[] lReplyData, ProtocolHeader lHeader, object lClassProcessor);
}
