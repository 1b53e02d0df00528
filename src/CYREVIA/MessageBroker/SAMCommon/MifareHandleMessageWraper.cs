using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Envelope of a Mifare handle message: the layout version of the body and the serialized
    /// body itself.
    /// </summary>
    [Serializable]
    public class MifareHandleMessageWraper
    {
        byte version;
        byte[] body;

        public byte Version { get => version; set => version = value; }
        public byte[] Body { get => body; set => body = value; }
    }
}
