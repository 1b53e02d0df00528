/*
 * Builds a 16-character hexadecimal card signature by packing card data, a key and an IV into
 * three 8-byte structures and encrypting them with DES. CalcCardSignature fills the structures
 * from its arguments. StructureToByteArray turns each structure into raw bytes, and the
 * three-argument Encrypt returns the ciphertext; the first 8 bytes of that ciphertext become the
 * hex string. The four-argument Encrypt works the same way but pads with zeros instead of the
 * provider's default padding.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.IO;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    public static class DESCript
    {
        /// <summary>
        /// With Pack = 1 there are no gaps, so the layout is 2 + 2 + 4 = 8 bytes, one DES block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPersDataCard
        {
            public UInt16 Issuer; /* Issuer (card) Id */
            public UInt16 CardDesign; /* Card Design Code */
            public Int32 CardSnr; /* Card NSeq (no criptografado) */
        };

        /// <summary>
        /// Packed to 1 + 4 + 1 + 1 + 1 = 8 bytes, which is the DES IV size, so any change to its
        /// fields changes the IV that Encrypt receives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPersIV
        {
            public byte CardDig; /* Card digit (no criptografado) */
            public Int32 BirthDate; /* DtNasc*/
            public byte TemplateID; /* Identificador de template */
            public byte TemplateVersion; /* Versao do template */
            public byte Status; /* Status de Personalizaoo */
        };

        /// <summary>
        /// Packed to 5 + 1 + 2 = 8 bytes, the DES key length, and the field order fixes which key
        /// byte each value lands in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPersKey
        {
            public byte lPos1;
            public byte lPos2;
            public byte lPos3;
            public byte lPos4;
            public byte lPos5;
            public byte IssId; /* Issuer (Card) Id */
            public UInt16 SysId; /* System (Card operating System) Id */
        }

        public static byte[] StructureToByteArray(object obj)
        {
            // Copies the struct through unmanaged memory, so the bytes follow the marshalled
            // layout and multi-byte fields come out in the machine's native byte order
            // (little-endian on x86 and x64).
            int number = Marshal.SizeOf(obj);
            byte[] arr = new byte[number];
            IntPtr ptr = Marshal.AllocHGlobal(number);
            Marshal.StructureToPtr(obj, ptr, true);
            Marshal.Copy(ptr, arr, 0, number);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        public static String CalcCardSignature
        (
            byte pIssId,
            ushort pSysId,
            int pCardSerial,
            ushort pCardDesign,
            int pCardSnr,
            byte pCardDig,
            int pBirthDate,
            byte pTemplateId,
            byte pTemplateVersion,
            byte pStatus,
            int pBatchId,
            int pUserId
        )
        {
            string mCardSignature = "";

            // The first five key bytes are fixed constants and only the issuer and system ids
            // vary, so two calls with the same IssId and SysId use the same key.
            TPersKey PersKey = new TPersKey();
            PersKey.lPos1 = 195;
            PersKey.lPos2 = 5;
            PersKey.lPos3 = 156;
            PersKey.lPos4 = 178;
            PersKey.lPos5 = 196;
            PersKey.IssId = pIssId;
            PersKey.SysId = pSysId;

            TPersIV PersIV = new TPersIV();
            PersIV.CardDig = pCardDig;
            PersIV.BirthDate = pBirthDate;
            PersIV.TemplateID = pTemplateId;
            PersIV.TemplateVersion = pTemplateVersion;
            PersIV.Status = pStatus;

            TPersDataCard dt = new TPersDataCard();
            dt.Issuer = pIssId;
            dt.CardDesign = pCardDesign;
            dt.CardSnr = pCardSnr;

            // With the default PKCS7 padding, the 8-byte card block encrypts to 16 bytes because a
            // full padding block follows the data; only the first 8 bytes are used below.
            byte[] data = Encrypt(StructureToByteArray(dt), StructureToByteArray(PersKey), StructureToByteArray(PersIV));
            for (int cnt = 0; cnt < 8; cnt++)
            {
                // ToString("X") drops leading zeros, so a byte such as 0x0A gives "A" and is
                // padded to "0A"; this way the 8 bytes always make 16 characters.
                if (data[cnt].ToString("X").Length == 1)
                    mCardSignature += ("0" + data[cnt].ToString("X"));
                else
                    mCardSignature += data[cnt].ToString("X");
            }

            return mCardSignature;
        }        

        public static Byte[] Encrypt(Byte[] pData, Byte[] pKey, Byte[] pIV)
        {

            MemoryStream MS = new MemoryStream(8);
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            CryptoStream CS = new CryptoStream(MS, DES.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);
            CS.Write(pData, 0, pData.Length);
            CS.FlushFinalBlock();
            Byte[] retorno = new Byte[MS.Position];
            MS.Position = 0;
            MS.Read(retorno, 0, retorno.Length);
            CS.Close();
            return retorno;
        }

        public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV, int pLength)
        {
            MemoryStream MS = new MemoryStream(pLength);
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            // Zero padding adds nothing when the input is already a multiple of 8 bytes, so an
            // 8-byte input returns 8 bytes; pLength only sets the stream's starting capacity.
            DES.Padding = PaddingMode.Zeros;
            CryptoStream CS = new CryptoStream(MS, DES.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);
            CS.Write(pData, 0, pData.Length);
            CS.FlushFinalBlock();
            Byte[] retorno = new Byte[MS.Position];
            MS.Position = 0;
            MS.Read(retorno, 0, retorno.Length);
            CS.Close();
            return retorno;
        }
    }
}
