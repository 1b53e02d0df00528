/*
 * Signature for a parameterless call that returns a seed as bytes.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    using global::CYREVIA.MessageBroker.CoreCommon;

    [Unbreakable]
    public delegate byte[] GetSamVirtualSeedDelegate();
}
