using System;
using System.IO;
using System.Security.Cryptography;
using CYREVIA.Mercury.DataObjects;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>DESCript: the card signature written on personalised cards.</summary>
    public class CardSignatureTests
    {
        [Fact]
        public void SignatureIsTheCardIdentityEncryptedUnderTheIssuerKeyAndHolderData()
        {
            string lSignature = DESCript.CalcCardSignature(7, 0x0102, 0, 0x0304, 0x05060708, 9, 19850312, 11, 12, 13, 0, 0);

            // 8 bytes as 16 upper-case hex digits, each byte zero padded.
            Assert.Matches("^[0-9A-F]{16}$", lSignature);

            byte[] lCipher = new byte[8];
            for (int i = 0; i < 8; i++)
                lCipher[i] = Convert.ToByte(lSignature.Substring(i * 2, 2), 16);

            // Key: the fixed bytes, the issuer and the system id; IV: check digit, birth date,
            // template id, template version and status (packed, little-endian).
            byte[] lKey = { 195, 5, 156, 178, 196, 7, 0x02, 0x01 };
            byte[] lIV = { 9, 0x48, 0xE4, 0x2E, 0x01, 11, 12, 13 };
            Assert.Equal(19850312, BitConverter.ToInt32(lIV, 1));

            DESCryptoServiceProvider lDes = new DESCryptoServiceProvider();
            lDes.Padding = PaddingMode.None;
            byte[] lPlain = lDes.CreateDecryptor(lKey, lIV).TransformFinalBlock(lCipher, 0, 8);

            // Issuer, card design and card serial number.
            Assert.Equal(new byte[] { 7, 0, 0x04, 0x03, 0x08, 0x07, 0x06, 0x05 }, lPlain);
        }
    }
}
