/*
 * Exception that can carry the line number where an error occurred, usually wrapping the exception
 * that caused it.
 */
using System;
#pragma warning disable 1591
namespace CYREVIA.Mercury.Library
{
    [Serializable]
    public class ProcessReturnFileException : Exception
    {
        /// <summary>
        /// Stays 0 unless set through LineNumber or the exception-and-line constructor.
        /// </summary>
        int lineNumber;
        /// <summary>
        /// Linha do erro
        /// </summary>
        public int LineNumber { get => lineNumber; set => lineNumber = value; }
        public ProcessReturnFileException()
        { }
        /// <summary>
        /// Reuses the wrapped exception's message and keeps it as InnerException; pException must
        /// not be null, since its Message is read first.
        /// </summary>
        public ProcessReturnFileException(Exception pException,int pLineNumber):base(pException.Message,pException)
        {
            LineNumber = pLineNumber;
        }
        public ProcessReturnFileException(string pMessage)
            : base(pMessage)
        { }

        public ProcessReturnFileException(string pMessage, Exception pInner)
            : base(pMessage, pInner)
        { }

        /// <summary>
        /// Used when the exception is deserialized.
        /// </summary>
        protected ProcessReturnFileException(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
            : base(pInfo, pContext)
        { }
    }
}
#pragma warning restore 1591
