using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Serialized layout, version 1, of MifareHandlePeriodMessage. The field names are part of the
    /// serialized form and match the message's properties.
    /// </summary>
    [Serializable]
    internal class MifareHandlePeriodMessage_V1
    {
        public Tags Tags = new Tags();
        public byte Serie;
        public long SCMTime;
        public long CreditProviderTime;
        public byte OperatorID;
        public uint TransactionID;
        public uint TerminalID;
        public ushort ApplicationID;
        public ushort CrdIssuerID;
        public byte CrdCdID;
        public uint CrdSnr;
        public MifareMercuryPeriodProcessor MifareProcessor;
        public byte[] WriteTransactionBuffer;

        public MifareHandlePeriodMessage_V1()
        {
        }
    }
}
