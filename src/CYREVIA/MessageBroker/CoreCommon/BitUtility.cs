using System;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// BitUtility is a class that encapsulate methods to operate with bits/bytes.
    /// </summary>
    public static class BitUtility
    {
        /// <summary>
        /// Reads a 3-byte record
        /// </summary>
        /// <param name="pRecord">Array of bytes to read.</param>
        /// <returns>Integer constructed from the 3 first byte of <paramref name="pRecord"/>.</returns>
        public static int ReadPartialRecord(byte[] pRecord)
        {
            // Three bytes go into a zeroed 4-byte buffer, so the top byte is 0. On a little-endian
            // machine {0x01, 0x02, 0x03} gives 0x030201. Fewer than 3 input bytes throws.
            var lTemp = new byte[4];
            Buffer.BlockCopy(pRecord, 0, lTemp, 0, 3);
            return BitConverter.ToInt32(lTemp, 0);
        }

        /// <summary>
        /// Gets lower byte of an Int16
        /// </summary>
        /// <param name="word">Value containing the byte to extract.</param>
        /// <returns>The last 8 bit of <paramref name="word"/> as an int.</returns>
        public static int LoByte(int word)
        {
            return word & 0xff;
        }

        /// <summary>
        /// Gets higher byte of an Int16
        /// </summary>
        /// <param name="word">Value containing the byte to extract.</param>
        /// <returns>The first 8 bit of <paramref name="word"/> as an int.</returns>
        public static int HiByte(int word)
        {
            // Only bits 8-15 are kept: 0x12345 gives 0x23.
            return (word & 0xff00) / 0x100;
        }

        /// <summary>
        /// Gets lower byte of an UInt16
        /// </summary>
        /// <param name="word">Value containing the byte to extract.</param>
        /// <returns>The last 8 bit of <paramref name="word"/> as an ushort.</returns>
        public static ushort LoByte(ushort word)
        {
            return (ushort)(word & 0xff);
        }

        /// <summary>
        /// Gets higher byte of an UInt16
        /// </summary>
        /// <param name="word">Value containing the byte to extract.</param>
        /// <returns>The first 8 bit of <paramref name="word"/> as an ushort.</returns>
        public static ushort HiByte(ushort word)
        {
            return (ushort)((word & 0xff00) / 0x100);
        }

        /// <summary>
        /// Gets lower word of an Int32
        /// </summary>
        /// <param name="dwValue">Int32 value</param>
        /// <returns>The last 16 bit of <paramref name="dwValue"/> as an int.</returns>
        public static int LoWord(int dwValue)
        {
            return dwValue & 0xffff;
        }

        /// <summary>
        /// Gets higher word of an Int32
        /// </summary>
        /// <param name="dwValue">Int32 value</param>
        /// <returns>The first 16 bit of <paramref name="dwValue"/> as an int.</returns>
        public static int HiWord(int dwValue)
        {
            // The mask drops the sign bits that >> copies in: -1 gives 0xFFFF.
            return (dwValue >> 16) & 0xffff;
        }

        //Swaps a Word.

        /// <summary>
        /// Invert byte order in value
        /// </summary>
        /// <param name="value">Value whose bytes have to be swaped.</param>
        /// <returns>Swaped word.</returns>
        /// <example> Value 0x1234 after execution will be 0x3412</example>
        public static int SwapWord(ushort value)
        {
            return HiByte(value) + (LoByte(value) << 8);
        }

        //Swaps a DWord.
        /// <summary>
        /// Invert double byte order in value.
        /// </summary>
        /// <param name="value">Value to swap.</param>
        /// <returns>Swapped value.</returns>
        /// <example> Value 0xdccbbaa after execution will be 0xaabbccdd</example>
        public static uint SwapDWord(uint value)
        {
            // The casts keep the bit pattern. 0x11223344 becomes 0x44332211.
            var lLo = (ushort)LoWord((int)value);
            var lHi = (ushort)HiWord((int)value);

            return HiByte(lHi) + (uint)(LoByte(lHi) << 8) + (uint)(HiByte(lLo) << 16) + (uint)(LoByte(lLo) << 24);
        }

        //Swaps a Long-Integer.
        /// <summary>
        /// Swaps a long integer.
        /// </summary>
        /// <param name="value">Long integer to swap.</param>
        /// <returns>Swapped value.</returns>
        public static int SwapLongInt(int value)
        {
            var lLo = (ushort)LoWord(value);
            var lHi = (ushort)HiWord(value);

            // A low byte of 0x80 or more lands in the sign bit: 0x000000FF gives 0xFF000000, that
            // is -16777216.
            return HiByte(lHi) + (LoByte(lHi) << 8) + (HiByte(lLo) << 16) + (LoByte(lLo) << 24);
        }

        /// <summary>
        /// Swaps a Int64 integer.
        /// </summary>
        /// <param name="value">Long integer to swap.</param>
        /// <returns>Swapped value.</returns>
        public static long SwapInt64_2(long value)
        {
            // The test is signed, so a reversed value that comes out negative is also returned
            // directly. Otherwise, on a little-endian machine, bytes 1 to 6 are kept in their
            // order and shifted down one byte: 0x0011223344556677 gives 0x112233445566.
            if (SwapInt64(value) <= 4294967295)
                return SwapInt64(value);
            else
            {
                var lTemp = BitConverter.GetBytes(value);
                var lData = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };

                for (var lIndex = 1; lIndex < 7; lIndex++)
                    lData[8 - lIndex] = lTemp[lIndex];

                Array.Reverse(lData);

                return BitConverter.ToInt64(lData, 0);
            }
        }

        /// <summary>
        /// Get the bytes of a split byte.
        /// </summary>
        /// <param name="value">Byte to split.</param>
        /// <returns>Array of 2 bytes.</returns>
        public static byte[] SplitByte(byte value)
        {
            // The first element is the low nibble. The second is the high nibble left in place,
            // not shifted: 0xA7 gives {0x07, 0xA0}.
            return new byte[2] { (byte)((value | 0xF0) & 0x0F), (byte)(value & 0xF0) };
        }

        /// <summary>
        /// Swaps a Int64 integer.
        /// </summary>
        /// <param name="value">Long integer to swap.</param>
        /// <returns>Swapped value.</returns>
        public static long SwapInt64(long value)
        {
            // Reverses all 8 bytes: 0x0102030405060708 gives 0x0807060504030201.
            var lTemp = BitConverter.GetBytes(value);
            Array.Reverse(lTemp);
            return BitConverter.ToInt64(lTemp, 0);
        }

        /// <summary>
        /// Swaps a UInt64 integer.
        /// </summary>
        /// <param name="value">Long integer to swap.</param>
        /// <returns>Swapped value.</returns>
        public static ulong SwapUInt64(ulong value)
        {
            var lTemp = BitConverter.GetBytes(value);
            Array.Reverse(lTemp);
            return BitConverter.ToUInt64(lTemp, 0);
        }

        /// <summary>
        /// Swaps a UInt64 integer.
        /// </summary>
        /// <param name="pData">Array of bytes to transform.</param>
        /// <returns>Swapped value.</returns>
        public static ulong ByteArrayToULong(byte[] pData)
        {
            var lTemp = new byte[8];
            // Up to 8 bytes, zero-padded at the high end; more than 8 throws. On a little-endian
            // machine {0x01, 0x02} gives 0x0201, and an empty array gives 0.
            Buffer.BlockCopy(pData, 0, lTemp, 0, pData.Length);
            return BitConverter.ToUInt64(lTemp, 0);
        }
    }
}
