/*
 * Issuer index entry with default sequential marshaling: one padding byte comes before the short
 * ISS_ID, and RFU is a fixed 3-byte inline array.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential), Serializable]
    public struct TIssuerIndex
    {
        public byte Version;
        public short ISS_ID;
        public byte DF;
        public byte Status;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] RFU;
    }
}
