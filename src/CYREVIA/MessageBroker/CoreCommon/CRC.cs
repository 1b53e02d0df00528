/*
 * Computes a 16-bit checksum over a byte buffer four bits at a time using a 16-entry lookup table,
 * and appends or verifies it as two trailing bytes in BitConverter's byte order. There is also a
 * one-byte XOR checksum. GetCrc16 always starts from zero, and AppendCRC and CheckCRC both go
 * through it. A buffer built by AppendCRC therefore passes CheckCRC when CheckCRC is given the
 * length the buffer had before the two bytes were added.
 */
using System;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public static class CRC
    {
        static ushort[] crc_table = { 0x0000, 0xCC01, 0xD801, 0x1400, 0xF001, 0x3C00, 0x2800, 0xE401, 0xA001, 0x6C00, 0x7800, 0xB401, 0x5000, 0x9C01, 0x8801, 0x4400 };

        /// <summary>
        /// Folds one byte into the running value, low nibble first and then high nibble. Each step
        /// shifts the value right by four and XORs in the table entry picked by that nibble XOR the
        /// value's low four bits.
        /// </summary>
        static void CommCalcCRC(byte pC, ref ushort pCRC)
        {
            pCRC = (ushort)((pCRC >> 4) ^ crc_table[(pC ^ pCRC) & 0x0f]);
            pCRC = (ushort)((pCRC >> 4) ^ crc_table[((pC >> 4) ^ pCRC) & 0x0f]);
        }

        public static void GetCrc16(byte[] pData, uint pLen, ref ushort pCrc)
        {
            pCrc = 0;
            for (int i = 0; i < pLen; i++)
            {
                CommCalcCRC(pData[i], ref pCrc);
            }
        }

        /// <summary>
        /// Replaces the caller's array with a new array two bytes longer, so the caller's variable
        /// ends up pointing at that new array.
        /// </summary>
        public static void AppendCRC(ref byte[] pData)
        {
            ushort wCRC = 0;
            byte[] TCHData = new byte[pData.Length + 2];

            Buffer.BlockCopy(pData, 0, TCHData, 0, pData.Length);
            GetCrc16(pData, (uint)pData.Length, ref wCRC);
            Buffer.BlockCopy(BitConverter.GetBytes(wCRC), 0, TCHData, pData.Length, (BitConverter.GetBytes(wCRC)).Length);
            pData = TCHData;
        }

        public static bool CheckCRC(byte[] pData, int pDataSize)
        {
            ushort wCRC = 0;
            ushort w2CRC = 0;

            // The stored checksum is the two bytes right after pDataSize, so pData must hold at
            // least pDataSize + 2 bytes or BitConverter throws.
            w2CRC = BitConverter.ToUInt16(pData, pDataSize);

            GetCrc16(pData, (uint)pDataSize, ref wCRC);

            return wCRC == w2CRC;
        }

        /// <summary>
        /// XOR of the first pLen bytes; for example {0x01, 0x03} gives 0x02.
        /// </summary>
        public static void GetCrc(byte[] pData, uint pLen, ref byte pCrc)
        {
            pCrc = 0;
            for (int i = 0; i < pLen; i++)
            {
                pCrc = (byte)(pCrc ^ pData[i]);
            }
        }
    }
}
