/*
 * Message ID and result codes for the Monetel handler: zero is success, -100 marks an invalid
 * message, -1000 an unexpected error, and the block from -2000 numbers failures of specific reader
 * and SAM steps.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public static class MonetelHandlerConstants
    {
        public const int MONT_MSG_TRANSACTION = 1;
                                           
        public const int MONT_ERR_INVALID_MESSAGE = -100;
                                           
        public const int SUCCESS_RESULT = 0;
        public const int ERR_UNEXPECTED = -1000;
        /// <summary>
        /// The step errors run consecutively from -2000 to -2014 with no gaps, so the next free
        /// value in this block is -2015.
        /// </summary>
        public const int ERR_LOCK_READER = -2000;
        public const int ERR_READER_NOT_ALOCATED = -2001;
        public const int ERR_SIGNATURE = -2002;
        public const int ERR_RESET_CHANNEL = -2003;
        public const int ERR_PUT_FILE = -2004;
        public const int ERR_READ_BINARY = -2005;
        public const int ERR_SAM_DEBIT = -2006;
        public const int ERR_REQUEST_CRYPTOGRAM = -2007;
        public const int ERR_UPDATE_BINARY = -2008;
        public const int ERR_GET_FILE = -2009;
        public const int ERR_GENERATEPERSSIGNATURE = -2010;
        public const int ERR_RESET_CHANNEL_PERS = -2011;
        public const int ERR_GEN_FILE_S = -2012;

        /// <summary>
        /// These two amount checks continue the same run directly after -2012 rather than opening a
        /// new range.
        /// </summary>
        public const int ERR_INVALID_AMOUNT = -2013;
        public const int ERR_INVALID_DEBIT_VALUE = -2014;
    }
}
