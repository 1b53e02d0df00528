using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace CYREVIA.Mercury.DataObjects {

    /// <summary>
    /// Encrypts and decrypts text with Rijndael, using a 256-bit key and a 128-bit block, both
    /// derived from a pass key.
    /// </summary>
    public static class Cryptography {
        /// <summary>
        /// Criptografar uma string para embimento a string de conexao passar pro arquivo de configuração
        /// </summary>
        /// <param name="pData">String a ser criptografada</param>
        /// <param name="pKey">chave para criptografar</param>
        /// <returns></returns>
        public static string EncryptString(string pData, string pKey) {
            //Codifica em UTF8
            byte[] lTextoPlano = Encoding.UTF8.GetBytes(pData);
            // Key and IV both come only from pKey, with the MD5 of pKey as the salt. The same text
            // and key therefore always give the same output, and DecryptString must repeat these
            // steps exactly.
            byte[] key = Encoding.UTF8.GetBytes(pKey);
            RijndaelManaged lAlgoritimo = new RijndaelManaged();
            var hashMd5 = new MD5CryptoServiceProvider();
            byte[] lChave = hashMd5.ComputeHash(key); //Deriva a chave KEY

            PasswordDeriveBytes lSal = new PasswordDeriveBytes(pKey, lChave);

            // The key is read before the IV from the same derivation stream. Changing this order
            // or either length changes both values, and existing ciphertexts no longer decrypt.
            lAlgoritimo.Key = lSal.GetBytes(32); // Cria a chave de criptografia
            lAlgoritimo.IV = lSal.GetBytes(16); // Cria o vetor de inicialização(IV)
            lAlgoritimo.BlockSize = 128; //Define o bloco do tamanho em bits (128 bits = 16 bytes)
            lAlgoritimo.Padding = PaddingMode.PKCS7;  //Define o preenchimento

            MemoryStream lMemoryStream = new MemoryStream(); //Memória stream é onde vai ser armazendo os dados criptografados

            var encriptador = lAlgoritimo.CreateEncryptor(lAlgoritimo.Key, lAlgoritimo.IV);
            var lCryptoStream = new CryptoStream(lMemoryStream, encriptador, CryptoStreamMode.Write);

            //Escreve os dados criptografados no MemorySream
            lCryptoStream.Write(lTextoPlano, 0, lTextoPlano.Length);
            lCryptoStream.FlushFinalBlock();
            // Returns Base64, but DecryptString takes raw bytes, so callers decode the Base64
            // first.
            return (Convert.ToBase64String(lMemoryStream.ToArray()));
        }

        /// <summary>
        /// Descriptografa uma string para embimento no arquivo de configuração
        /// </summary>
        /// <param name="pData">Criptografado</param>
        /// <param name="pKey">Chave utilizada para criptografar pData</param>
        /// <returns></returns>
        public static string DecryptString(byte[] pData, string pKey) {
            byte[] key = Encoding.UTF8.GetBytes(pKey);
            RijndaelManaged lAlgoritimo = new RijndaelManaged();
            var hashMd5 = new MD5CryptoServiceProvider();
            byte[] lChave = hashMd5.ComputeHash(key); //Deriva a chave KEY


            PasswordDeriveBytes lSal = new PasswordDeriveBytes(pKey, lChave);

            lAlgoritimo.Key = lSal.GetBytes(32); // Cria a chave de criptografia
            lAlgoritimo.IV = lSal.GetBytes(16); // Cria o vetor de inicialização(IV)
            lAlgoritimo.BlockSize = 128; //Define o bloco do tamanho em bits (128 bits = 16 bytes)
            lAlgoritimo.Padding = PaddingMode.PKCS7; //Define o preenchimento

            // A null pData throws. A wrong key or altered data fails at the padding check while
            // reading. The StreamReader reads UTF-8 by default, which matches the encoding used in
            // EncryptString.
            MemoryStream lMemoryStream = new MemoryStream(pData, 0, pData.Length); //Memória stream é onde vai ser armazendo os dados criptografados

            var decriptador = lAlgoritimo.CreateDecryptor(lAlgoritimo.Key, lAlgoritimo.IV);
            var lCryptoStream = new CryptoStream(lMemoryStream, decriptador, CryptoStreamMode.Read);
            var lReader = new StreamReader(lCryptoStream);

            return (lReader.ReadToEnd());
        }
    }
}
