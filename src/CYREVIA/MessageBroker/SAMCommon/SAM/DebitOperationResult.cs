/*
 * Holds the outcome of a debit operation as three plain get/set properties: an exception, the
 * cryptogram byte data and a success flag.
 */
using System;
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public class DebitOperationResult
    {
        /// <summary>
        /// Declared size for the cryptogram data; the CryptogramOperationData setter does not check
        /// array length against it.
        /// </summary>
        public const byte CryptogramOperationSize = 76;
        private Exception exception;
        private byte[] cryptogramOperationData;
        private bool success;

        /// <summary>
        /// Sets only Exception, which may be null; Success starts false and CryptogramOperationData
        /// null until a caller assigns them.
        /// </summary>
        public DebitOperationResult( Exception ex)
        {
            Exception = ex;
        }

        public Exception Exception
        {
            get => exception;
            set => exception = value;
        }

        public byte[] CryptogramOperationData
        {
            get => cryptogramOperationData;
            set => cryptogramOperationData = value;
        }

        public bool Success
        {
            get => success;
            set => success = value;
        }
    }
}
