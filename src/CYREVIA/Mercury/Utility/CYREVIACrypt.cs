using System.Collections.Generic;

namespace CYREVIA.Mercury.Utility
{
    #region CYREVIA Crypt

    /// <summary>
    /// Class <b>CYREVIACrypt</b> Provides Algorithms for encryption and decryption of Binary data.
    /// </summary>
    public static class CYREVIACrypt
    {
        /// <summary>
        /// Count of slots filled by LoadKey, and the index the next LoadKey writes to.
        /// </summary>
        public static int KeysLoaded = 0;
        public static List<byte[]> Keys = new List<byte[]>(MaxKeys);
        public static int ActiveKey = (byte)0xFF;
        public const int MaxKeys = 10;

        /// <summary>
        /// Fills all MaxKeys slots with placeholders so LoadKey can assign by index. It must run
        /// before LoadKey. Each call appends another MaxKeys entries.
        /// </summary>
        public static void Initialize()
        {
            for (var i = 0; i < MaxKeys; i++)
            {
                byte[] key = {0, 0, 0, 0, 0, 0, 0, 0};
                Keys.Add(key);
            }
        }

        public static void LoadKey(byte[] key)
        {
            // Overwrites slots in order. An eleventh call goes past the filled slots and the List
            // indexer throws.
            Keys[KeysLoaded] = key;
            KeysLoaded++;
        }


        /// <summary>
        /// Encrypts a Byte Array.
        /// <remarks>
        /// Lenght of buffer MUST be Even
        /// </remarks>
        /// </summary>
        /// <param name="buffer">Pointer to the buffer to be encrypted.</param>
        /// <param name="lenght">Number of Bytes to encrypt</param>
        /// <param name="key"> Pointer to a 2 byte Key to encrypt</param>
        /// <returns>
        /// <i>Zero</i><br></br>
        /// No Error on encryption<br></br>
        /// <b>0xFFFF</b><br></br>
        /// Error! Buffer length Not Even.
        /// </returns>
        public static int Encrypt(ref byte[] buffer, int lenght, byte[] key)
        {
            if ((lenght%2) != 0)
                return 0xFFFF;

            byte[] tmpKey = {key[0], key[1]};

            // Each pair is XORed with the previous encrypted pair, and the first pair with the
            // key. Example: key {1,2}, data {5,6,7,8} gives {4,4,3,12}.
            for (var l = 0; l <= lenght - 2; l += 2)
            {
                buffer[l] ^= tmpKey[0];
                buffer[l + 1] ^= tmpKey[1];
                tmpKey[0] = buffer[l];
                tmpKey[1] = buffer[l + 1];
            }
            return 0;
        }

        /// <summary>
        /// Deccrypts a Byte Array.
        /// <remarks>
        /// Lenght of buffer MUST be Even
        /// </remarks>
        /// </summary>
        /// <param name="buffer">Pointer to the buffer to be decrypted.</param>
        /// <param name="lenght">Number of Bytes to decrypt</param>
        /// <param name="key"> Pointer to a 2 byte Key to decrypt</param>
        /// <returns>
        /// <i>Zero</i><br></br>
        /// No Error on decryption<br></br>
        /// <b>0xFFFF</b><br></br>
        /// Error! Buffer length Not Even.
        /// </returns>
        public static int Decrypt(ref byte[] buffer, int lenght, byte[] key)
        {
            // An odd length returns before any byte is touched.
            if ((lenght%2) != 0)
                return 0xFFFF;

            var tmpKey = new[] {key[0], key[1]};
            // Walks backward so every pair is undone while the encrypted pair before it is still
            // intact. For {4,4,3,12}, l=3 restores {7,8} from {4,4}.
            for (var l = lenght - 1; l > 2; l -= 2)
            {
                buffer[l] = (byte) (buffer[l] ^ buffer[l - 2]);
                buffer[l - 1] = (byte) (buffer[l - 1] ^ buffer[l - 3]);
            }

            // The first pair is the only one chained to the key rather than to data.
            buffer[0] ^= tmpKey[0];
            buffer[1] ^= tmpKey[1];
            return 0;
        }
    }

    #endregion
}
