using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    /// <summary>
    /// Fixed part of a version 1 voucher request, in the wire order the later versions repeat:
    /// card serial, application, issuer, value and the length of the reason text that follows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VoucherRequestV1
    {
        public ulong CrdIntSnr;
        public ushort ApplicationId;
        public ushort IssuerId;
        public int Value;
        public uint ReasonLength;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(VoucherRequestV1));
        }
    }
}
