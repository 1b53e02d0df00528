using System;
using System.Runtime.InteropServices;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// Version 1 credit request record, packed to 93 bytes in the field order TSamGetCreditsRequest
    /// lists; DeviceType and RechargeType travel as single bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SamGetCreditRequest_V1
    {
        public byte RechargeType;
        public UInt16 IssuerID;
        public byte DeviceType;
        public UInt32 EquipmentSerialNumber;
        public UInt16 TransportProviderId;
        public byte DepotId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] SamCSN;
        public UInt32 ReleaseDate;
        public UInt32 ExpireDate;
        public Int32 Amount;
        public UInt16 PurseId;
        public UInt32 LastTransaction;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
        public byte[] PurseData;

        public static int GetSize()
        {
            return Marshal.SizeOf(typeof(SamGetCreditRequest_V1));
        }
    }
}
