using System;
using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Packed to 38 bytes in field order. Each byte array must be at least its SizeConst long
    /// before marshaling, or StructureToPtr throws. The ints are copied in host byte order, unlike
    /// the arrays marked MSB.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TransactionSignature
    {
        //4 bytes transaction value (Sum)
        public int TransactionValue;

        //4 bytes balance
        public int Balance;

        //4 bytes SAM transaction serial (MSB)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SAMTerminal;

        //3 bytes card transaction counter (MSB)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] CardTransactionCounter;

        //3 bytes terminal transaction counter (MSB)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] TerminalTransactionCounter;

        //3 bytes load transaction counter (MSB)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] LoadTransactionCounter;

        //1 byte  SAM transaction type
        public byte SAMTransactionType;

        //1 byte  Purse selected by application
        public byte DF;

        //1 byte  Postpaid flag
        public byte Level_Key;

        //8 bytes Card serial number (MSB)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] CardSerialNumber;

        //Signature result
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Signature;
    }

}
