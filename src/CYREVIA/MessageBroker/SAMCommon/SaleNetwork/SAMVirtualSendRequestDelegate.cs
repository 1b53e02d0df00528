/*
 * Signature that sends string content with a function name, HTTP method and one-byte issuer,
 * returning a string reply.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    using global::CYREVIA.MessageBroker.CoreCommon;

    [Unbreakable]
    public delegate string SAMVirtualSendRequestDelegate(string pFunction, global::CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs.HttpRequestMethods pMethod, byte pIssuer, string pContent);
}
