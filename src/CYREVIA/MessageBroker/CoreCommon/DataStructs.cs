/*
 * Holds one named protocol data structure: its field definitions, kept in a Hashtable, and the
 * byte buffer built from them. GetRefreshData sorts the fields by their DataIndex and turns each
 * value into bytes through GetFieldBuffer, according to the field's declared type. It joins those
 * bytes and stores the result in Data. Data reflects the fields only as of the last GetRefreshData
 * call, and TotalLength and Version are stored here but never derived.
 */
using System;
using System.Collections;
using System.IO;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// 프로토콜 어댑터 Data격인 DataStruct의 콜렉션 ex) DataStructs -> APBV1TX, APBV1RX, APBV1_V2_TX
    /// </summary>
    public class DataStructs
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DataStructs()
        {
            // Fields starts empty so GetRefreshData can enumerate it at once; with no fields it
            // produces an empty Data array.
            Fields = new System.Collections.Hashtable();
        }

        #endregion Constructors

        #region Properties

        private string _name;

        /// <summary>
        /// Gets or sets definition name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private byte[] _data;

        /// <summary>
        /// Gets or sets definition byte data
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        private Hashtable _fields;

        /// <summary>
        /// Gets or sets definition's fields
        /// </summary>
        public System.Collections.Hashtable Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        private int _totalLength;

        /// <summary>
        /// Gets or sets definitions total length
        /// </summary>
        public int TotalLength
        {
            get { return _totalLength; }
            set { _totalLength = value; }
        }

        private byte _version;

        /// <summary>
        /// Gets or sets definition version
        /// </summary>
        public byte Version
        {
            get { return _version; }
            set { _version = value; }
        }

        #endregion Properties

        #region Private Functions

        /// <summary>
        /// A type matching none of the branches falls through and yields a single zero byte.
        /// </summary>
        private static byte[] GetFieldBuffer(Type pType, object pValue)
        {
            Byte[] vBuffers = new Byte[] { 0 };
            // Values are first coerced to the field type, so the string "258" for a UInt16 field
            // becomes 258; StringHEX values stay as given and are cast to string below.
            if (pType != typeof(StringHEX)) pValue = Convert.ChangeType(pValue, pType);

            if (pType == typeof(byte))
                vBuffers[0] = (byte)pValue;
            else if (pType == typeof(UInt16))
                vBuffers = BitConverter.GetBytes((UInt16)pValue);
            else if (pType == typeof(UInt32))
                vBuffers = BitConverter.GetBytes((UInt32)pValue);
            else if (pType == typeof(Int16))
                vBuffers = BitConverter.GetBytes((Int16)pValue);
            else if (pType == typeof(Int32))
                vBuffers = BitConverter.GetBytes((Int32)pValue);
            else if (pType == typeof(string))
                vBuffers = StringHEX.CastStringToByteArray((string)pValue);
            else if (pType == typeof(StringHEX))
                vBuffers = StringHEX.HexStringToByteArray((string)pValue);
            else if (pType == typeof(byte[]))
                vBuffers = (byte[])pValue;
            return vBuffers;
        }

        #endregion Private Functions

        /// <summary>
        /// Make True DataStruct Data from DataFields Info.
        /// </summary>
        public byte[] GetRefreshData()
        {
            using (System.IO.MemoryStream vMemoryStream = new System.IO.MemoryStream())
            {
                System.Collections.SortedList vSortedList = new System.Collections.SortedList();

                // SortedList.Add throws ArgumentException if two fields share a DataIndex, so
                // every index must be unique.
                foreach (DictionaryEntry vItem in Fields)
                    vSortedList.Add(((FieldDefs)vItem.Value).DataIndex, vItem.Value);

                // Enumerating the SortedList gives ascending DataIndex order, which fixes the byte
                // layout regardless of Hashtable order.
                foreach (DictionaryEntry vItem in vSortedList)
                {
                    byte[] vTempBuffer = GetFieldBuffer(((FieldDefs)vItem.Value).FieldType, ((FieldDefs)vItem.Value).FieldValue);
                    vMemoryStream.Write(vTempBuffer, 0, vTempBuffer.Length);
                }
                // Data is replaced on every call, and that same array is returned to the caller.
                Data = vMemoryStream.ToArray();
            }
            return Data;
        }
    }
}
