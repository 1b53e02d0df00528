/*
 * Encrypts and decrypts byte arrays with single DES in CBC mode, using the key and IV the instance
 * holds. Each call builds a fresh algorithm object from the current Key and IniVector. Chaining
 * therefore restarts from the IV on every call, and the output is always the same length as the
 * input.
 */
using System.Security.Cryptography;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class DESCrypto
    {
        private const byte DES_KEY_SIZE = 8;          // Tamanho da Chave para DES
        private const byte DES_DATA_PACKAGE_SIZE = 8; // Tamanho do Pacote a ser processado

        private byte[] _Key = new byte[DES_KEY_SIZE];         //Chave
        private byte[] _IniVector = new byte[DES_KEY_SIZE];   //IV para corrente

        public DESCrypto()
        {
        }

        /// <summary>
        /// The caller's arrays are kept as the same references, so later changes to them affect
        /// later calls.
        /// </summary>
        public DESCrypto(byte[] pKey, byte[] pIniVector)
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
        /// Makes a single TransformBlock call and never calls TransformFinalBlock, so no padding is
        /// added. TransformBlock accepts only whole 8-byte blocks, so pData's length must be a
        /// multiple of 8.
        /// </summary>
        public void CryptData(byte[] pData, out byte[] pDataOut)
        {
            pDataOut = new byte[pData.Length];
            DES TCHCryptObject = CreateDESObject();

            TCHCryptObject.CreateEncryptor().TransformBlock(pData, 0, pData.Length, pDataOut, 0);
        }

        /// <summary>
        /// Same block rule as encryption: the output has the input's length and no padding is
        /// stripped.
        /// </summary>
        public void DeCryptData(byte[] pData, out byte[] pDataOut)
        {
            pDataOut = new byte[pData.Length];
            DES TCHCryptObject = CreateDESObject();

            TCHCryptObject.CreateDecryptor().TransformBlock(pData, 0, pData.Length, pDataOut, 0);
        }

        /// <summary>
        /// Key and IniVector must both be 8 bytes. KeySize is set before Key because changing
        /// KeySize clears any key already assigned.
        /// </summary>
        private DES CreateDESObject()
        {
            DES TCHCryptObject = DES.Create();

            TCHCryptObject.Mode = CipherMode.CBC;
            TCHCryptObject.Padding = PaddingMode.Zeros;
            TCHCryptObject.IV = _IniVector;
            TCHCryptObject.KeySize = DES_KEY_SIZE * 8;
            TCHCryptObject.Key = _Key;

            return TCHCryptObject;
        }
    }
}
