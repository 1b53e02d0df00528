namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// A batch of validation transactions sent for processing (EnqueueBatchVTransRequest,
    /// EnqueueProcessSignatureRequest).
    /// </summary>
    public class ValidationTransRequestBatch
    {
    }

    /// <summary>
    /// The outcome of a ValidationTransRequestBatch.
    /// </summary>
    public class ValidationTransResultBatch
    {
    }

    /// <summary>
    /// Routing context the broker keeps for a batch of cryptogram requests.
    /// </summary>
    public class BrokerInternalHeader
    {
    }
}
