/*
 * Signature for a crypto call that takes data and a CryptoType and returns the resulting bytes.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    using global::CYREVIA.MessageBroker.CoreCommon;

    [Unbreakable]
    public delegate byte[] CryptographySamAVirtualDelegate(byte[] data, global::CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs.CryptoType ptype);
}
