using System.Runtime.InteropServices;
using CYREVIA.MessageBroker.SAMCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// Credit block returned with a cryptogram, packed to 64 bytes: the 8-byte card serial (CSN)
    /// then the 56-byte purse data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSAMCreditInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] CSN;
        public TPurseData PurseData;
    }
}
