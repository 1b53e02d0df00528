using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Data of the SAM debit command that yields a load cryptogram, packed: the card's
    /// transaction counter, card serial, mirror, tag type, counter index, DF, application and
    /// sub-application codes and the value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SAMDebitRequest
    {
        public int TransactionCounter;
        public ulong CardSerialNumber;
        public byte MirrorID;
        public byte TagType;
        public byte CtrIndex;
        public byte DF;
        public ushort AppCode;
        public byte SubAppCode;
        public int Value;

        public SAMDebitRequest(int pTransactionCounter, ulong pCardSerialNumber, ushort pAppCode, byte pSubAppCode, int pValue)
            : this()
        {
            TransactionCounter = pTransactionCounter;
            CardSerialNumber = pCardSerialNumber;
            AppCode = pAppCode;
            SubAppCode = pSubAppCode;
            Value = pValue;
        }

        public SAMDebitRequest(int pTransactionCounter, ulong pCardSerialNumber, byte pMirrorID, byte pTagType, byte pCtrIndex, byte pDF, int pValue)
            : this()
        {
            TransactionCounter = pTransactionCounter;
            CardSerialNumber = pCardSerialNumber;
            MirrorID = pMirrorID;
            TagType = pTagType;
            CtrIndex = pCtrIndex;
            DF = pDF;
            Value = pValue;
        }

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(SAMDebitRequest));
        }
    }

    /// <summary>
    /// Data of the SAM load and credit commands, packed: the 12-byte cryptogram of the matching
    /// debit, the value, the transaction counter and a reserved byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SAMLoadCreditRequest
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] Cryptogram;
        public uint Value;
        public int TransactionCounter;
        public byte RFU;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(SAMLoadCreditRequest));
        }
    }
}
