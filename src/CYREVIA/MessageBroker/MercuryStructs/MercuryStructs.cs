/*
 * Declares fixed-layout structures and native-callable delegate types for exchanging terminal,
 * card and credit provider data with unmanaged code or byte buffers. Structs marked Pack = 1 have
 * no padding, so their marshalled size is the plain sum of their fields; the others use default
 * sequential packing and may gain padding. Each ByValArray field occupies exactly its SizeConst
 * elements in the marshalled form.
 */
using CYREVIA.MessageBroker.CoreCommon;
using System;
using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    #region Structures

    #region Internal Structures

    #region Public Structures
    /// <summary>
    /// Marshalled size is 1034 bytes: a 10-byte header (1+1+2+1+3+2) then 1024 data bytes, which
    /// are all copied whatever DataSize says.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TFileTransPOS
    {
        public byte Version;
        public byte Command;

        public UInt16 Terminal;
        public byte Status;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] RFU;

        public UInt16 DataSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] Data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TMaskBitMessage
    {
        public UInt32 hiMask;
        public UInt32 loMask;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TLogTerminal
    {
        public UInt16 DataSize;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] DataFieldError;
    }

    /// <summary>
    /// No StructLayout attribute, so C# default sequential layout applies; the fields fall on
    /// natural boundaries without padding, giving 16 bytes (2+2+4+4+4).
    /// </summary>
    public  struct TOSInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Version;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Release;

        public UInt32 abEepromSeed;
        public UInt32 AdmIX;
        public UInt32 AdmOpt;
    }

    #endregion

    #region Credit Provider

    public struct TOpenTransactionMifare
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CSN;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TConfirmCollect
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CSN;

        public UInt16 AppIssID;
        public UInt16 AppID;
        public UInt16 CSNCollector;
        public byte Filler;
    }

    /// <summary>
    /// Packed to 19 bytes (4+3+3+1+8); with default packing the total would round up to 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TPurseTrans
    {
        public Int32 Balance;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] ctc;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] ltc;

        public byte tt;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] sign;

     
    }

    /// <summary>
    /// Packed size is 77 bytes; after the card and purse fields, the TermId to Cryptogram group
    /// reappears with a Debit prefix, preceded by DebitAmount, and TranNbr closes the record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TConfirmRechargeFullTank
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CSN;

        public UInt16 AppIssID;
        public UInt16 AppId;
        public UInt16 TSN;
        public UInt16 RSN;
        public Int32 AmountLoad;
        public UInt16 PurseADate;
        public Int32 PurseABalance;
        public UInt16 PurseASerie;
        public UInt16 PurseDBate;
        public Int32 PurseBBalance;
        public UInt16 PurseBSerie;
        public UInt32 TermId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] TTC;

        public byte TT;
        public byte DF_ID;
        public byte LVKN;
        public byte TagType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Cryptogram;
        public Int32 DebitAmount;
        public UInt32 DebitTermId;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] DebitTTC;

        public byte DebitTT;
        public byte DebitDF_ID;
        public byte DebitLVKN;
        public byte DebitTagType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] DebitCryptogram;
        public UInt32 TranNbr;


    }

    /// <summary>
    /// Not packed: two UInt32 and one byte give 9 bytes of data, padded to 12 in the marshalled
    /// form.
    /// </summary>
    public struct TConfirmOrderPayment
    {
        public UInt32 PrvID;
        public UInt32 TranID;
        public byte Ppm_Code;
     
    }

    /// <summary>
    /// Default layout pads after TranDate and QtyCards so each UInt32 starts on a 4-byte boundary,
    /// giving 20 marshalled bytes for 16 bytes of data.
    /// </summary>
    public struct TOrderPaymentDT
    {
        public UInt16 TranDate;
        public UInt32 TranID;
        public UInt32 RemOrdID;
        public UInt16 QtyCards;
        public UInt32 Amount;


    }

    /// <summary>
    /// Pack = 1 places OrderPaymentDT at offset 25 (4+20+1) but does not remove the padding inside
    /// it, so the record is 45 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TOrderPayment
    {
        public UInt32 PrvID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] PrvDesc;
        public byte QtyOccur;
        public TOrderPaymentDT OrderPaymentDT;

    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TProviderDocument
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public byte[] DocNumber;
    }

    
    /// <summary>
    /// Default layout: 18 bytes of fields rounded to 20 by the Int32 alignment; CSN here is 8
    /// bytes, while the other CSN fields in this file are 7.
    /// </summary>
    public  struct TDebit
    {
         public Int32 Value;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] TC;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AppCode;
        public byte SubApp;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] CSN;
    }

    public  struct TLastRecharge
    {
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
         public byte[] CSN;
    }
    #endregion
    #region Card OS

    public struct TIssuerIndex
    {

        public Byte Version;
        public Int16 ISS_ID;
        public Byte DF;
        public Byte Status;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]

        public byte[] RFU;	//To align to next dword.
    }

    /// <summary>
    /// The array has no MarshalAs size, so the number of entries is just the length of whatever
    /// array is assigned.
    /// </summary>
    public struct TFileIssuerIndex
    {
        public TIssuerIndex[] IdxISS;
    }

    public struct TProbe
    {
        public UInt32 Mask;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]

        public byte[] Filler;
    }

    #endregion
    #endregion

    #region Structures Delegates

    #region Status

    #endregion

    #region SAM

    public struct TCriptLoad_Credit
    {

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] Data;
    }
    public struct TSAMDate
    {
        public Byte[] Data;
    }

    /// <summary>
    /// Handed to native code through TSetSamCriptogram, so the instance passed must stay referenced
    /// while native code may call it, as the garbage collector doesn't track the native pointer; it
    /// takes a 32-bit serial and raw buffers, unlike GetCryptogramDelegate.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int TGetSamCriptogram(UInt32 pTerminalID, UInt32 pSAMType, UInt32 pSerNr, byte pTagType, Int16 pISS_ID, UInt32 pValue, Int16 pNewRSN, byte pMirrorID, byte SFI_Purse, byte CtrIndex, IntPtr pCrypt, IntPtr pSAMInfo);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int TSetSamCriptogram(TGetSamCriptogram pFunction);
    
    #endregion

    #region Card
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int TGetCardType(IntPtr pCard, out uint pCardType);


    #endregion

    #region Messages
    /// <summary>
    /// These Cdecl delegates pass THeaderMessage by value; TSendResponse gets its data as a raw
    /// pointer, TSendResponseMode2 adds a connection index, and TSetResponsePointer hands a
    /// TSendResponse to native code under the same lifetime rule.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int TSendMessage(THeaderMessage pHeader, byte[] pData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int TSendResponse(THeaderMessage pHeader, IntPtr pData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int TSendResponseMode2(THeaderMessage pHeader, IntPtr pData, int pConnectionIndex);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int TSetResponsePointer(TSendResponse pFunction);
    #endregion
    #endregion

    #endregion

    

    
}
