/*
 * Derives a hex card signature by DES-encrypting packed card fields. Three eight-byte structs hold
 * the data block, key and IV. StructureToByteArray turns each into bytes, and CalcCardSignature
 * encrypts them with the PKCS7 Encrypt overload and hex-formats the first eight output bytes. The
 * zero-padding overload is not on that path.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.IO;
using CYREVIA.Framework.DataBase;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects
{
    public static class DESCript
    {
        #region tipos

        /// <summary>
        /// Packs to eight bytes (5 + 1 + 2), the DES key length; any other size makes
        /// CreateEncryptor throw.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPersKey
        {
            public byte lPos1;
            public byte lPos2;
            public byte lPos3;
            public byte lPos4;
            public byte lPos5;
            public byte IssId;
            public ushort SysId;
        }

        /// <summary>
        /// Pack = 1 keeps this at eight bytes (1 + 4 + 1 + 1 + 1), the DES block size an IV needs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPersIV
        {
            public byte CardDig;
            public int BirthDate;
            public byte TemplateID;
            public byte TemplateVersion;
            public byte Status;
        }

        /// <summary>
        /// Eight bytes (2 + 2 + 4), so it encrypts as exactly one DES block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPersDataCard
        {
            public ushort Issuer;
            public ushort CardDesign;
            public int CardSnr;
        }

        #endregion
        #region métodos público

        /// <summary>
        /// Copies the struct's marshalled layout through temporary unmanaged memory, so multi-byte
        /// fields come out in the machine's native byte order.
        /// </summary>
        public static byte[] StructureToByteArray(object
            obj)
        {
            int len = Marshal.SizeOf(obj);
            byte[] arr = new byte[len];
            IntPtr ptr = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(obj, ptr, true);
            Marshal.Copy(ptr, arr, 0, len);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        public static string CalcCardSignature(byte pIssId, ushort pSysId, int pCardSerial, ushort pCardDesign,
            int pCardSnr, byte pCardDig, int pBirthDate, byte pTemplateId, byte pTemplateVersion, byte pStatus, int
            pBatchId, int pUserId)
        {
            string _sigCard = "";

            TPersKey ivKey = new TPersKey();

            ivKey.lPos1 = 195;
            ivKey.lPos2 = 5;
            ivKey.lPos3 = 156;
            ivKey.lPos4 = 178;
            ivKey.lPos5 = 196;

            ivKey.IssId = pIssId;
            ivKey.SysId = pSysId;

            TPersIV ivData = new TPersIV();
            ivData.CardDig = pCardDig;
            ivData.BirthDate = pBirthDate;
            ivData.TemplateID = pTemplateId;
            ivData.TemplateVersion = pTemplateVersion;
            ivData.Status = pStatus;

            TPersDataCard ivCard = new TPersDataCard();
            ivCard.Issuer = pIssId;
            ivCard.CardDesign = pCardDesign;
            ivCard.CardSnr = pCardSnr;

            // PKCS7 padding turns this eight-byte block into sixteen ciphertext bytes, and only
            // the first eight are kept below.
            byte[] keyCard = Encrypt(StructureToByteArray(ivCard), StructureToByteArray(ivKey), StructureToByteArray(ivData));

            for (int cont = 0; cont < 8; cont++)
            {
                // Pads single-digit bytes, e.g. 0x0A gives "0A" not "A", so the result is always
                // 16 characters.
                if (keyCard[cont].ToString("X").Length == 1)
                    _sigCard = _sigCard + "0" + keyCard[cont].ToString("X");
                else
                    _sigCard += keyCard[cont].ToString("X");
            }

            return _sigCard;
        }

        /// <summary>
        /// Uses the provider's default CBC mode and PKCS7 padding, which always adds 1 to 8 bytes,
        /// e.g. 5 bytes give 8 and 8 give 16; key and IV must each be eight bytes.
        /// </summary>
        public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV)
        {
            MemoryStream memoryStream = new MemoryStream(8);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);
            cryptoStream.Write(pData, 0, pData.Length);
            cryptoStream.FlushFinalBlock();

            byte[] cipherText = new byte[(int)memoryStream.Position];
            memoryStream.Position = 0;
            memoryStream.Read(cipherText, 0, cipherText.Length);
            // Closed only after reading, because closing the CryptoStream also closes the
            // MemoryStream.
            cryptoStream.Close();
            return cipherText;
        }

        /// <summary>
        /// Zero padding adds nothing to whole blocks, e.g. 10 bytes give 16 and 8 give 8; pLength
        /// only sets the stream's initial capacity.
        /// </summary>
        public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV, int pLength)
        {
            MemoryStream memoryStream = new MemoryStream(pLength);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Padding = PaddingMode.Zeros;
            CryptoStream cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);
            cryptoStream.Write(pData, 0, pData.Length);
            cryptoStream.FlushFinalBlock();

            byte[] cipherText = new byte[(int)memoryStream.Position];
            memoryStream.Position = 0;
            memoryStream.Read(cipherText, 0, cipherText.Length);
            cryptoStream.Close();
            return cipherText;
        }
        #endregion
    }
}
