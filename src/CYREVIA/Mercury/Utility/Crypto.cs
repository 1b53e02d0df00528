/*
 * Provides two reversible text transforms: Encode and Decode turn each character into a two-digit
 * hex pair by XOR with 170 and bit complement, while Encrypt and Decrypt run Rijndael in CBC mode
 * and pass ciphertext as Base64. The Rijndael key and IV both come from the "Chave" app setting,
 * which RetChave and RetIni split at the '|'. Every public method wraps any failure in a new
 * Exception that carries the cause as its inner exception.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace CYREVIA.Mercury.Utility
{
    #region Crypto 

    public class Crypto
    {
        private Crypto() {}

        public static string Decode(string password)
        {
            string decryptedPass = string.Empty;
            #region TryGetValue

            try
            {
                // Reads two hex digits at a time, so an odd-length input makes Substring throw;
                // "34" gives 0x34 ^ 0xAA = 0x9E, complemented to 0x61, which is 'a'.
                for (var i = 0; i < password.Length; i = i + 2)
                    decryptedPass += Convert.ToChar(~((Convert.ToUInt32(password.Substring(i, 2), 16) ^ 170U)) & 255);
                return decryptedPass;
            }
            catch (Exception _exc)
            {
                throw new Exception("Erro ao Efetuar Decode", _exc);
            }
            #endregion
        }

        public static string Encode(string password)
        {
            string encryptedPass = string.Empty;
            // Lowercasing comes before encoding, so Decode returns the lowercase form of the
            // original text.
            password = password.ToLower();

            #region TryGetValue

            try
            {
                for (var i = 0; i < password.Length; i++)
                {
                    // For 'a' (97): 97 ^ 170 = 203 (0xCB), complemented and masked to 0x34,
                    // written as "34"; the & 255 keeps only the low byte, so characters above 255
                    // do not round-trip.
                    encryptedPass += (~(password[i] ^ 170U) & 255).ToString("X2");
                }
                return encryptedPass;
            }
            catch (Exception _exc)
            {
                throw new Exception("Erro ao Efetuar Encode", _exc);
            }
            #endregion
        }

        #region Criptografar e Descriptografar Arquivos
		public static string Encrypt(string plainText)
		{
			#region TryGetValue

			try
			{
				//Configuro a Chave que será usada pelo serviço de criptografia
				byte[] keys = RetChave();
				string ini = RetIni();
				byte[] IV = Encoding.ASCII.GetBytes(ini);
				byte[] inputBytes = Encoding.UTF8.GetBytes(plainText);

				//Configuro o serviço de criptografia
				RijndaelManaged rm = new RijndaelManaged();
				rm.Mode = CipherMode.CBC;
				// The key is the 24 bytes from RetChave; with Rijndael's default 128-bit block the
				// IV from RetIni must be 16 bytes or CreateEncryptor throws.
				ICryptoTransform encryptor = rm.CreateEncryptor(keys, IV);

				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
				cs.Write(inputBytes, 0, inputBytes.Length);
				// FlushFinalBlock writes the last padded block, which must happen before
				// ms.ToArray reads the result.
				cs.FlushFinalBlock();
				byte[] outputBytes = ms.ToArray();

				ms.Close();
				cs.Close();

				//A biblioteca não aceita a conversão do byte criptografado para string
				//para isso existe o Convert.ToBase64String.
				return Convert.ToBase64String(outputBytes);
			}
			catch (Exception _exc)
			{
				throw new Exception("Erro ao Efetuar Encrypt", _exc);
			}
			#endregion
		}

        public static string Decrypt(string cipherText)
        {
			#region TryGetValue

			try
			{
				//Configuro a Chave e o IV que será usada pelo serviço de criptografia
				byte[] keys = RetChave();
				string ini = RetIni();
				byte[] IV = Encoding.ASCII.GetBytes(ini);
				byte[] inputBytes = Convert.FromBase64String(cipherText);

				//Configuro o serviço de criptografia
				RijndaelManaged rm = new RijndaelManaged();
				rm.Mode = CipherMode.CBC;
				ICryptoTransform decryptor = rm.CreateDecryptor(keys, IV);

				/*
				Módulo responsável por Descriptografar
				Carregamento de um String(byte) para MemoryStream
				*/
				MemoryStream ms = new MemoryStream(inputBytes);
				CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
				// Plaintext is never longer than its padded ciphertext, so the input length is
				// enough for the buffer, and the count read bounds the UTF-8 conversion.
				byte[] outputBytes = new byte[inputBytes.Length];
				int bytedecryptedCount = cs.Read(outputBytes, 0, outputBytes.Length);
				ms.Close();
				cs.Close();

				/*
				O UTF8 Codifica a Array do parâmetro que será descriptografada
				*/
				return Encoding.UTF8.GetString(outputBytes, 0, bytedecryptedCount);
			}
            catch (Exception _exc)
            {
                throw new Exception("Erro ao Efetuar Decrypt", _exc);
            }
            #endregion
        }

        private static string RetIni()
        {
            #region TryGetValue

            try
            {
                var chave = ConfigurationManager.AppSettings["Chave"];
                // The text after the first '|' is the IV; a setting without '|' makes index 1
                // throw.
                return chave.Split(Convert.ToChar("|"))[1];
            }
            catch (Exception _exc)
            {
                throw new Exception("Erro ao Efetuar RetIni", _exc);
            }
            #endregion
        }

        private static byte[] RetChave()
        {
            #region TryGetValue

            try
            {
                var chave = ConfigurationManager.AppSettings["Chave"];
                // The part before '|' must hold at least 24 comma-separated decimal values from 0
                // to 255, or the index or Convert.ToByte throws; any extra values are ignored.
                var keyString = chave.Split(Convert.ToChar("|"))[0];
                var keyStringArray = keyString.Split(Convert.ToChar(","));
                var keys = new byte[24];

                //Conversão de um array de String para um de Bytes
                for (var i = 0; i <= 23; i++)
                    keys[i] = Convert.ToByte(keyStringArray[i]);
                return keys;
            }
            catch (Exception _exc)
            {
                throw new Exception("Erro ao Efetuar RetChave", _exc);
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
