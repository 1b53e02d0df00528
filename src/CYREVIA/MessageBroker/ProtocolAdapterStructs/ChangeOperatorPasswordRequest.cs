/*
 * Turns a raw password-change payload into typed properties, picking the binary layout from the
 * header's content version. The constructor must set MessageVersion before calling
 * CreateObjectByVersion, because the switch reads it. Version 1 gives the two passwords and a card
 * serial that is rebuilt from raw bytes. Version 2 also gives an operator login ID and takes the
 * serial as is. Any other version leaves every property at its default.
 */
using System;
using System.Linq;
using System.Text;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.ProtocolAdapterStructs
{
    public class ChangeOperatorPasswordRequest : BaseVersionMessage
    {
        private string _CurrentPassword;

        public string CurrentPassword
        {
            get { return _CurrentPassword; }
            set { _CurrentPassword = value; }
        }
        private string _NewPassword;

        public string NewPassword
        {
            get { return _NewPassword; }
            set { _NewPassword = value; }
        }
        private long _CrdIntSnr;

        public long CrdIntSnr
        {
            get { return _CrdIntSnr; }
            set { _CrdIntSnr = value; }
        }
        private uint _OperatorLoginID;

        public uint OperatorLoginID
        {
            get { return _OperatorLoginID; }
            set { _OperatorLoginID = value; }
        }
        public ChangeOperatorPasswordRequest(ProtocolHeader pHeader, byte[] pData)
        {
            MessageVersion = pHeader.ContentVersion;
            CreateObjectByVersion(pData);
        }
        
        public override void CreateObjectByVersion(byte[] pData)
        {
            // Eight-byte scratch buffer used only by the version 1 branch to widen the serial
            // bytes into a long.
            byte[] dataToConvert = new byte[8];
            switch (MessageVersion)
            {
                case 1:
                    ChangePasswordRequest_V1 objChangePasswordRequest_V1 = (ChangePasswordRequest_V1)StructureMarshal.FromBytes(pData, ChangePasswordRequest_V1.GetSize(), typeof(ChangePasswordRequest_V1));

                    CurrentPassword = (objChangePasswordRequest_V1.CurrentPsw.ToString());
                    NewPassword = (objChangePasswordRequest_V1.NewPsw.ToString());

                    // The serial bytes go in from offset 1, so the buffer's first byte stays zero
                    // and at most seven bytes fit.
                    Buffer.BlockCopy(objChangePasswordRequest_V1.CrdIntSnr, 0, dataToConvert, 1,
                                    objChangePasswordRequest_V1.CrdIntSnr.Length);
                    // On a little-endian host, the reverse reads the serial bytes as big-endian,
                    // so 01 02 03 04 05 06 07 gives 0x01020304050607.
                    long CrdIntSnr = SwapInt64(BitConverter.ToInt64(dataToConvert, 0));
                    this.CrdIntSnr = CrdIntSnr;
                    // Size records the bytes this layout takes from pData.
                    Size = ChangePasswordRequest_V1.GetSize();
                    break;

                case 2:
                    ChangePasswordRequest_V2 objChangePasswordRequest_V2 = (ChangePasswordRequest_V2)StructureMarshal.FromBytes(pData, ChangePasswordRequest_V2.GetSize(), typeof(ChangePasswordRequest_V2));

                    // Trim removes surrounding whitespace from the fixed-width decoded field.
                    CurrentPassword = (Encoding.Default.GetString(objChangePasswordRequest_V2.CurrentPsw).Trim());
                    NewPassword = (Encoding.Default.GetString(objChangePasswordRequest_V2.NewPsw).Trim());
                    this.CrdIntSnr = objChangePasswordRequest_V2.CrdIntSnr;
                    OperatorLoginID = objChangePasswordRequest_V2.OperatorLoginID;
                    Size = ChangePasswordRequest_V2.GetSize();
                    break;

                default:
                    // Unknown versions leave Size and all properties unset.
                    break;
            }
        }
        /// <summary>
        /// Reverses all eight bytes, changing the value between little-endian and big-endian order.
        /// </summary>
        private long SwapInt64(long value)
        {
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            return BitConverter.ToInt64(b, 0);
        }
    }
}
