/*
 * Signature that sends a request buffer of a given length for an issuer and message ID, outputting
 * response and status.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    [Unbreakable]
    public delegate bool SendMessageToMercuryServerDelegate(int pIssuer, ushort pMessageId, byte[] pSCMRequest, int pMessageLenght, out byte[] pBufferResponse, out int pStatusResponse, bool pUsePool);
}
