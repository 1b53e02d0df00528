/*
 * The constructor reads and ToArray writes the same fields in the same order, so a request
 * survives a round trip through bytes. The order is LTC, card serial, application code,
 * sub-application code, purse SFI, then value. Unlike CryptogramRequest, this form carries no
 * version byte, so its size is fixed.
 */
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    /// <summary>
    /// A request for a debit cryptogram from a SAM, of fixed size: the card's load transaction
    /// counter, card serial, application and sub-application codes, purse SFI and value.
    /// </summary>
    public class SamCryptogramRequest
    {
        private int _ltc;
        private ulong _cardSerialNumber;
        private ushort _appCode;
        private byte _subAppCode;
        private byte _sfiPurse;
        private uint _value;

        public int LTC
        {
            get { return _ltc; }
            set { _ltc = value; }
        }
        public ulong CardSerialNumber
        {
            get { return _cardSerialNumber; }
            set { _cardSerialNumber = value; }
        }
        public ushort AppCode
        {
            get { return _appCode; }
            set { _appCode = value; }
        }
        public byte SubAppCode
        {
            get { return _subAppCode; }
            set { _subAppCode = value; }
        }
        public byte SfiPurse
        {
            get { return _sfiPurse; }
            set { _sfiPurse = value; }
        }
        public uint Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 4 + 8 + 2 + 1 + 1 + 4 bytes.
        /// </summary>
        public static int GetSize()
        {
            // This count must change together with the fields read by the constructor and written
            // by ToArray.
            return 20;
        }

        public SamCryptogramRequest(byte[] pData)
        {
            var reader = new ByteStreamReader(pData);
            // The reads must stay in ToArray's write order; swapping two would shift every later
            // field.
            LTC = reader.GetInt32();
            CardSerialNumber = reader.GetUInt64();
            AppCode = reader.GetUInt16();
            SubAppCode = reader.GetByte();
            SfiPurse = reader.GetByte();
            Value = reader.GetUInt32();
        }

        public byte[] ToArray()
        {
            var writter = new ByteStreamWritter();
            // A request built by the constructor from 20 bytes writes back those same 20 bytes
            // here.
            writter.WriteInt32(LTC);
            writter.WriteULong(CardSerialNumber);
            writter.WriteUInt16(AppCode);
            writter.WriteByte(SubAppCode);
            writter.WriteByte(SfiPurse);
            writter.WriteUInt32(Value);
            return writter.ToArray();
        }
    }
}
