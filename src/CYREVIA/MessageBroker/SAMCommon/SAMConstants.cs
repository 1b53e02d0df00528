/*
 * Holds fixed codes for SAM and card work: byte and UInt16 constants, enumerations for
 * transaction, debit, credit, load and DES options, and small structs for key requests, index
 * entries and transactions. There are only declarations here, with no state and no logic.
 */
using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    public static class SAMConstants
    {
        #region Constants
        // MCD <= 1.3
        public const Byte DF_GENERIC_KEY = (Byte)0x2F;

        // MCD > 1.3
        public const Byte DF_GENERIC_KEY_7UID = (Byte)0x2E;
        public const Byte SFI_PURSE_VALUE = (Byte)0x04;
        public const Byte SFI_PURSE_TRIP = (Byte)0x05;
        public const Byte SAM_DEFAULT_CARDLEVEL = (Byte)0x0A;
        public const UInt16 RESULT_OK = (UInt16)0x9000;
        /// <summary>
        /// RES_GET_RESPONSE is a single Byte while RESULT_OK is a UInt16, so it can only be matched
        /// against one byte of a two-byte status.
        /// </summary>
        public const Byte RES_GET_RESPONSE = (Byte)0x61;
        #endregion

        public const UInt16 UNEXPECTED_ERROR = (UInt16)0x1E61;
        public const UInt16 BATCH_RESULT_OK = (UInt16)0x270F;
        public const UInt16 BATCH_RESULT_ERROR = (UInt16)0x1A0A;
        public const UInt16 NOT_LOCK_SAM = (UInt16)0x15B3;
    }
    #region Enumerations

    public enum SAMDebitType
    {
        dtXDebit = 0x01,
        dtLoadDebit = 0x02,
        dtCreditDebit = 0x03,
        dtTransferDebit = 0x04
    }

    public enum ApplicationFunction
    {
        afGeneralSAM = 0x19,
        afIndexSAM = 0x1A,
        afIntegrationSAM = 0x1B,
        afValueSAM = 0x1C,
        afTripSAM = 0x1D,
        afAttendantSAM = 0x1F,
        afFunctionalSAM = 0x20,
        afPeriodFuncSAM = 0x21,
        afCardInformation = 0x2D,
        afTimedPursePeriod = 0x2E
    }

    public enum SAMLoadType
    {
        ltLoad = 0x00,
        ltTransferLoad = 0x04
    }

    public enum SAMCreditType
    {
        ctCredit = 0x00,
        ctXCredit = 0x01,
        ctTCredit = 0x04
    }

    public enum SAMDESResultMode
    {
        rmDecryptedResult = 0x00,
        rmOriginalResult = 0x01,
    }

    public enum SAMDESMode
    {
        dmEncrypt = 0x00,
        dmDecrypt = 0x80
    }

    public enum PurseType
    {
        ptPurseA = 0x00,
        ptPurseB = 0x08,
        /// <summary>
        /// ptNone has the same value as ptPurseA, so a PurseType of 0x00 is both at once, and
        /// neither ToString nor a comparison can tell them apart.
        /// </summary>
        ptNone = 0x00,
    }

    /// <summary>
    /// Sequential layout with Pack = 1 keeps the fields in declared order with no padding, so this
    /// struct marshals to exactly four bytes, IssuerID first.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct PersIndexApplication
    {
        public UInt16 IssuerID;
        public UInt16 ApplicationID;
    }


    /// <summary>
    /// The same packing gives three bytes, in the order DF, NumKey, Mask_Level.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct CardKeyRequest
    {
        public Byte DF;
        public Byte NumKey;
        public Byte Mask_Level;
    }
    public enum MifareTransactionType
    {
        tpNone = 0,
        tpDebit = 1,
        tpCredit = 2,
        tpLoad = 3,
        tpCancelDebit = 4,
        tpRead = 5
    }

    [System.Serializable]
    public struct MifareTransaction
    {
        public MifareTransactionType TransactionType;
        public PurseType PurseType;
        public byte SFIPurse;
        public int TransactionValue;
        public UInt16 TransactionCounter;
        /// <summary>
        /// Cryptogram is an array, so copying this struct copies only the reference and both copies
        /// share the same bytes; a default instance holds null.
        /// </summary>
        public byte[] Cryptogram;
    }

    public enum CryptogramType
    {
        ctNew = 0,
        ctOld = 1
    }
    #endregion
}
