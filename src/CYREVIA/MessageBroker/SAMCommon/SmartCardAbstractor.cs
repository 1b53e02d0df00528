using System;

namespace CYREVIA.MessageBroker.SAMCommon
{
    /// <summary>
    /// Share mode of a reader connection, as winscard's dwShareMode.
    /// </summary>
    public enum SmartCardShareMode : uint
    {
        SCARD_SHARE_SHARED = 2
    }

    /// <summary>
    /// Protocol flags of a reader connection, as winscard's dwPreferredProtocols.
    /// </summary>
    public enum SmartCardProtocol : uint
    {
    }

    /// <summary>
    /// The reader operations a smart-card API offers; SmartCardAPINative implements them on
    /// winscard.dll. Return codes are winscard's.
    /// </summary>
    public abstract class SmartCardAbstractor
    {
        /// <summary>
        /// Winscard return codes the implementations test for.
        /// </summary>
        public enum ErrorCode : long
        {
            SUCCESS = 0,
            SCARD_W_RESET_CARD = 0x80100068
        }

        public abstract int EstablishContext(out IntPtr pContext);
        public abstract string[] ListReaders(IntPtr pContext);
        public abstract long Connect(IntPtr pContext, out IntPtr pCardHandle, string pReaderName, SmartCardShareMode pShareMode, SmartCardProtocol pProtocol);
        public abstract long GetStatus(IntPtr pCardHandle, string pReaderName, out uint pState, out uint Protocol, out byte[] Atr, out uint pAtrLen);
        public abstract long Disconnect(IntPtr pCardHandle);
        public abstract long Transmit(IntPtr pCardHandle, string pCardReaderName, int pIOSendPCI, byte[] pSendbuffer, uint pSendbufferLenght, int pIOReceivePCI, out byte[] pReceiveBuffer, out uint pReceiveLenght);
        public abstract bool CardPresent(IntPtr pCardHandle, string pReaderName, out string pAtr);
        public abstract long ReleaseContext(IntPtr pContext);
    }
}
