/*
 * Holds the result of a load operation: an integer status, a list of LoadOperationResult entries
 * and an exception, each a plain get/set property.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public class M1LoadOperationResult
    {
        private int status;
        private List<LoadOperationResult> operationResults;
        private Exception exception;

        public int Status
        {
            get => status;
            set => status = value;
        }

        public List<LoadOperationResult> OperationResults
        {
            get => operationResults;
            set => operationResults = value;
        }

        public Exception Exception
        {
            get => exception;
            set => exception = value;
        }

        /// <summary>
        /// Creates an empty list, so callers can add entries at once; Status starts at zero and the
        /// exception may be null.
        /// </summary>
        public M1LoadOperationResult(Exception pEx)
        {
            OperationResults = new List<LoadOperationResult>();
            Exception = pEx;
        }
    }
}
