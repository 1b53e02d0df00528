/*
 * Carries a Mifare period handling message: series, two clock values, operator, terminal,
 * transaction, application and card identifiers, a period processor and a raw write buffer, each
 * behind a plain get/set property. Initialize builds ObjectsVersion so that version byte 1 maps to
 * the full type name of MifareHandlePeriodMessage_V1. The constructors differ in whether they call
 * Initialize, set the version, and pass bytes with a version number to Create. The version number
 * comes from the caller, from a wrapper, or is fixed at 1.
 */
using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    [Serializable]
    public class MifareHandlePeriodMessage : MifareHandleDefineBase
    {
        /// <summary>
        /// Read-only here, and in this class _version is assigned only by the byte-version
        /// constructor and the wrapper constructor.
        /// </summary>
        public byte Version
        {
            get
            {
                return this._version;
            }
        }

        private byte _serie;
        public byte Serie { 
            get
            {
                return this._serie;
            }
            set
            {
                this._serie = value;
            }
        }
	
        private long _scmTime;
        public long SCMTime { 
            get
            {
                return this._scmTime;
            }
            set
            {
                this._scmTime = value;
            }
        }

        private long _creditProviderTime;
        public long CreditProviderTime { 
            get
            {
                return this._creditProviderTime;
            }
            set
            {
                this._creditProviderTime = value;
            }
        }

        private byte _operatorID;
        public byte OperatorID { 
            get
            {
                return this._operatorID;
            }
            set
            {
                this._operatorID = value;
            }
        }

        private uint _transactionID;
        public uint TransactionID { 
            get
            {
                return this._transactionID;
            }
            set
            {
                this._transactionID = value;
            }
        }

        private uint _terminalID;
        public uint TerminalID { 
            get
            {
                return this._terminalID;
            }
            set
            {
                this._terminalID = value;
            }
        }

        /// <summary>
        /// Unlike the public Tags field of CreditPrvSaleNetworkMessage_V1, this starts null unless
        /// a caller or Create sets it.
        /// </summary>
        private Tags _tags;
        public Tags Tags { 
            get
            {
                return this._tags;
            }
            set
            {
                this._tags = value;
            }
        }

        private ushort _applicationID;
        public ushort ApplicationID { 
            get
            {
                return this._applicationID;
            }
            set
            {
                this._applicationID = value;
            }
        }
	
        private ushort _crdIssuerID;
        public ushort CrdIssuerID { 
            get
            {
                return this._crdIssuerID;
            }
            set
            {
                this._crdIssuerID = value;
            }
        }

        private byte _crdCdID;
        public byte CrdCdID { 
            get
            {
                return this._crdCdID;
            }
            set
            {
                this._crdCdID = value;
            }
        }
	
        private uint _crdSnr;
        public uint CrdSnr { 
            get
            {
                return this._crdSnr;
            }
            set
            {
                this._crdSnr = value;
            }
        }

        private MifareMercuryPeriodProcessor _mifareProcessor;
        public MifareMercuryPeriodProcessor MifareProcessor { 
            get
            {
                return this._mifareProcessor;
            }
            set
            {
                this._mifareProcessor = value;
            }
        } 

        private byte[] _writeTransactionBuffer;
        public byte[] WriteTransactionBuffer { 
            get
            {
                return this._writeTransactionBuffer;
            }
            set
            {
                this._writeTransactionBuffer = value;
            }
        } 
  
        /// <summary>
        /// Replaces ObjectsVersion with a fresh dictionary on each call, so calling it twice does
        /// not fail on a duplicate key 1.
        /// </summary>
        public override void Initialize()
        {
            ObjectsVersion = new System.Collections.Generic.Dictionary<byte, string>();
            
            ObjectsVersion.Add(1, typeof(MifareHandlePeriodMessage_V1).FullName);
        }

        public MifareHandlePeriodMessage() {
            Initialize();
        }

        /// <summary>
        /// Reads the buffer as version 1 and calls Create without calling Initialize first, unlike
        /// the other constructors that take data.
        /// </summary>
        public MifareHandlePeriodMessage(byte[] pBuffer)
        {
            this.Create(pBuffer, 1);
        }

        /// <summary>
        /// Sets the version before Initialize, so the message is ready to be filled through its
        /// setters, with no buffer parsed.
        /// </summary>
        public MifareHandlePeriodMessage(byte pVersion)
        {
            this._version = pVersion;
            Initialize();
        }

        /// <summary>
        /// Initialize runs before Create, so the version table is already filled when the wrapper's
        /// body is read.
        /// </summary>
        public MifareHandlePeriodMessage(MifareHandleMessageWraper pMsgWrapper)
        {
            try
            {
                Initialize();

                this._version = pMsgWrapper.Version;

                // An empty Body yields a message with only the version set; a null Body throws
                // here and is rewrapped below.
                if (pMsgWrapper.Body.Length > 0)
                    this.Create(pMsgWrapper.Body, pMsgWrapper.Version);
            }
            catch (Exception exc)
            {
                // Keeps the original failure as the inner exception, so its cause survives the
                // rewrapping.
                throw new Exception("Error create a MifareHandlePeriodMessage by MifareHandleMessageWraper", exc);
            }
        }

        /// <summary>
        /// Same order as the wrapper constructor: Initialize fills the version table, then Create
        /// gets the data with the caller's version, but _version itself is not set here.
        /// </summary>
        public MifareHandlePeriodMessage(byte[] pData, byte pVersion)
        {
            Initialize();

            Create(pData, pVersion);
        }
    }
}
