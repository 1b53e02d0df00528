/*
 * Reads values one after another from a byte array through a cursor, and each read advances the
 * cursor by the size of what it returned. Numbers are decoded with BitConverter, in the machine's
 * byte order, and strings are decoded as ASCII. It reads the same layouts that ByteStreamWritter
 * writes, so fields must be read in the order they were written. GetBytes stops at the end of the
 * data instead of reading past it.
 */
using System;
using System.Text;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class ByteStreamReader
    {
        /// <summary>
        /// Holds either the caller's array or a private copy, as chosen by the pCopy constructor
        /// argument.
        /// </summary>
        private readonly byte[] gData;

        /// <summary>
        /// Index of the next unread byte; Skip can move it past the end, and EndOfStream is then
        /// true.
        /// </summary>
        private int gOffset;

        /// <summary>
        /// Returns everything from the cursor to the end and leaves the cursor at the end; when the
        /// cursor is already at the end, it returns an empty array.
        /// </summary>
        public byte[] ReadRemainingBytes()
        {

            var lReturn = new byte[gData.Length - gOffset];
            Buffer.BlockCopy(gData, gOffset, lReturn, 0, lReturn.Length);
            gOffset += lReturn.Length;

            return lReturn;
        }

        /// <summary>
        /// Starts reading pSkip bytes into the array, for example to step over a header.
        /// </summary>
        public ByteStreamReader(byte[] pData, int pSkip)
            : this(pData, false)
        {
            gOffset += pSkip;
        }

        public ByteStreamReader(byte[] pData)
            : this(pData, false)
        {

        }
        /// <summary>
        /// With pCopy true, the data is copied so that later changes to the caller's array do not
        /// affect what is read.
        /// </summary>
        public ByteStreamReader(byte[] pData, bool pCopy)
        {
            if (!pCopy)
                gData = pData;
            else
            {
                gData = new byte[pData.Length];
                Buffer.BlockCopy(pData, 0, gData, 0, gData.Length);
            }
        }

        public void Skip(int pLenght)
        {
            gOffset += pLenght;
        }

        public string GetString(int pLenght)
        {
            var s = Encoding.ASCII.GetString(gData, gOffset, pLenght);
            gOffset += pLenght;
            return s;
        }

        public byte GetByte()
        {
            var b = gData[gOffset];
            gOffset += 1;
            return b;
        }

        public Int16 GetInt16()
        {
            var i = BitConverter.ToInt16(gData, gOffset);
            gOffset += 2;
            return i;
        }

        public UInt16 GetUInt16()
        {
            var i = BitConverter.ToUInt16(gData, gOffset);
            gOffset += 2;
            return i;
        }

        public Int32 GetInt32()
        {
            var i = BitConverter.ToInt32(gData, gOffset);
            gOffset += 4;
            return i;
        }

        public UInt32 GetUInt32()
        {
            var i = BitConverter.ToUInt32(gData, gOffset);
            gOffset += 4;
            return i;
        }

        public Int64 GetInt64()
        {
            var i = BitConverter.ToInt64(gData, gOffset);
            gOffset += 8;
            return i;
        }

        public UInt64 GetUInt64()
        {
            var i = BitConverter.ToUInt64(gData, gOffset);
            gOffset += 8;
            return i;
        }

        public double GetDouble()
        {
            double d = BitConverter.ToDouble(gData, gOffset);
            gOffset += 8;
            return d;
        }

        public float GetSinle()
        {
            var f = BitConverter.ToSingle(gData, gOffset);
            gOffset += 4;
            return f;
        }

        public bool EndOfStream
        {
            get
            {
                return gOffset >= gData.Length;
            }
        }

        /// <summary>
        /// Always returns lSize bytes: when fewer remain, the tail is zero-filled and the cursor
        /// stops at the end. With 10 bytes of data and the cursor at 8, GetBytes(4) returns the
        /// last 2 bytes followed by two zeros and sets the cursor to 10.
        /// </summary>
        public byte[] GetBytes(int lSize)
        {
            var lReturn = new byte[lSize];
            if (gData.Length < gOffset + lSize)
            {
                Buffer.BlockCopy(gData, gOffset, lReturn, 0, gData.Length - gOffset);
                gOffset = gData.Length;
            }
            else
            {
                Buffer.BlockCopy(gData, gOffset, lReturn, 0, lSize);
                gOffset += lSize;
            }
            return lReturn;
        }
    }
}
