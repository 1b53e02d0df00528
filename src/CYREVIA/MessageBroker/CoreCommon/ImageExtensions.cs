/*
 * Encodes an Image in the given format into a new byte array. It saves the image to a memory
 * stream and copies out the bytes before the stream is disposed.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public static class ImageExtensions
    {
        public static byte[] ToByteArray(this Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);

                return ms.ToArray();
            }
        }
    }
}
