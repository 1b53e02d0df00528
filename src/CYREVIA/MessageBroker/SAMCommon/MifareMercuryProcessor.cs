using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// The Mifare processor state a credit-provider sale message carries in its serialized form.
    /// </summary>
    [Serializable]
    public class MifareMercuryProcessor
    {
    }

    /// <summary>
    /// The Mifare processor state a period (pass) message carries in its serialized form.
    /// </summary>
    [Serializable]
    public class MifareMercuryPeriodProcessor
    {
    }
}
