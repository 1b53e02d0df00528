/*
 * Packed purse transaction record of 19 marshaled bytes: a 4-byte Balance, two 3-byte arrays, the
 * tt byte and an 8-byte sign.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TPurseTrans
    {
        public int Balance;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] ctc;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] ltc;
        public byte tt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public byte[] sign;
    }
}
