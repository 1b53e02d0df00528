/*
 * Fixed 1-byte-packed layout of a personalisation confirm request, totalling 2+8+1+1 = 12 bytes
 * with no padding.
 */
namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AppCardPersoConfirmRequest
    {
        public ushort Issuer;
        public ulong SerialNumber;
        public byte TagType;
        public byte AppNewQty;
    }
}
