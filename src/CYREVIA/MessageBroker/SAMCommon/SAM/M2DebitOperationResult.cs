/*
 * Holds the outcome of a debit operation: an exception, SAM cryptogram bytes, a success flag and
 * an APDU byte array, each a plain get/set property over its backing field.
 */
using System;
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public class M2DebitOperationResult
    {
        private Exception exception;
        private byte[] samCryptogramOperationData;
        private bool success;

        public Exception Exception
        {
            get => exception;
            set => exception = value;
        }

        public byte[] SamCryptogramOperationData
        {
            get => samCryptogramOperationData;
            set => samCryptogramOperationData = value;
        }

        public bool Success
        {
            get => success;
            set => success = value;
        }
        /// <summary>
        /// Filled only through the APDULoad setter; the constructor leaves it null.
        /// </summary>
        private byte[] apduLoad;
        public byte[] APDULoad
        {
            get => apduLoad;
            set => apduLoad = value;
        }

        /// <summary>
        /// Stores only the exception; Success stays false and both byte arrays stay null until
        /// assigned.
        /// </summary>
        public M2DebitOperationResult(Exception pEx)
        {
            Exception = pEx;
        }
    }
}
