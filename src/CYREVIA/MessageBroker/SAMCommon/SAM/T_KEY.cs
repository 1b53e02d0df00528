/*
 * Holds one key as a byte array whose length the struct does not fix; the default value leaves it
 * null.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public struct T_KEY
    {
        public byte[] key;
    }
}
