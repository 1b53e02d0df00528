using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// A request for a debit cryptogram on a card purse. The byte form starts with its version
    /// byte; version 1 then holds card serial, tag type, mirror, counter index, value, new
    /// RSN and purse SFI.
    /// </summary>
    public class CryptogramRequest
    {
        /// <summary>
        /// 1 + 8 + 1 + 1 + 1 + 4 + 2 + 1 bytes.
        /// </summary>
        const int _constCryptoRequestV1_Size = 19;

        private byte _version;
        private ulong _userCardSerialNumber;
        private byte _tagType;
        private byte _mirrorID;
        private byte _ctrIndex;
        private uint _value;
        private short _newRsn;
        private byte _sfiPurse;

        public ulong UserCardSerialNumber
        {
            get { return _userCardSerialNumber; }
            set { _userCardSerialNumber = value; }
        }
        public byte TagType
        {
            get { return _tagType; }
            set { _tagType = value; }
        }
        public byte MirrorID
        {
            get { return _mirrorID; }
            set { _mirrorID = value; }
        }
        public byte CtrIndex
        {
            get { return _ctrIndex; }
            set { _ctrIndex = value; }
        }
        public uint Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public short NewRsn
        {
            get { return _newRsn; }
            set { _newRsn = value; }
        }
        public byte SfiPurse
        {
            get { return _sfiPurse; }
            set { _sfiPurse = value; }
        }

        /// <summary>
        /// Reads a request written by ToArray; an unknown version sets nothing else.
        /// </summary>
        public CryptogramRequest(byte[] pData)
        {
            var reader = new ByteStreamReader(pData);

            _version = reader.GetByte();
            switch (_version)
            {
                case 0x01:
                    UserCardSerialNumber = reader.GetUInt64();
                    TagType = reader.GetByte();
                    MirrorID = reader.GetByte();
                    CtrIndex = reader.GetByte();
                    Value = reader.GetUInt32();
                    NewRsn = reader.GetInt16();
                    SfiPurse = reader.GetByte();
                    break;
                default:
                    break;
            }
        }

        public byte[] ToArray()
        {
            var writter = new ByteStreamWritter();

            writter.WriteByte(_version);
            switch (_version)
            {
                case 0x01:
                    writter.WriteULong(UserCardSerialNumber);
                    writter.WriteByte(TagType);
                    writter.WriteByte(MirrorID);
                    writter.WriteByte(CtrIndex);
                    writter.WriteUInt32(Value);
                    writter.WriteInt16(NewRsn);
                    writter.WriteByte(SfiPurse);
                    break;
                default:
                    break;
            }
            return writter.ToArray();
        }

        /// <summary>
        /// Size in bytes of a request of version pVersion, version byte included; 0 if unknown.
        /// </summary>
        public static int GetSizeByVersion(byte pVersion)
        {
            return pVersion == 0x01 ? _constCryptoRequestV1_Size : 0;
        }
    }
}
