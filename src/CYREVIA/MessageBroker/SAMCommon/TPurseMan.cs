/*
 * Packed purse management block of 18 marshaled bytes: two 4-byte ints, then inline arrays of 3, 2
 * and 4 bytes around the single subAppCode byte.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TPurseMan
    {
        public int maxBall;
        public int maxDebit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        public byte[] Valdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=2)]
        public byte[] appCode;
        public byte subAppCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] sign;
    }


}
