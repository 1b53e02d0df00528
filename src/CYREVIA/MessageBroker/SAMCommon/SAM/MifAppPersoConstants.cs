/*
 * Message IDs (1 to start, 2 to confirm) and result codes for application personalisation; zero is
 * success, and every error is negative, in the -3000 and -3100 ranges.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public static class MifAppPersoConstants
    {
        public const int MSG_STAR_APPLICATION_PERSO = 1;
        public const int MSG_CONF_APPLICATION_PERSO = 2;
        public const int SUCCESS_RESULT = 0;
        public const int ERR_UNEXPECTED = -3000;
        public const int ERR_INVALID_GLOBALCOUNTER = -3001;
        public const int ERR_GETCARDKEYS = -3002;
        public const int ERR_INVALID_MESSAGE = -3100;
    }
}
