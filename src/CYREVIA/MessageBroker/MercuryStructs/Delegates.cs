/*
 * Declares the delegate types the broker uses to hand work between components: enqueue callbacks
 * for credit provider messages, batch validation and signature requests and cryptogram requests,
 * plus settings reading, logging, message dispatch and SAM counter and cryptogram lookups. Several
 * take the message by ref, so the callee can replace the caller's variable, and most return a bool
 * or an int.
 */
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.MercuryStructs.SamBoxEthernetStructs;
using System.Collections.Generic;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// pRefund defaults to false, and the default comes from this declaration, so callers invoking
    /// through the delegate may omit it whatever the target method declares.
    /// </summary>
    public delegate bool EnqueueMifareHandleBaseDelegate(ref CreditProviderMessage pMessage, byte pMessageID, bool pRefund = false);
    public delegate bool EnqueueMobileRequestDelegate(ref CreditProviderMessage pMessage);
    public delegate bool EnqueueMonetelRequestDelegate(ref CreditProviderMessage pMessage);
    public delegate bool EnqueueSAMCreditTransferDelegate(ref object pRequest);
    public delegate bool EnqueueAppPersoRequestDelegate(ref CreditProviderMessage pMessage);
    public delegate bool EnqueueAbtSaleDelegate(ref CreditProviderMessage pMessage, byte pMessageID);
    /// <summary>
    /// The result is out here but ref in EnqueueProcessSignatureRequest below, so callers of that
    /// one must assign pResult before the call.
    /// </summary>
    public delegate bool EnqueueBatchVTransRequest(ValidationTransRequestBatch pRequest, out ValidationTransResultBatch pResult);
    public delegate bool EnqueueProcessSignatureRequest(ValidationTransRequestBatch pRequest, ref ValidationSignatureResult pResult);
    public delegate bool EnqueueSAMQRCodeSaleDelegate(ref CreditProviderMessage pMessage, byte pMessageID);
    //delegates
    [Unbreakable]
    public delegate string ReadSettingsDelegate(string pSettingKey);

    public delegate bool WriteLogDelegate(LogLevel pLogLevel, LogType pLogType, string pMessage, params object[] pArgs);

    public delegate int MessageMethodDelegate(CYREVIA.MessageBroker.CoreCommon.BusinessRulesConnection pConnection, ref CYREVIA.MessageBroker.MercuryStructs.THeaderMessage pHeader, CYREVIA.MessageBroker.MercuryStructs.TFixedPartMsg pFixedPartRequest, byte[] pRequestData, out byte[] pResponseData);

    public delegate int GetSAMChipsCounterDelegate(int pIssuerId, ref int pLimitAlert);

    public delegate int GetCryptogramDelegate(uint pTerminal, uint pSAMType, ulong pSerNr, byte pTagType, short pISS_ID, uint pValue, short pNewRSN, byte pMirrorID, byte SFI_Purse, byte CtrIndex,
        short pAPP_ID, out byte[] pCryptogram, out TSAMCreditInfo pSamCreditInfo);

    public delegate List<CryptogramRequestResult> EnqueueBatchCryptogramDelegate(BrokerInternalHeader pBrokerHeader, List<CryptogramRequest> pRequest);

    public delegate void EnqueueCryptogramDelegate(CryptogramRequest pRequest);

    public delegate SamCryptogramRequestResult EnqueueSamCryptogramDelegate(SamCryptogramRequest pRequest);
}
