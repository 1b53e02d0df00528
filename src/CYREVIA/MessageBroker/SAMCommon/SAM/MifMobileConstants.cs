/*
 * Request message IDs 1 to 3 for the mobile channel, with result codes numerically equal to those
 * in MifAppPersoConstants, so a raw code alone cannot tell the two classes apart.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public static class MifMobileConstants
    {
        public const int MOB_MSG_REQUEST_APPLICATION_LIST = 1;
        public const int MOB_MSG_REQUEST_READ_APPLICATION = 2;
        public const int MOB_MSG_REQUEST_SALE = 3;
        public const int SUCCESS_RESULT = 0;
        public const int ERR_UNEXPECTED = -3000;
        public const int ERR_INVALID_GLOBALCOUNTER = -3001;
        public const int ERR_GETCARDKEYS = -3002;
        public const int ERR_INVALID_MESSAGE = -3100;
    }
}
