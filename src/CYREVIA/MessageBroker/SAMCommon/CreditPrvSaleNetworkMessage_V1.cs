/*
 * Holds the fields of a version-1 credit provider sale network message as public, serializable
 * fields with no behaviour; Tags starts as a new Tags instance, while the other fields keep their
 * defaults.
 */
using System;

namespace CYREVIA.MessageBroker.SAMCommon
{ 
	[Serializable]
	internal class CreditPrvSaleNetworkMessage_V1
	{
		public Tags Tags = new Tags();
        public byte Serie;
        public long SCMTime;
        public long CreditProviderTime;
        public byte OperatorID;
        public uint TerminalID;
        public uint TransactionID;
        public uint ParentTransactionID;
        public bool UseVerifyCommand;
        public MifareMercuryProcessor MifareProcessor;
        public byte[] WriteTransactionBuffer;

		public CreditPrvSaleNetworkMessage_V1()
		{
		}
	}
}
