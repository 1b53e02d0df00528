using System;

namespace CYREVIA.Mercury.DataObjects.Base
{
    public static class StringExtension
    {
        public static string ToUpperFirstLetter(this string source)
        {
            // Null or empty input gives an empty string, never null.
            if (string.IsNullOrEmpty(source))
                return string.Empty;
            // convert to char array of the string
            char[] letters = source.ToCharArray();
            // upper case the first char
            letters[0] = char.ToUpper(letters[0]);
            // return the array made of the new char array
            return new string(letters);
        }

        /// <summary>
        /// Expects an even number of hex digits: "0AFF" gives {0x0A, 0xFF}. With an odd length the
        /// last Substring throws, and null input throws at once.
        /// </summary>
        public static byte[] ToByteArrayFromHexString(this string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

    }
}
