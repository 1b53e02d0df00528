/*
 * Unit tests for the framework utilities that need no database. They cover password and
 * connection-string encoding, symmetric encryption and hashing, encrypted config files,
 * fixed-width line parsing and generation, formatting web controls, the Module11 check digit, the
 * translator's language file, one-page copies of a DataView, and byte compression. Each class
 * stands alone. Only the config and translator tests touch the file system, writing a temporary
 * file or a language file beside the translator's default config.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using CYREVIA.CryptHash.Crypt;
using CYREVIA.CryptHash.Hash;
using CYREVIA.CryptHash.Password;
using CYREVIA.Framework.ConfigObfuscator;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.IO.Parser;
using CYREVIA.Framework.Math;
using CYREVIA.Framework.WebControls;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Utility;
using Xunit;

namespace CYREVIA.Framework.Tests
{
    public class CryptHashTests
    {
        [Fact]
        public void ConnectionStringPasswordIsEncodedAndDecodedBack()
        {
            // Only the Password value is replaced, by its EncodePassword form, and the rest of the
            // connection string is kept.
            string encoded = Password.EncodeConnectionString("Data Source=db;User Id=app;Password=secret1");
            Assert.DoesNotContain("secret1", encoded);
            Assert.Contains("Password=" + Password.EncodePassword("secret1"), encoded);
            // The round trip is checked with upper-case text; a string that is not a valid
            // encoding decodes to an empty string instead of throwing.
            Assert.Equal("SECRET1", Password.DecodePassword(Password.EncodePassword("SECRET1")));
            Assert.Equal(string.Empty, Password.DecodePassword("ZZ"));
        }

        [Theory]
        [InlineData(CryptProvider.Rijndael)]
        [InlineData(CryptProvider.TripleDES)]
        public void CryptRoundTripsWithItsKey(CryptProvider provider)
        {
            Crypt crypt = new Crypt(provider) { Key = "test key" };
            string cipher = crypt.Encrypt("card 1234");
            Assert.NotEqual("card 1234", cipher);
            // A new Crypt with the same key decrypts, so nothing but the provider and key is
            // needed; a different key must not give the text back.
            Assert.Equal("card 1234", new Crypt(provider) { Key = "test key" }.Decrypt(cipher));
            Assert.NotEqual("card 1234", new Crypt(provider) { Key = "other key" }.Decrypt(cipher));
        }

        [Fact]
        public void HashIsStableAndDiffersByText()
        {
            Hash hash = new Hash();
            // Two instances give the same hash, so the result depends only on the text, and one
            // changed letter changes it.
            Assert.Equal(hash.GetHash("abc"), new Hash().GetHash("abc"));
            Assert.NotEqual(hash.GetHash("abc"), hash.GetHash("abd"));
        }

        [Fact]
        public void EncryptedConfigKeepsValuesThatHoldAnEqualsSign()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<config><conn>Data Source=db;Token=YWJj==;Password=secret1;</conn></config>");
            // Only the password part of the node's text is encrypted; the Token value, which
            // itself holds equals signs, must survive unsplit.
            ConfigServices.SaveEncryptedConfig(file, "/config/conn", "password");
            Assert.Contains("Token=YWJj==;", ConfigServices.ReadConfig(file, "/config/conn"));
            // The decrypted string carries the key as passed to the call, in lower case, and keeps
            // the trailing semicolon.
            Assert.Equal("Data Source=db;Token=YWJj==;password=secret1;", ConfigServices.ReadEncryptedConfig(file, "/config/conn", "password"));
            File.Delete(file);
        }
    }

    public class ParserTests
    {
        [Fact]
        public void TokenSequenceReadsColumnsByKey()
        {
            // Widths 3 and 2 split a line into a at columns 0 to 2 and b at 3 to 4, so XYZ12 gives
            // XYZ and 12.
            TokenSequence sequence = new TokenSequence { new Token("a", 3), new Token("b", 2) };
            sequence.SetLine("XYZ12");
            Assert.Equal("12", sequence["b"]);
            // Keys match without regard to case, while an unknown key throws a plain Exception.
            Assert.Equal("XYZ", sequence["A"]);
            Assert.Throws<Exception>(() => sequence["c"]);
            sequence.SetLine("XYZ1");
            // XYZ1 is one character short for b, which gives IndexOutOfRangeException instead of a
            // shorter value.
            Assert.Throws<IndexOutOfRangeException>(() => sequence["b"]);
        }

        [Fact]
        public void FileLineIsEmptyOnlyWhenBlank()
        {
            MemoryFile file = new MemoryFile(new MemoryStream(Encoding.UTF8.GetBytes("HEADER\n   \n")));
            // A line of spaces counts as empty; a line with text does not.
            Assert.False(file.Lines[0].IsEmpty);
            Assert.True(file.Lines[1].IsEmpty);
        }

        [Fact]
        public void TokenGenPadsEachItem()
        {
            TokenGenFileLine line = new TokenGenFileLine();
            // 42 is padded with zeros on the left to width 5, giving 00042, and ab with spaces on
            // the right to width 4; the line joins both.
            line.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.ZerosLeft, "42"));
            line.AddTokenGenLineItem(new TokenGenLineItem(4, TokenGenLineItemComplement.EmptyRight, "ab"));
            TokenGenFile file = new TokenGenFile();
            file.AddTokenGelFileLine(line);
            Assert.Equal("00042ab  ", file.ReturnLines()[0]);
        }
    }

    public class WebControlsTests
    {
        [Fact]
        public void DocumentAndPhoneControlsFormatTheirText()
        {
            // Each control needs its exact digit count: 11, 14 and 8 digits are punctuated, while
            // 4 digits give an empty text. The phone control takes 10 or 9 digits, splitting the
            // last 8 or 7 as 4-4 or 3-4 after the area code.
            Assert.Equal("123.456.789-09", new CWECPF { Text = "12345678909" }.FormattedText);
            Assert.Equal("", new CWECPF { Text = "1234" }.FormattedText);
            Assert.Equal("12.345.678/0001-95", new CWECNPJ { Text = "12345678000195" }.FormattedText);
            Assert.Equal("01310-100", new CWECEP { Text = "01310100" }.FormattedText);
            Assert.Equal("(0XX11)3456-7890", new CWETelefone { Text = "1134567890" }.FormattedText);
            Assert.Equal("(0XX11)345-6789", new CWETelefone { Text = "113456789" }.FormattedText);
        }

        [Fact]
        public void DateControlKeepsDatesAsText()
        {
            CWEData control = new CWEData();
            // 29 February checks that a leap-day date survives the round trip through the
            // control's text.
            control.Date = new DateTime(2024, 2, 29);
            Assert.Equal(new DateTime(2024, 2, 29), control.Date);
            control.Date = new DateTime(1900, 1, 1);
            // 1 January 1900 is shown as an empty text.
            Assert.Equal("", control.Text);
        }
    }

    public class MathTests
    {
        [Theory]
        [InlineData("123", 6)]
        [InlineData("", 1)]
        [InlineData(null, 0)]
        public void Module11GivesTheCheckDigit(string number, int digit)
        {
            // The empty string and null give different digits, 1 and 0.
            Assert.Equal(digit, Module11.Execute(number));
        }
    }

    public class GlobalTranslatorTests
    {
        [Fact]
        public void TranslatorReadsItsLanguageFile()
        {
            // The language file is written into the directory of Default_XML_Config, created if
            // missing, under the name the English setting reads.
            string dir = Path.GetDirectoryName(GlobalTranslator.Default_XML_Config);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "FieldsTrans_English.xml"),
                "<FieldsValues><Field Name=\"lblName\" Value=\"Name\" /><Field Name=\"lblHide\" Value=\"[---NULL_CYREVIA_VALUE---]\" /></FieldsValues>");
            // The constructor loads the file; Find_Key and AllowGlobalization are static and read
            // what it loaded.
            new GlobalTranslator(GlobalizationType.English, true);
            Assert.Equal("Name", GlobalTranslator.Find_Key("lblName"));
            // An unknown key comes back wrapped in the marker shown, not as null.
            Assert.Equal("[--- lblOther ---]", GlobalTranslator.Find_Key("lblOther"));
            // A field whose value is the null marker turns globalization off for that key.
            Assert.False(GlobalTranslator.AllowGlobalization("lblHide"));
        }
    }

    public class DataPagingTests
    {
        [Fact]
        public void DataCopiesOnePageOfTheView()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            for (int i = 1; i <= 25; i++) table.Rows.Add(i);
            // With 25 rows sorted by ID descending and ten rows a page, page 3 holds the last five
            // positions, IDs 5 down to 1.
            Data data = new Data(new DataView(table, "", "ID DESC", DataViewRowState.CurrentRows), 3, 3, 25, 10);
            Assert.Equal(5, data.dataTable.Rows.Count);
            Assert.Equal(5, data.dataTable.Rows[0]["ID"]);
            Assert.Equal(3, data.paging.atualpagenumber);
        }
    }

    public class UtilityTests
    {
        [Fact]
        public void CompressShrinksRepetitiveDataOnly()
        {
            byte[] repetitive = Encoding.ASCII.GetBytes(new string('A', 1000));
            Assert.True(Compress.VerifyCompress(repetitive, out byte[] packed));
            Assert.True(packed.Length < repetitive.Length);
            // The first four bytes of the packed data hold the original length, 1000.
            Assert.Equal(1000, BitConverter.ToInt32(packed, 0));
            byte[] tiny = { 1, 2, 3 };
            Assert.False(Compress.VerifyCompress(tiny, out byte[] same));
            // Input too small to shrink returns false and hands back the same array, not a copy.
            Assert.Same(tiny, same);
        }

        [Fact]
        public void CryptoEncodeIsDecodedBackInLowerCase()
        {
            string stored = Crypto.Encode("Admin123");
            // The encoded form is 16 characters long, and decoding gives the text in lower case,
            // so the original case is lost.
            Assert.Equal(16, stored.Length);
            Assert.Equal("admin123", Crypto.Decode(stored));
        }
    }
}
