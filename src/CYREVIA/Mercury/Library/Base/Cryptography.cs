/*
 * Encrypts and decrypts strings with Rijndael in 128-bit blocks, deriving both the key and the IV
 * from one password string. EncryptString returns Base64 text. DecryptString takes raw bytes, so
 * callers must Base64-decode first. Both methods must derive the key material the same way,
 * because the password is the only thing linking them.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace CYREVIA.Mercury.Library.Base
{
    public static class Cryptography
    {
        public static string EncryptString(string pData, string pKey)
        {
            byte[] UTF8Data = UTF8Encoding.UTF8.GetBytes(pData);
            byte[] UTF8Key = UTF8Encoding.UTF8.GetBytes(pKey);

            //Set up the encryption objects
            RijndaelManaged AESAlgorithm = new RijndaelManaged();
            // The salt is the MD5 hash of the password's UTF-8 bytes, so the same password always
            // yields the same key and IV, and the same text encrypted twice gives the same output.
            PasswordDeriveBytes PDB = new PasswordDeriveBytes(pKey, new MD5CryptoServiceProvider().ComputeHash(UTF8Key));
            // The 32-byte key is drawn before the 16-byte IV from one derivation stream;
            // DecryptString must draw them in the same order, or the two sides get different
            // material.
            AESAlgorithm.Key = PDB.GetBytes(32);
            AESAlgorithm.IV = PDB.GetBytes(16);
            AESAlgorithm.BlockSize = 128;
            AESAlgorithm.Padding = PaddingMode.PKCS7;
            MemoryStream MemStream = new MemoryStream();

            //Perform the encryption
            CryptoStream CryptStream = new CryptoStream(
                                           MemStream,
                                           AESAlgorithm.CreateEncryptor(AESAlgorithm.Key, AESAlgorithm.IV),
                                           CryptoStreamMode.Write);

            CryptStream.Write(UTF8Data, 0, UTF8Data.Length);
            // Writes the final padded block. For example, 5 input bytes pad to one 16-byte block,
            // which is 24 Base64 characters, and 16 input bytes pad to 32 bytes, which is 44
            // characters.
            CryptStream.FlushFinalBlock();

            return Convert.ToBase64String(MemStream.ToArray());
        }
         
        public static string DecryptString(byte[] pData, string pKey)
        {
            byte[] UTF8Key = UTF8Encoding.UTF8.GetBytes(pKey);

            //Set up the decryption objects
            RijndaelManaged AESAlgorithm = new RijndaelManaged();
            PasswordDeriveBytes PDB = new PasswordDeriveBytes(pKey, new MD5CryptoServiceProvider().ComputeHash(UTF8Key));
            AESAlgorithm.Key = PDB.GetBytes(32);
            AESAlgorithm.IV = PDB.GetBytes(16);
            AESAlgorithm.BlockSize = 128;
            AESAlgorithm.Padding = PaddingMode.PKCS7;

            MemoryStream MemStream = new MemoryStream(pData, 0, pData.Length);

            //Perform the decryption
            CryptoStream DecStream = new CryptoStream(
                                           MemStream,
                                           AESAlgorithm.CreateDecryptor(AESAlgorithm.Key, AESAlgorithm.IV),
                                           CryptoStreamMode.Read);

            // StreamReader defaults to UTF-8, which matches the encoding used when encrypting.
            StreamReader sr = new StreamReader(DecStream);

            return sr.ReadToEnd();
        }
    }
}
