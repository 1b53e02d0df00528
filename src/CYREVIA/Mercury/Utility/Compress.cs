/*
 * Wraps GZip in a small frame: CompactData writes the uncompressed length as a 4-byte prefix
 * followed by the GZip bytes, Decompress reads that frame back, and VerifyCompress keeps the
 * compressed form only when it is smaller than the input.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace CYREVIA.Mercury.Utility
{
    public static class Compress
    {

        private static byte[] Decompress(byte[] pCompressed)
        {
            using (var stream = new MemoryStream())
            {
                // The prefix sizes the output buffer, so it must hold the length CompactData
                // stored.
                uint length = BitConverter.ToUInt32(pCompressed, 0);
                int bufferLength = pCompressed.Length - 4;
                stream.Write(pCompressed, 4, bufferLength);

                var buffer = new byte[(int)length];
                stream.Position = 0;

                using (var zip = new GZipStream(stream, CompressionMode.Decompress))
                {
                    zip.Read(buffer, 0, buffer.Length);
                }

                return buffer;
            }
        }
        public static byte[] CompactData(byte[] pBuffer)
        {
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so ms outlives the GZip stream, whose disposal finishes the
            // compressed data before ms is read back.
            using (GZipStream stream = new GZipStream(ms, CompressionMode.Compress, true))
            {
                stream.Write(pBuffer, 0, pBuffer.Length);
                stream.Flush();
            }
            ms.Position = 0;

            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            byte[] gzBuffer = new byte[compressed.Length + 4];
            Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(pBuffer.Length), 0, gzBuffer, 0, 4);

            return gzBuffer;
        }

        public static bool VerifyCompress(byte[] pVerifyArray, out byte[] pResponseArray)
        {
            bool lResult = false;
            pResponseArray = CompactData(pVerifyArray);

            // Strictly smaller only: a 10-byte input grows with the GZip header and the prefix, so
            // the original array comes back with false.
            if(pVerifyArray.Length > pResponseArray.Length)
                lResult = true;
            else
                pResponseArray = pVerifyArray;

            return lResult;
        }
    }
}
