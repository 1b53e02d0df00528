/*
 * Encrypts and decrypts byte arrays with triple DES in CBC mode, using the 16-byte key and 8-byte
 * IV stored on the instance. Every call creates a new algorithm object, so each buffer is chained
 * from the IV alone. The whole buffer goes through a single TransformBlock call, and the output is
 * the same length as the input.
 */
using System.Security.Cryptography;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class TripleDESCryptoX
    {
        private const byte TRIPLEDES_KEY_SIZE = 16;          // Tamanho da Chave para 3DES
        private const byte TRIPLEDES_DATA_PACKAGE_SIZE = 8;  // Tamanho do Pacote a ser processado

        private byte[] _Key = new byte[TRIPLEDES_KEY_SIZE];                 //Chave
        private byte[] _IniVector = new byte[TRIPLEDES_DATA_PACKAGE_SIZE];  //IV para corrente

        public TripleDESCryptoX()
        {
        }

        /// <summary>
        /// Stores the caller's arrays themselves; changing them afterwards changes the key or IV
        /// that later calls use.
        /// </summary>
        public TripleDESCryptoX(byte[] pKey, byte[] pIniVector)
        {
            _Key = pKey;
            _IniVector = pIniVector;
        }

        public byte[] Key
        {
            get => _Key;
            set => _Key = value;
        }

        public byte[] IniVector
        {
            get => _IniVector;
            set => _IniVector = value;
        }

        /// <summary>
        /// Input must be whole 8-byte blocks: TransformBlock rejects a partial block, and since
        /// TransformFinalBlock is never called, no zero padding is added.
        /// </summary>
        public void CryptData(byte[] pData, out byte[] pDataOut)
        {
            pDataOut = new byte[pData.Length];
            TripleDES TCHCryptObject = Create3DESObject();

            TCHCryptObject.CreateEncryptor().TransformBlock(pData, 0, pData.Length, pDataOut, 0);
        }

        public void DeCryptData(byte[] pData, out byte[] pDataOut)
        {
            pDataOut = new byte[pData.Length];
            TripleDES TCHCryptObject = Create3DESObject();

            TCHCryptObject.CreateDecryptor().TransformBlock(pData, 0, pData.Length, pDataOut, 0);
        }

        /// <summary>
        /// KeySize is assigned before Key because changing KeySize discards any existing key. Key
        /// must be 16 bytes and IniVector 8 bytes, or the setters throw.
        /// </summary>
        private TripleDES Create3DESObject()
        {
            TripleDES TCHCryptObject = TripleDES.Create();

            TCHCryptObject.Mode = CipherMode.CBC;
            TCHCryptObject.Padding = PaddingMode.Zeros;
            TCHCryptObject.IV = _IniVector;
            TCHCryptObject.KeySize = TRIPLEDES_KEY_SIZE * 8;
            TCHCryptObject.Key = _Key;

            return TCHCryptObject;
        }
    }
}
