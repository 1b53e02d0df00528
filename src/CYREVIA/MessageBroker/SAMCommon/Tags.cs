using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Tag set carried in the serialized credit-provider and Mifare handle messages; it is
    /// part of their serialized form.
    /// </summary>
    [Serializable]
    public class Tags
    {
    }
}
