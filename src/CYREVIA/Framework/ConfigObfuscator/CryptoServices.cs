using System;
using CYREVIA.CryptHash.Crypt;

namespace CYREVIA.Framework.ConfigObfuscator
{
    /// <summary>
    /// This class provides simple cryptographic services 
    /// </summary>
    public static class CryptoServices
    {
        private static readonly Crypt _crypt;
        /// <summary>
        /// This is like a private key that will make this whole thing even more secured hopefully
        /// </summary>
        static string _key = "YOUR_CRYPT_KEY";
        /// <summary>
        /// The static constructor runs once, before the first Encrypt or Decrypt call.
        /// </summary>
        static CryptoServices()
        {
            // One shared instance serves every caller, so Encrypt and Decrypt use the same key.
            _crypt = new Crypt(default(CryptProvider));
            _crypt.Key = _key;
        }

        /// <summary>
        /// Encrypts string
        /// </summary>
        /// <param name="pPlainText">The string you want encrypted</param>
        /// <returns>Secured string</returns>
        public static string Encrypt(string pPlainText)
        {
            return _crypt.Encrypt(pPlainText);
        }

        /// <summary>
        /// Decrypts an encrypted string
        /// </summary>
        /// <param name="pEncryptedText">The encrypted string you want to decrypt</param>
        /// <returns>Decrypted string</returns>
        public static string Decrypt(string pEncryptedText)
        {
            // Any failure from the underlying decryptor is turned into a null result, and callers
            // check for null or empty to detect it.
            try
            {
            return _crypt.Decrypt(pEncryptedText);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
