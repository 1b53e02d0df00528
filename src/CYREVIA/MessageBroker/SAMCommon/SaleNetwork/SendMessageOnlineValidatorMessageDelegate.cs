/*
 * Same shape as the Mercury server send signature plus a terminal number; it outputs a response
 * buffer and status and returns bool.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    [Unbreakable]
    public delegate bool SendOnlineValidatorMessageToMercuryServerDelegate(int pIssuer, uint pTerminal, ushort pMessageId, byte[] pSCMRequest, int pMessageLenght, out byte[] pBufferResponse, out int pStatusResponse, bool pUsePool);
}
