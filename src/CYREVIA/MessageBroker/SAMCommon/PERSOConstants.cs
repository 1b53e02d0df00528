/*
 * Holds a transaction message identifier and integer result codes: zero means success, negative
 * values mark the failing step, and -100 covers unexpected errors.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    public class PERSOConstants
    {
        public const string PERSO_TRANSACTION_MESSAGE_ID = "AC:B2:7F:FE:08:51:2A:DD:18:EXTENDER";
        public const int RESULT_OK = 0;
        public const int ERR_RESET_CHANNEL = -1;
        public const int ERR_GETMIRROR_VERSION = -2;
        public const int ERR_GENFILES = -3;
        public const int ERR_GETKEYS = -4;
        public const int ERR_SELECTFILE = -5;
        public const int ERR_CRYPTO = -6;
        public const int ERR_UNEXPECTED = -100;
    }
}
