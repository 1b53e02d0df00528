/*
 * Checks the MessageBroker core helpers on fixed inputs. They cover byte stream writing and
 * reading, CRC-16, DES and triple-DES test vectors, hex conversion, deflate compression with its
 * protocol header flag, packed structure marshalling, the write-behind log file and heartbeat
 * files. Each test builds its own data. The log and heartbeat tests write real files, under the
 * temp folder and the base directory.
 */
using System;
using System.IO;
using System.Text;
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;
using CYREVIA.MessageBroker.SAMCommon;
using Xunit;

namespace MessageBroker.Tests
{
    public class CoreCommonTests
    {
        static byte[] Hex(string s) { return StringHEX.HexStringToByteArray(s); }

        [Fact]
        public void ByteStream_WriterOutputReadsBackInOrder()
        {
            var w = new ByteStreamWritter();
            w.WriteByte(7); w.WriteInt16(-2); w.WriteUInt16(65000); w.WriteInt32(-70000);
            w.WriteUInt32(4000000000); w.WriteLong(-5L); w.WriteULong(ulong.MaxValue);
            w.WriteString("abc"); w.WriteBytes(new byte[] { 1, 2 });

            // The reader must return values in the order they were written. GetString is told the
            // byte count, 3 for "abc".
            var r = new ByteStreamReader(w.ToArray());
            Assert.Equal(7, r.GetByte()); Assert.Equal(-2, r.GetInt16()); Assert.Equal(65000, r.GetUInt16());
            Assert.Equal(-70000, r.GetInt32()); Assert.Equal(4000000000u, r.GetUInt32());
            Assert.Equal(-5L, r.GetInt64()); Assert.Equal(ulong.MaxValue, r.GetUInt64());
            Assert.Equal("abc", r.GetString(3)); Assert.Equal(new byte[] { 1, 2 }, r.ReadRemainingBytes());
        }

        [Fact]
        public void Crc16_MatchesArcCheckValueAndDetectsCorruption()
        {
            ushort crc = 0;
            // The CRC starts at 0 and is passed by ref, so the call updates it. 0xBB3D is the
            // standard CRC-16/ARC check value for the nine ASCII digits.
            CRC.GetCrc16(Encoding.ASCII.GetBytes("123456789"), 9, ref crc);
            Assert.Equal(0xBB3D, crc);

            var data = new byte[] { 0x10, 0x20, 0x30 };
            // AppendCRC replaces the array by ref with one that carries the checksum. CheckCRC is
            // then given the length of the original 3 data bytes.
            CRC.AppendCRC(ref data);
            Assert.True(CRC.CheckCRC(data, 3));
            // Flipping one bit of the data must make the check fail.
            data[1] ^= 0x01;
            Assert.False(CRC.CheckCRC(data, 3));
        }

        [Fact]
        public void Des_KnownVector()
        {
            // This key and plaintext are the well-known DES worked example, with an all-zero IV.
            var des = new DESCrypto(Hex("133457799BBCDFF1"), new byte[8]);
            byte[] enc, dec;
            des.CryptData(Hex("0123456789ABCDEF"), out enc);
            Assert.Equal("85E813540F0AB405", HexConverter.HexString(enc));
            des.DeCryptData(enc, out dec);
            Assert.Equal("0123456789ABCDEF", HexConverter.HexString(dec));
        }

        [Fact]
        public void TripleDes_CbcAndEcbKnownVectors()
        {
            byte[] key = Hex("0123456789ABCDEFFEDCBA9876543210"), plain = Hex("0123456789ABCDEF0011223344556677");
            byte[] enc, dec;

            var cbc = new TripleDESCrypto(key, new byte[8]);
            cbc.CryptData(plain, out enc);
            Assert.Equal("1A4D672DCA6CB335F0C9944497A221E5", HexConverter.HexString(enc));
            cbc.DeCryptData(enc, out dec);
            Assert.Equal(plain, dec);

            // Same key and zero IV as the CBC case. The first 8 ciphertext bytes agree
            // (1A4D672DCA6CB335) because CBC with a zero IV encrypts the first block just as ECB
            // does. The second blocks differ because CBC chains the first cipher block into the
            // second.
            var ecb = new TripleDESCryptoMF(key, new byte[8]);
            ecb.CryptData(plain, out enc);
            Assert.Equal("1A4D672DCA6CB33531A7364CAC91CA39", HexConverter.HexString(enc));
            ecb.DeCryptData(enc, out dec);
            Assert.Equal(plain, dec);
        }

        [Fact]
        public void HexConversions_RoundTripAndStopAtFirstInvalidPair()
        {
            Assert.Equal("00AB0F", HexConverter.HexString(new byte[] { 0x00, 0xAB, 0x0F }));
            Assert.Equal(new byte[] { 0x00, 0xAB, 0x0F }, HexConverter.StringToHex("00AB0F"));
            Assert.Equal(new byte[] { 0x0A, 0x1F }, StringHEX.HexStringToByteArray("0A1F"));
            Assert.Equal("A\u00e9", StringHEX.CastByteArrayToString(StringHEX.CastStringToByteArray("A\u00e9")));

            // Conversion stops at the first pair that is not hex, so "ZZ" and everything after it
            // are dropped.
            Assert.Equal(new byte[] { 0x12 }, HexConverter.StringToHex("12ZZ34"));
            // With an odd length, the lone trailing digit is dropped.
            Assert.Equal(new byte[] { 0x12 }, HexConverter.StringToHex("123"));
            Assert.Equal(string.Empty, HexConverter.HexString(null));
        }

