/*
 * Command bytes for PXI operations, running from 0x40 to 0x49: detect, authenticate, block read
 * and write, value transfers, transaction write and block verify; 0x48 has no name here.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SaleNetwork
{
    public static class PXIConstants
    {
        public const byte CMD_DETECT = 0x40;
        public const byte CMD_AUTHENTICATE = 0x41;
        public const byte CMD_READBLOCK = 0x42;
        public const byte CMD_WRITEBLOCK = 0x43;
        public const byte CMD_DECREMENT_TRANSFER = 0x44;
        public const byte CMD_INCREMENT_TRANSFER = 0x45;
        public const byte CMD_RESTORE_TRANSFER = 0x46;
        public const byte CMD_WRITE_TRANSACTION = 0x47;
        public const byte CMD_VERIFY_BLOCK = 0x49;
    }
}
