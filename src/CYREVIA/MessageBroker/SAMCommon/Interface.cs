using System;
using System.Net.Sockets;
using CYREVIA.MessageBroker.Common;

namespace CYREVIA.MessageBroker.SAMCommon
{
    #region Delegates

    /// <summary>
    /// Gives a service module the two broker callbacks it needs to reach readers. One locks a
    /// reader by card type and issuer, and the other sends an APDU through a reader.
    /// </summary>
    public delegate void InitializeDelegate(ExecuteAPDUDelegate pAPDUDelegate, LockReaderDelegate pLockReaderDelegate);

    public delegate Boolean ReplyToClientDelegate(Byte[] pData);
    /// <summary>
    /// this represents the communication beteween the Broker and each Service Module.
    /// Each Service module may choose to answer this question.
    /// </summary>
    public delegate int ExtenderDelegate(object pData);

    #endregion

    #region Interfaces

    public interface IInterfaceSnw
    {
        int SaleNetworkInBoundPort { get; }
    }

    public interface ISupportServiceSnw
    {
        HMSettings HMSettings { get; set; }
    }

    public delegate void RegisterPerformanceIndicator(String pOperationName, long pElapsedTime, string pParentPerformanceIndicator);
    public delegate SmartCardReader LockReaderDelegate(uint pCardType, int pIssuer);
    public delegate long ExecuteAPDUDelegate(SmartCardReader lReader, byte[] pAPDU, out byte[] pAnswer);

    #endregion
}
