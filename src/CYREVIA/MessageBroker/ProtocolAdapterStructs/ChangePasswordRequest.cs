using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    /// <summary>
    /// Version 1 operator password change: numeric passwords and the card's 7-byte internal
    /// serial, most significant byte first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChangePasswordRequest_V1
    {
        public uint CurrentPsw;
        public uint NewPsw;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CrdIntSnr;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(ChangePasswordRequest_V1));
        }
    }

    /// <summary>
    /// Version 2: passwords as 16 bytes of text padded with spaces, the card serial as a number
    /// and the operator's login id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ChangePasswordRequest_V2
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CurrentPsw;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] NewPsw;
        public long CrdIntSnr;
        public uint OperatorLoginID;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(ChangePasswordRequest_V2));
        }
    }
}
