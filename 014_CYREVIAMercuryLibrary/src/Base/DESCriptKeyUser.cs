/*
 * Turns four user identifiers into a 16-character hexadecimal code by packing them into an 8-byte
 * structure and DES-encrypting that block. CalcKeyUser fills a key from a random generator and
 * converts the identifier, key and IV structures to bytes through StructureToByteArray. It then
 * passes them to the first Encrypt overload and hex-formats the first 8 bytes of the result.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;

namespace CYREVIA.Mercury.Library.Base
{
    public static class DESCriptKeyUser
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TKey
        {
            public byte lPos1;
            public byte lPos2;
            public byte lPos3;
            public byte lPos4;
            public byte lPos5;
            public byte lPos6;
            public byte lPos7;
            public byte lPos8;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIV
        {
            public byte lPos1;
            public byte lPos2;
            public byte lPos3;
            public byte lPos4;
            public byte lPos5;
            public byte lPos6;
            public byte lPos7;
            public byte lPos8;
        }

        /// <summary>
        /// Pack = 1 removes gaps, so the fields take 2 + 1 + 4 + 1 = 8 bytes, exactly one DES
        /// block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TKeyUser
        {
            public ushort Sys_Id;
            public byte Iss_id;
            public Int32 Usr_id;
            public byte UsrDoc_SeqNbr;
        }

        /// <summary>
        /// Marshals the boxed structure into a temporary native buffer of Marshal.SizeOf bytes,
        /// copies that buffer into a new array and frees it; multi-byte fields come out in the
        /// machine's native byte order.
        /// </summary>
        public static byte[] StructureToByteArray(object obj)
        {
            int len = Marshal.SizeOf(obj);
            byte[] arrView = new byte[len];
            IntPtr ptr = Marshal.AllocHGlobal(len);

            Marshal.StructureToPtr(obj, ptr, true);
            Marshal.Copy(ptr, arrView, 0, len);
            Marshal.FreeHGlobal(ptr);
            
            return arrView;
        }

        public static string CalcKeyUser(ushort pSys_Id, byte pIss_id, Int32 pUsr_id, byte pUsrDoc_SeqNbr)
        {
            string lRet = "";
            TKey lKey = new TKey();
            byte[] lRandom = new byte[8];
            // A fresh random key is drawn on every call, so the same identifiers give a different
            // result each time.
            using (RandomNumberGenerator lRng = RandomNumberGenerator.Create()) lRng.GetBytes(lRandom);
            lKey.lPos1 = lRandom[0];
            lKey.lPos2 = lRandom[1];
            lKey.lPos3 = lRandom[2];
            lKey.lPos4 = lRandom[3];
            lKey.lPos5 = lRandom[4];
            lKey.lPos6 = lRandom[5];
            lKey.lPos7 = lRandom[6];
            lKey.lPos8 = lRandom[7];
            
            TIV lIV = new TIV();

            // Default padding adds a whole extra block to the 8-byte input, so lData holds 16
            // bytes; only the first 8 are used below.
            byte[] lData = Encrypt(StructureToByteArray(new TKeyUser()
            {
                Sys_Id = pSys_Id,
                Iss_id = pIss_id,
                Usr_id = pUsr_id,
                UsrDoc_SeqNbr = pUsrDoc_SeqNbr
            }), StructureToByteArray(lKey), StructureToByteArray(lIV));

            for (int i = 0; i < 8; i++)
            {
                // Single-digit hex values get a leading zero so each byte yields two characters,
                // e.g. 0x0A becomes "0A", giving 16 characters in all.
                if (lData[i].ToString("X").Length == 1)
                    lRet = lRet + "0" + lData[i].ToString("X");
                else
                    lRet = lRet + lData[i].ToString("X");
            }
            return lRet;
        }

        public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV)
        {
            MemoryStream msKey = new MemoryStream(8);

            DESCryptoServiceProvider _DESCrypto = new DESCryptoServiceProvider();

            CryptoStream csKey = new CryptoStream(
                                                  msKey,
                                                  _DESCrypto.CreateEncryptor(pKey, pIV),
                                                  CryptoStreamMode.Write
                                                 );

            csKey.Write(pData, 0, pData.Length);
            // Writes the final padded block; without it the last bytes would not reach msKey.
            csKey.FlushFinalBlock();

            // Position equals the number of ciphertext bytes written, so the stream is rewound and
            // read back before csKey.Close, which also closes msKey.
            byte[] ret = new byte[msKey.Position];
            msKey.Position = 0;
            msKey.Read(ret, 0, ret.Length);

            csKey.Close();

            return ret;
        }

        /// <summary>
        /// Same as the overload above but with zero padding: input is filled with zero bytes up to
        /// a multiple of 8, and no block is added when it already is one, so 5 bytes give 8 and 8
        /// give 8. pLength only sets the stream's starting capacity.
        /// </summary>
        public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV, Int32 pLength)
        {
            MemoryStream msKey = new MemoryStream(pLength);

            DESCryptoServiceProvider _DESCrypto = new DESCryptoServiceProvider();
            _DESCrypto.Padding = PaddingMode.Zeros;
                        
            CryptoStream csKey = new CryptoStream(
                                                  msKey,
                                                  _DESCrypto.CreateEncryptor(pKey, pIV),
                                                  CryptoStreamMode.Write
                                                 );

            csKey.Write(pData, 0, pData.Length);
            csKey.FlushFinalBlock();
            
            byte[] ret = new byte[msKey.Position];
            msKey.Position = 0;
            msKey.Read(ret, 0, ret.Length);

            csKey.Close();

            return ret;
        }
    }
}
