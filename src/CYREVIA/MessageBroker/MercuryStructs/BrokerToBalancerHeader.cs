/*
 * Holds a fixed 12-byte header of three 32-bit integers and converts it to and from bytes. The
 * byte-array constructor reads SAMType, Value and MessageID in that order, and ToArray writes them
 * in the same order.
 */
using System.Linq;
using System.Web;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public class BrokerToBalancerHeader
    {
        public static int GetSize()
        {
            return 4 + 4 + 4; //4(SAMType) + 4(Value) + 4(MessageID)
        }
        public BrokerToBalancerHeader() { }
        /// <summary>
        /// Reads the three fields from the start of pData, so any bytes past the first 12 are not
        /// read here.
        /// </summary>
        public BrokerToBalancerHeader(byte[] pData)
        {
            var lByteStreamReader = new ByteStreamReader(pData);
            SAMType = lByteStreamReader.GetInt32();
            Value = lByteStreamReader.GetInt32();
            MessageID = lByteStreamReader.GetInt32();
 }
        #region attribues
        int _SAMType;
        public int SAMType { get { return _SAMType; } set { _SAMType = value; } }
        int _Value;
        public int Value { get { return _Value; } set { _Value = value; } }
        int _MessageID;
        public int MessageID { get { return _MessageID; } set { _MessageID = value; } }

        #endregion


        /// <summary>
        /// The write order must match the constructor's read order, or a round trip would swap
        /// field values.
        /// </summary>
        public byte[] ToArray()
        {
            var lByteStreamWritter = new ByteStreamWritter();
            lByteStreamWritter.WriteInt32(SAMType);
            lByteStreamWritter.WriteInt32(Value);
            lByteStreamWritter.WriteInt32(MessageID);
            return lByteStreamWritter.ToArray();
        }
    }
}
