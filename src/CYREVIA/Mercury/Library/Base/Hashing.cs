using System;
using System.Security.Cryptography;
using System.Text;

namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// SHA-256 digests of text as lower-case hexadecimal (letters and digits only, so the result can
    /// name a file): Billet names its PDF files with it, TimeTableImportFile chains it over the lines
    /// of an imported file.
    /// </summary>
    public static class Hashing
    {
        public static string Sha256(string pText)
        {
            using (SHA256 lAlgorithm = SHA256.Create())
            {
                byte[] lHash = lAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(pText ?? string.Empty));
                StringBuilder lResult = new StringBuilder(lHash.Length * 2);
                foreach (byte lByte in lHash)
                    lResult.Append(lByte.ToString("x2"));
                return lResult.ToString();
            }
        }

        public static string HashString(string pText)
        {
            return Sha256(pText);
        }
    }
}
