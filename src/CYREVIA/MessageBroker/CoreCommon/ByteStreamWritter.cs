/*
 * Builds a byte message by appending values to an in-memory list, using the same BitConverter
 * layouts that ByteStreamReader decodes. ToArray returns a new array holding everything written so
 * far, and Clear empties the list so the writer can be reused.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class ByteStreamWritter
    {
        /// <summary>
        /// Number of bytes written so far.
        /// </summary>
        public int Lenght
        {
            get
            {
                return gInnerbytes.Count;
            }
        }
        readonly List<byte> gInnerbytes = new List<byte>();

        public void Clear()
        {
            gInnerbytes.Clear();
        }

        public void WriteBytes(byte[] pData)
        {
            gInnerbytes.AddRange(pData);
        }

        public void WriteByte(byte b)
        {
            gInnerbytes.Add(b);
        }

        public void WriteInt32(int pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public void WriteUInt32(UInt32 pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public void WriteInt16(short pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public void WriteUInt16(UInt16 pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        /// <summary>
        /// Writes 8 bytes, which GetInt64 on the reader side reads back.
        /// </summary>
        public void WriteLong(Int64 pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public void WriteULong(UInt64 pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public void WriteDouble(double pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public void WriteSingle(float pValue)
        {
            gInnerbytes.AddRange(BitConverter.GetBytes(pValue));
        }

        public byte[] ToArray()
        {
            return gInnerbytes.ToArray();
        }

        /// <summary>
        /// Appends the string's bytes in Encoding.Default with no length prefix or terminator, so
        /// whoever reads it must already know the byte count.
        /// </summary>
        public void WriteString(string pString)
        {
            WriteBytes(Encoding.Default.GetBytes(pString));
        }
    }
}