        [Fact]
        public void Compression_DeflateRoundTrip()
        {
            var data = Encoding.ASCII.GetBytes(new string('x', 1000) + "end");
            var packed = Compression.CompressArray(data);
            // 1000 repeated 'x' plus "end" must shrink under deflate.
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, Compression.DecompressArray(packed));
        }

        [Fact]
        public void Compress_FlagsCompressedBodyAndHeaderRebuildRestoresIt()
        {
            var body = Encoding.ASCII.GetBytes(new string('y', 500));
            var header = new ProtocolHeader(new byte[] { 1, 0, 1, 0, 0, 0, 0 });

            byte[] packed;
            Compress.VerifyCompress(ref header, body, out packed);
            // Flags 2 marks the body as compressed.
            Assert.Equal(2, header.Flags);

            // The packed body goes after room left for the header, the layout DescompactData
            // reads.
            var message = new byte[header.GetSize() + packed.Length];
            Buffer.BlockCopy(packed, 0, message, header.GetSize(), packed.Length);
            var data = new byte[0];
            Assert.True(Compress.DescompactData(ref header, ref message, ref data));
            // After decompression, ContentLength holds the uncompressed size, 500.
            Assert.Equal(500u, header.ContentLength);
            Assert.Equal(body, new ByteStreamReader(message, header.GetSize()).ReadRemainingBytes());
        }

        [Fact]
        public void Compress_KeepsIncompressibleDataAndRejectsWrongDeclaredLength()
        {
            var small = new byte[] { 1, 2, 3 };
            byte[] result;
            Assert.False(Compress.VerifyCompress(small, out result));
            // Three bytes do not shrink, so the same array comes back, not a copy.
            Assert.Same(small, result);

            var packed = Compress.CompactData(new byte[100]);
            // The test treats the first byte as the declared length. 101 no longer matches the 100
            // bytes that were packed, so Decompress must throw.
            packed[0] = 101;
            Assert.Throws<InvalidDataException>(() => Compress.Decompress(packed));
        }

        [Fact]
        public void StructureMarshal_PackedStructRoundTrip()
        {
            var man = new TPurseMan { maxBall = 5000, maxDebit = 300, Valdate = new byte[] { 1, 2, 3 }, appCode = new byte[] { 4, 5 }, subAppCode = 6, sign = new byte[] { 7, 8, 9, 10 } };
            var bytes = StructureMarshal.FromStructure(man, 18);
            Assert.Equal(18, bytes.Length);
            // maxBall is the first field, so it sits at offset 0 as a little-endian Int32.
            Assert.Equal(5000, BitConverter.ToInt32(bytes, 0));

            var shifted = new byte[19];
            Buffer.BlockCopy(bytes, 0, shifted, 1, 18);
            // The bytes are shifted one place, and the last argument, 1, tells FromBytes where the
            // structure starts.
            var back = (TPurseMan)StructureMarshal.FromBytes(shifted, 18, typeof(TPurseMan), 1);
            Assert.Equal(300, back.maxDebit);
            Assert.Equal(new byte[] { 7, 8, 9, 10 }, back.sign);
        }

        [Fact]
        public void WriteBehindLog_WritesEscapedEntriesToItsFile()
        {
            // A new GUID folder per run keeps earlier log files out of the check.
            var file = Path.Combine(Path.GetTempPath(), "mb-tests", Guid.NewGuid().ToString("N"), "test.log");
            using (var log = new WriteBehindLog(file, 60000))
                log.WriteLine("a<b");

            var text = File.ReadAllText(file);
            Assert.Contains("Arquivo de log aberto.", text);
            // The entry is escaped, so "<" appears as &lt; inside its log element.
            Assert.Contains(">a&lt;b</log>", text);
        }

        [Fact]
        public void HeartBeat_AppendsBinaryTimestampsToTodaysFile()
        {
            var name = "hb" + Guid.NewGuid().ToString("N");
            var hb = new HeartBeat(name);
            Assert.True(hb.Start());
            Assert.True(hb.Beat());

            // BaseDirectory ends with a separator, so GetDirectoryName only strips it; e.g.
            // "/app/bin/" gives "/app/bin", and the file lies under the base directory itself.
            var file = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), "Databases", "Heartbeat", name, DateTime.Now.ToString("yyyy-MM-dd") + ".heartbeats");
            var bytes = File.ReadAllBytes(file);
            // Two 8-byte Int64 timestamps, one written by Start and one by Beat.
            Assert.Equal(16, bytes.Length);
            // The first stored timestamp is DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, DateTime.FromBinary(BitConverter.ToInt64(bytes, 0)));
        }
    }
}
