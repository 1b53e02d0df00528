namespace CYREVIA.MessageBroker.CoreCommon
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements a conversion between byte array and its string and hex representation.
    /// </summary>
    public sealed class StringHEX
    {
		/// <summary>
        /// Converts a string to an array of bytes, each character being cast to a byte.
		/// </summary>
		/// <param name="pValue">
		/// String whose characters are converted.
		/// </param>
		/// <returns>
		/// An array of bytes made by casting each character of <paramref name="pValue"/> to a byte.
		/// </returns>
        public static byte[] CastStringToByteArray(string pValue)
        {
            // Each character is cast to one byte, keeping only its low 8 bits, so characters above
            // U+00FF lose their high byte. This is not a text encoding.
            List<byte> lBytes = new List<byte>();

            foreach (char lCaracter in pValue.ToCharArray())
                lBytes.Add((byte)lCaracter);

            return lBytes.ToArray();
        }

		/// <summary>
        /// Converts a byte array to its ASCII string representation.
		/// </summary>
		/// <param name="pValue">
		/// Array of bytes to transform in string.
		/// </param>
		/// <returns>
		/// String made by interpreting each byte of <paramref name="pValue"/> as an ASCII character.
		/// </returns>
        public static string CastByteArrayToString(byte[] pValue)
        {
            var result = string.Empty;

            foreach (var index in pValue)
            {
                // Each byte becomes the character with the same code (0-255), so this reverses
                // CastStringToByteArray for characters up to U+00FF.
                result += (char)index;
            }

            return result;
        }

		/// <summary>
		/// Converts an hex string to byte array by splitting input string in 2 char tokens.
		/// </summary>
		/// <param name="hex">
		/// String representing a byte array by characters and every two of them by its hex value.
		/// </param>
		/// <returns>
		/// An array of bytes made by refactoring <paramref name="hex"/> as hex value.
		/// </returns>
        public static byte[] HexStringToByteArray(string hex)
        {
            // Parses two hex digits at each even position: "0A1F" gives {0x0A, 0x1F}. An empty
            // string gives an empty array. An odd length throws, because the last Substring runs
            // past the end.
            return Enumerable.Range(0, hex.Length)
                 .Where(x => x % 2 == 0)
                 .Select(x => System.Convert.ToByte(hex.Substring(x, 2), 16))
                 .ToArray();
        }
    }
}
