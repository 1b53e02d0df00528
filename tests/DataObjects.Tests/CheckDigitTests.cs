using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.Base;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>Module 11 check digits (card numbers, bank "nosso número") and the hex text of keys.</summary>
    public class CheckDigitTests
    {
        [Fact]
        public void CardCheckDigitWeighsTwoToNineAndFoldsTenAndElevenToOne()
        {
            // 947 + issuer 01 + design 02 + serial 00000005: sum 160, 11 - 160 % 11 = 5.
            Assert.Equal(5, Module11.Execute("947010200000005"));
            Assert.Equal(1, Module11.Execute("947010200000002")); // remainder 0
            Assert.Equal(1, Module11.Execute("947010200000008")); // remainder 1
            Assert.Equal(0, Module11.Execute(null));
        }

        [Fact]
        public void BankDigitsFollowTheirBanksRules()
        {
            // Base 7 (carteira + nosso número, as the Bradesco file rewrite uses it): remainder 1
            // gives 10, written as "P"; remainder 0 gives 0.
            Assert.Equal(8, Module11.Module11Base7("1900000000002"));
            Assert.Equal(10, Module11.Module11Base7("0900000000002"));
            Assert.Equal(0, Module11.Module11Base7("0900000000007"));

            // Base 9: remainders 0 and 1 give 0, 10 gives 1.
            Assert.Equal(0, Module11.Module11Base9("00000014"));
            Assert.Equal(0, Module11.Module11Base9("00000006"));
            Assert.Equal(1, Module11.Module11Base9("00000005"));
            Assert.Equal(6, Module11.Module11Base9("123"));
        }

        [Fact]
        public void HexTextRoundTripsAndNamesGetACapital()
        {
            byte[] bytes = "0a1BfF".ToByteArrayFromHexString();
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0xFF }, bytes);
            Assert.Equal("0A1BFF", Hex.HexString(bytes));
            Assert.Equal(string.Empty, Hex.HexString(null));

            Assert.Equal("Ônibus urbano", "ônibus urbano".ToUpperFirstLetter());
            Assert.Equal(string.Empty, ((string)null).ToUpperFirstLetter());
        }
    }
}
