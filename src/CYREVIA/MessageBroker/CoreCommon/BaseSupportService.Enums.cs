/*
 * Declares enumerations shared by the broker core: SupportStatus says whether a support service is
 * stopped or running, TransactionStatus gives a transaction's outcome, and TransactionProperty
 * names the data items a transaction can carry.
 */
using System;
using System.Data.Common;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;
using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public enum SupportStatus
    {
        Stopped,
        Running
    }

    public enum TransactionStatus
    {
        Success,
        TimeOut,
        Failed,
        Unknown
    }

    /// <summary>
    /// No member has an explicit value, so each takes its position counting from zero; inserting or
    /// reordering members renumbers every member after it.
    /// </summary>
    public enum TransactionProperty
    {
        OperatorID,
        TransactionID,
        CardSerialNumber,
        Issuer,
        ApplicationId,
        TSN,
        PurseType,
        DateBalance1,
        DateBalance2,
        Balance1,
        Balance2,
        SerieBalance1,
        SerieBalance2,
        Rsn1,
        Rsn2,
        PeriodYear,
        PeriodId,
        AmountLoaded,
        NumberOfLoads,
        TransactionValue,
        Serie,
        SAMCreditInfoList,
        TerminalTransactionCounter,
        Signature,
        TagType,
        ParentTransactionID,
        Tags,
        SAMType,
        CtrIndex,
        VerifyCommand
    }
}
