/*
 * Signature that looks up IP, port and terminal for an issuer, returning success as bool.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    [Unbreakable]
    public delegate bool GetSettingsFromIssuerDelegate(int Issuer, out string pIP, out int pPort, out int pTerminal);
}
