using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Class that implements operations to compress data using <see cref="System.IO.Compression::DeflateStream"/>.
    /// </summary>
    public class Compression
    {
        /// <summary>
        /// Compresses an array of bytes using the <see cref="System.IO.Compression::DeflateStream"/> class.
        /// </summary>
        /// <param name="data">Array of bytes to compress.</param>
        /// <returns>An array of bytes compressed by the <see cref="System.IO.Compression::DeflateStream"/></returns>
        public static byte[] CompressArray(byte[] data)
        {
            // Raw Deflate with no length prefix; this format cannot be read by
            // Compress.Decompress.
            using (var lMemStream = new MemoryStream())
            {
                using (var lDefStream = new DeflateStream(lMemStream, CompressionMode.Compress))
                {
                    lDefStream.Write(data, 0, data.Length);
                    lDefStream.Flush();
                    // Closing writes the final block. MemoryStream.ToArray still works after the
                    // stream is closed.
                    lDefStream.Close();

                    return lMemStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Decompress an array of bytes using the <see cref="System.IO.Compression::DeflateStream"/> class.
        /// </summary>
        /// <param name="data">Array of bytes to decompress.</param>
        /// <returns>An array decompressed by the <see cref="System.IO.Compression::DeflateStream"/></returns>
        public static byte[] DecompressArray(byte[] data)
        {
            // Output is gathered in 256-byte chunks, then merged once the total size is known.
            var lBufferSize = 256;
            var lBuffer = new byte[lBufferSize];
            var lArrayList = new List<byte[]>();

            var lCount = 0;
            var lDataTotalSize = 0;

            var lMemStream = new MemoryStream(data);
            var lDefStream = new DeflateStream(lMemStream, CompressionMode.Decompress);

            //split all to a array list of the chunk size
            while ((lCount = lDefStream.Read(lBuffer, 0, lBufferSize)) > 0)
            {
                if (lCount == lBufferSize)
                {
                    // The list keeps this buffer itself, so a fresh one is needed for the next
                    // read.
                    lArrayList.Add(lBuffer);
                    lBuffer = new byte[lBufferSize];
                }
                else
                {
                    // A short read is copied to an array of exact size, so the merge copies only
                    // valid bytes, even mid-stream.
                    byte[] lTmpBuffer = new byte[lCount];
                    Array.Copy(lBuffer, 0, lTmpBuffer, 0, lCount);
                    lArrayList.Add(lTmpBuffer);
                }
                lDataTotalSize += lCount;
            }

            //merge all array back to one
            var lBufferFinal = new byte[lDataTotalSize];
            // lCount is reused as the write offset into the final array.
            lCount = 0;
            foreach (var lB in lArrayList)
            {
                byte[] lTmpBuffer = lB;
                Array.Copy(lTmpBuffer, 0, lBufferFinal, lCount, lTmpBuffer.Length);
                lCount += lTmpBuffer.Length;
            }
            return lBufferFinal;
        }
    }
}
