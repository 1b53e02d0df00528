/*
 * Unit tests for the broker's message codecs. Some tests write an XML layout to a temporary file
 * and let AutoDefProcessMessage or WifiXMLMessage decode raw bytes by it. Others build binary
 * bodies with ByteStreamWritter, parse them with the request and result types, and serialize them
 * back with ToArray. CardSAM is driven through a fake ExecuteAPDUDelegate, so the APDUs it builds
 * can be inspected. The helpers Header, CryptogramRequestBytes and CreditBlock supply shared
 * input, and Foreign.Built is static state read only by the deserialization test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.MercuryStructs;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;
using CYREVIA.MessageBroker.SAMCommon;
using Xunit;

namespace MessageBroker.Tests
{
    public class MessageTests
    {
        // Protocol header: Version 1, Flags 0, ContentVersion, ContentLength (4 bytes).
        static ProtocolHeader Header(byte contentVersion)
        {
            // ContentLength stays zero here, so tests that use this helper change only the content
            // version byte that picks the body layout.
            return new ProtocolHeader(new byte[] { 1, 0, contentVersion, 0, 0, 0, 0 });
        }

        [Fact]
        public void AutoDefProcessMessage_DecodesHeaderAndRequestByTheConfiguredLayout()
        {
            // A GUID in the file name gives each run its own config file, so tests running in
            // parallel never read each other's layout.
            var config = Path.Combine(Path.GetTempPath(), "mb-autodef-" + Guid.NewGuid().ToString("N") + ".xml");
            // The header takes 1+1+1+4 = 7 bytes. Recharge has two request layouts: version 1 is
            // CardId plus a 2-byte Amount (6 bytes), and version 2 is CardId plus a 3-character
            // Code (7 bytes). The rule copies CardId into the input parameter P_CARD.
            File.WriteAllText(config,
                "<MessageConfiguration><Messages>" +
                "<ProtocolHeader><F name='Version' type='System.Byte'/><F name='Flags' type='System.Byte'/>" +
                "<F name='ContentVersion' type='System.Byte'/><F name='ContentLength' type='System.UInt32'/></ProtocolHeader>" +
                "<MessageCode name='Recharge'>" +
                "<RequestStruct version='1'><F name='CardId' type='System.UInt32'/><F name='Amount' type='System.UInt16'/></RequestStruct>" +
                "<RequestStruct version='2'><F name='CardId' type='System.UInt32'/><F name='Code' type='System.String' size='3'/></RequestStruct>" +
                "<DBProcessRules name='PR_RECHARGE'><P name='P_CARD' type='System.UInt32' orig='RequestStruct' direction='input'>CardId</P></DBProcessRules>" +
                "</MessageCode></Messages></MessageConfiguration>");

            var w = new ByteStreamWritter();
            // Content version 2 and content length 7 match the version 2 layout: 4 bytes of CardId
            // plus 3 bytes of Code.
            w.WriteByte(1); w.WriteByte(0); w.WriteByte(2); w.WriteUInt32(7);
            w.WriteUInt32(123456); w.WriteString("ABC");

            // The arguments are a provider name, a connection string and the config path.
            // LoadSettings then parses the XML, and asserting true confirms the layouts loaded
            // before any bytes are decoded.
            var processor = new AutoDefProcessMessage("oracle", "Data Source=127.0.0.1:1/none;User Id=u;Password=p", config);
            Assert.True(processor.LoadSettings());
            byte[] reply;
            // No database answers here, so processing stops at the procedure call.
            Assert.False(processor.ProcessMessage(w.ToArray(), out reply));

            // The decoded state stays on the processor after ProcessMessage fails, so these
            // assertions check the parse even though the call returned false. Field values are
            // read through a cast to FieldDefs.
            Assert.Equal(7u, ((FieldDefs)processor.ProtocolHeader.Fields["ContentLength"]).FieldValue);
            // Version 2 is chosen from the ContentVersion byte, so CardId and Code are read
            // instead of CardId and Amount.
            Assert.Equal(2, processor.RequestStruct.Version);
            Assert.Equal(123456u, ((FieldDefs)processor.RequestStruct.Fields["CardId"]).FieldValue);
            Assert.Equal("ABC", ((FieldDefs)processor.RequestStruct.Fields["Code"]).FieldValue);
            // Because the parameter's orig is RequestStruct and its text is CardId, P_CARD
            // receives the decoded CardId value.
            Assert.Equal(123456u, ((FieldDefs)processor.DBProcessRules.Fields["P_CARD"]).FieldValue);
        }

        [Fact]
        public void AutoDefProcessMessage_ReadsAStringHexFieldAsHexText()
        {
            var config = Path.Combine(Path.GetTempPath(), "mb-autodef-" + Guid.NewGuid().ToString("N") + ".xml");
            // The Key field has type StringHEX and size 2, and the rule passes it to P_KEY with
            // the same type.
            File.WriteAllText(config,
                "<MessageConfiguration><Messages>" +
                "<ProtocolHeader><F name='Version' type='System.Byte'/><F name='Flags' type='System.Byte'/>" +
                "<F name='ContentVersion' type='System.Byte'/><F name='ContentLength' type='System.UInt32'/></ProtocolHeader>" +
                "<MessageCode name='Key'><RequestStruct><F name='Key' type='StringHEX' size='2'/></RequestStruct>" +
                "<DBProcessRules name='PR_KEY'><P name='P_KEY' type='StringHEX' orig='RequestStruct' direction='input'>Key</P></DBProcessRules>" +
                "</MessageCode></Messages></MessageConfiguration>");

            var processor = new AutoDefProcessMessage("oracle", "Data Source=127.0.0.1:1/none;User Id=u;Password=p", config);
            Assert.True(processor.LoadSettings());
            byte[] reply;
            // The bytes 1, 0, 1 are version, flags and content version. The next four bytes hold
            // the content length, and the last two, 0x0A and 0x1B, form the Key field.
            Assert.False(processor.ProcessMessage(new byte[] { 1, 0, 1, 2, 0, 0, 0, 0x0A, 0x1B }, out reply));

            // Each byte becomes two uppercase hex digits: 0x0A gives "0A" and 0x1B gives "1B", so
            // two bytes yield four characters.
            Assert.Equal("0A1B", ((FieldDefs)processor.RequestStruct.Fields["Key"]).FieldValue);
            Assert.Equal("0A1B", ((FieldDefs)processor.DBProcessRules.Fields["P_KEY"]).FieldValue);
        }

        [Fact]
        public void WifiXMLMessage_ReadsEachMessageFromItsStart()
        {
            var config = Path.Combine(Path.GetTempPath(), "mb-wifi-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(config,
                "<MessageConfiguration><Messages>" +
                "<ProtocolHeader><F name='Version' type='System.Byte'/><F name='Flags' type='System.Byte'/>" +
                "<F name='ContentVersion' type='System.Byte'/><F name='ContentLength' type='System.UInt32'/></ProtocolHeader>" +
                "<MessageCode name='Recharge'><RequestStruct><F name='CardId' type='System.UInt32'/></RequestStruct></MessageCode>" +
                "</Messages></MessageConfiguration>");

            // This config has no DBProcessRules, and only ReadMessage is used, so no database call
            // is made.
            var message = new WifiXMLMessage("oracle", "Data Source=127.0.0.1:1/none;User Id=u;Password=p", config);
            Assert.True(message.LoadSettings());
            // The same instance reads two messages in turn. The second CardId must come from its
            // own buffer, not from state left by the first read.
            foreach (uint card in new uint[] { 123456, 654321 })
            {
                var w = new ByteStreamWritter();
                // The content length of 4 equals the size of the single UInt32 CardId.
                w.WriteByte(1); w.WriteByte(0); w.WriteByte(1); w.WriteUInt32(4); w.WriteUInt32(card);
                Assert.True(message.ReadMessage(w.ToArray()));
                Assert.Equal(card, ((FieldDefs)message.RequestStruct.Fields["CardId"]).FieldValue);
            }
        }

        [Fact]
        public void VoucherRequest_DecodesTheVersionTheHeaderNames()
        {
            var w = new ByteStreamWritter();
            // The body is an 8-byte card serial, 2-byte AppId, 2-byte Issuer, 4-byte Value, and a
            // 4-byte length that prefixes the reason text.
            w.WriteULong(0x1122334455667788); w.WriteUInt16(5); w.WriteUInt16(9); w.WriteInt32(1500);
            w.WriteUInt32(4); w.WriteString("gift");
            // The date is a 2-byte year followed by one byte each for month, day, hour, minute and
            // second: 2024-03-15 10:30:00.
            w.WriteUInt16(2024); w.WriteByte(3); w.WriteByte(15); w.WriteByte(10); w.WriteByte(30); w.WriteByte(0);

            // Content version 2 in the header selects the layout that includes the date fields
            // decoded below.
            var voucher = new VoucherRequest(Header(2), w.ToArray());
            Assert.Equal(0x1122334455667788ul, voucher.CardSerialNumber);
            Assert.Equal(5, voucher.AppId);
            Assert.Equal(9, voucher.Issuer);
            Assert.Equal(1500, voucher.Value);
            Assert.Equal("gift", voucher.Reason);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 30, 0), voucher.DateClaimed);
        }

        [Fact]
        public void VoucherRequest_RejectsReasonLongerThanTheMessage()
        {
            var w = new ByteStreamWritter();
            // The reason length claims 300 bytes, but nothing follows it. The constructor throws
            // ArgumentOutOfRangeException instead of returning a truncated reason.
            w.WriteULong(1); w.WriteUInt16(1); w.WriteUInt16(1); w.WriteInt32(1); w.WriteUInt32(300);
            Assert.Throws<ArgumentOutOfRangeException>(() => new VoucherRequest(Header(3), w.ToArray()));
        }

        [Fact]
        public void ChangeOperatorPassword_Version1SerialIsReadMostSignificantFirst()
        {
            var w = new ByteStreamWritter();
            // Two UInt32 passwords are followed by seven raw serial bytes, 1 through 7.
            w.WriteUInt32(1234); w.WriteUInt32(5678); w.WriteBytes(new byte[] { 1, 2, 3, 4, 5, 6, 7 });

            var request = new ChangeOperatorPasswordRequest(Header(1), w.ToArray());
            Assert.Equal("1234", request.CurrentPassword);
            Assert.Equal("5678", request.NewPassword);
            // Reading the seven bytes most significant first gives 0x0001020304050607. With only
            // seven bytes, the top byte of the long stays zero.
            Assert.Equal(0x0001020304050607L, request.CrdIntSnr);
        }

        [Fact]
        public void SamGetCreditsRequest_93ByteRecordRoundTripAndOtherLengthsIgnored()
        {
            // SamCSN and PurseData are given 8 and 56 bytes so the structure can marshal into the
            // 93-byte record.
            var request = new TSamGetCreditsRequest { IssuerID = 7, EquipmentSerialNumber = 99, Amount = 2500, SamCSN = new byte[8], PurseData = new byte[56], DeviceType = (DeviceTypes)1, RechargeType = (RechargeType)1 };
            // The structure is marshalled into exactly 93 bytes, the length the byte-array
            // constructor parses.
            var bytes = StructureMarshal.FromStructure(request.Structure, 93);

            var back = new TSamGetCreditsRequest(bytes);
            Assert.Equal(7, back.IssuerID);
            Assert.Equal(99u, back.EquipmentSerialNumber);
            Assert.Equal(2500, back.Amount);
            Assert.Equal(93, back.GetSize());

            // A 92-byte buffer is one byte short and is not parsed. Version keeps its default of 0
            // and no exception is raised.
            Assert.Equal(0, new TSamGetCreditsRequest(new byte[92]).Version);
        }

        [Fact]
        public void ValidationSignatureResult_RoundTripAndImpossibleCountRejected()
        {
            var result = new ValidationSignatureResult(1) { Status = 3 };
            result.SignResponse.Add(new SignatureResponse { Hash1 = new byte[16] });
            result.SignResponse[0].Hash1[0] = 0xAB;

            // The round trip must keep Status and the bytes of the nested signature's Hash1.
            var back = new ValidationSignatureResult(result.ToArray());
            Assert.Equal(3, back.Status);
            Assert.Equal(0xAB, back.SignResponse[0].Hash1[0]);

            var bad = new ByteStreamWritter();
            // The buffer ends right after a count of 5, so it cannot hold the entries it claims,
            // and the constructor throws ArgumentException.
            bad.WriteByte(1); bad.WriteInt32(0); bad.WriteInt32(5);
            Assert.Throws<ArgumentException>(() => new ValidationSignatureResult(bad.ToArray()));
        }

        static byte[] CryptogramRequestBytes()
        {
            var w = new ByteStreamWritter();
            // The request ends with the value 350 as a UInt32, which the result tests read back as
            // OriginalRequest.Value.
            w.WriteByte(1); w.WriteULong(42); w.WriteByte(1); w.WriteByte(0); w.WriteByte(2);
            w.WriteUInt32(350); w.WriteInt16(12); w.WriteByte(4);
            return w.ToArray();
        }

        static byte[] CreditBlock(int ctcAfterDebit)
        {
            // The 64-byte block is zero except for two Int32 values written in the machine's byte
            // order. Offset 8+18+19 = 45 is read back as PurseTrans[1].Balance, and the counter
            // sits 4 bytes later at 49.
            var block = new byte[64];
            BitConverter.GetBytes(800).CopyTo(block, 8 + 18 + 19);            // balance after the debit
            BitConverter.GetBytes(ctcAfterDebit).CopyTo(block, 8 + 18 + 19 + 4);
            return block;
        }

        [Fact]
        public void CryptogramRequestResult_ParsesASuccessfulDebitAndFailsOnZeroCounter()
        {
            // A counter of 5 must give Success, and a counter of 0 must give Failure, even though
            // both carry DebitOperationStatus.Sucess.
            foreach (var ctc in new[] { 5, 0 })
            {
                // The data holds 12 leading bytes, with the 64-byte credit block starting at
                // offset 12.
                var data = new byte[12 + 64];
                CreditBlock(ctc).CopyTo(data, 12);
                var sent = new CryptogramRequestResult(1, DebitOperationStatus.Sucess, new CryptogramRequest(CryptogramRequestBytes()), new string('R', 23), 1, data);

                // Status is derived again while parsing, so the counter in the credit block
                // decides it, not only the status passed to the constructor.
                var result = new CryptogramRequestResult(sent.ToArray());
                Assert.Equal(350u, result.OriginalRequest.Value);
                Assert.Equal(800, result.CreditInfo.PurseData.PurseTrans[1].Balance);
                Assert.Equal(ctc == 0 ? CryptogramResultStatus.Failure : CryptogramResultStatus.Success, result.Status);
            }
        }

        [Fact]
        public void SamCryptogramRequestResult_ParsesSuccessAndBusyReader()
        {
            var w = new ByteStreamWritter();
            // With 9999 as the second Int32 and a full body, the result parses as Success.
            // Swapping in 5555 with a short body yields "READER BUSY".
            w.WriteInt32(101); w.WriteInt32(9999);
            // The embedded request is 4+8+2+1+1+4 = 20 bytes, ending with the value 350.
            w.WriteInt32(3); w.WriteULong(42); w.WriteUInt16(1); w.WriteByte(2); w.WriteByte(4); w.WriteUInt32(350);
            // Next come 27 bytes, 12 bytes, the 64-byte credit block, and two trailing bytes that
            // become ApduCommand.
            w.WriteBytes(new byte[27]); w.WriteBytes(new byte[12]); w.WriteBytes(CreditBlock(1)); w.WriteBytes(new byte[] { 0x00, 0xA4 });

            var result = new SamCryptogramRequestResult(w.ToArray());
            Assert.Equal(SamCryptogramResultStatus.Success, result.Status);
            Assert.Equal(350u, result.OriginalRequest.Value);
            Assert.Equal(800, result.CreditInfo.PurseData.PurseTrans[1].Balance);
            Assert.Equal(new byte[] { 0x00, 0xA4 }, result.ApduCommand);
            // ToArray must reproduce the input byte for byte, so every section above is written
            // back in the same order and size.
            Assert.Equal(w.ToArray(), result.ToArray());

            var busy = new ByteStreamWritter();
            // After the two Int32 values come 20+27 zero bytes, with no credit block or APDU. A
            // busy result still parses from this shorter body and sets ErrorMessage.
            busy.WriteInt32(101); busy.WriteInt32(5555); busy.WriteBytes(new byte[20 + 27]);
            Assert.Equal("READER BUSY", new SamCryptogramRequestResult(busy.ToArray()).ErrorMessage);
        }

        [Fact]
        public void SamCryptogramRequestResult_FailureSerializesWithoutACryptogram()
        {
            var w = new ByteStreamWritter();
            w.WriteInt32(3); w.WriteULong(42); w.WriteUInt16(1); w.WriteByte(2); w.WriteByte(4); w.WriteUInt32(350);

            // EmptyResult builds a result from the request alone. After serializing and parsing
            // it, the result is Failure but still carries the request's value.
            var back = new SamCryptogramRequestResult(SamCryptogramRequestResult.EmptyResult(new SamCryptogramRequest(w.ToArray())).ToArray());
            Assert.Equal(SamCryptogramResultStatus.Failure, back.Status);
            Assert.Equal(350u, back.OriginalRequest.Value);
        }

        [Fact]
        public void CreditPrvSaleNetworkMessage_SerializedRoundTrip()
        {
            // The byte cast picks the constructor that takes a version, not the one that parses a
            // byte array.
            var message = new CreditPrvSaleNetworkMessage((byte)1) { TerminalID = 77, TransactionID = 9, WriteTransactionBuffer = new byte[] { 1, 2 } };
            var back = new CreditPrvSaleNetworkMessage(message.ToArray());
            Assert.Equal(77u, back.TerminalID);
            Assert.Equal(9u, back.TransactionID);
            Assert.Equal(new byte[] { 1, 2 }, back.WriteTransactionBuffer);
        }

        [Serializable]
        public class Foreign
        {
            /// <summary>
            /// OnDeserialized raises this counter each time BinaryFormatter rebuilds a Foreign, so
            /// any value above zero means one was built from a message body.
            /// </summary>
            public static int Built;
            [System.Runtime.Serialization.OnDeserialized]
            void Done(System.Runtime.Serialization.StreamingContext pContext) { Built++; }
        }

        [Fact]
        public void SerializedMessages_BuildNoOtherTypeFromTheBody()
        {
            var stream = new MemoryStream();
            // The stream ends up holding a serialized Foreign, and it is passed below as message
            // bodies.
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new Foreign());
            // Both message types must throw on this body, and the final assertion shows that no
            // Foreign was built along the way.
            Assert.ThrowsAny<Exception>(() => new CreditPrvSaleNetworkMessage(stream.ToArray(), 1));
            Assert.ThrowsAny<Exception>(() => new MifareHandlePeriodMessage(new MifareHandleMessageWraper { Version = 1, Body = stream.ToArray() }));
            Assert.Equal(0, Foreign.Built);
        }

        [Fact]
        public void MifareHandlePeriodMessage_RoundTripThroughItsWrapper()
        {
            var message = new MifareHandlePeriodMessage((byte)1) { CrdSnr = 555, ApplicationID = 3 };
            // The body produced by ToArray is wrapped with Version 1 and parsed back through the
            // wrapper constructor.
            var back = new MifareHandlePeriodMessage(new MifareHandleMessageWraper { Version = 1, Body = message.ToArray() });
            Assert.Equal(555u, back.CrdSnr);
            Assert.Equal(3, back.ApplicationID);
        }

        [Fact]
        public void CardSAM_DebitSendsTheRequestAndReturnsTheCryptogram()
        {
            // The fake reader stores the APDU it receives here, so the test can check the command
            // header and data afterwards.
            byte[] sent = null;
            ExecuteAPDUDelegate reader = (SmartCardReader r, byte[] apdu, out byte[] answer) =>
            {
                sent = apdu;
                // The answer is 12 data bytes (1 to 12), then 0x90 and a zero byte, which together
                // form the status word 0x9000.
                answer = new byte[14];
                for (int i = 0; i < 12; i++) answer[i] = (byte)(i + 1);
                answer[12] = 0x90;
                return 0;
            };

            var sam = new CardSAM(new SmartCardReader(), reader);
            byte[] cryptogram;
            TransactionSignature signature;
            var status = sam.SAMDebit(CardSAM.SAMFileType.ftNormalFile, SAMDebitType.dtLoadDebit, PurseType.ptPurseA, 0x0A, 4, 350,
                new SAMDebitRequest(3, 42ul, 1, 2, 350), out cryptogram, out signature);

            // The status is the last two answer bytes combined: 0x90 and 0x00 give 0x9000.
            Assert.Equal(0x9000, status);
            Assert.Equal(0xA2, sent[2]);
            // Following the ISO 7816-4 APDU layout, byte 4 holds the data length and the data
            // starts at offset 5, so the length is 5 plus the request size.
            Assert.Equal(SAMDebitRequest.GetSize(), sent[4]);
            Assert.Equal(5 + SAMDebitRequest.GetSize(), sent.Length);
            // The first Int32 of the data is 3, the first argument given to SAMDebitRequest.
            Assert.Equal(3, BitConverter.ToInt32(sent, 5));
            // The cryptogram keeps the 12 data bytes before the status word, so its last byte is
            // 12.
            Assert.Equal(12, cryptogram[11]);
        }

        [Fact]
        public void CardSAM_ReadPurseOnlyWhenThePurseIsSelected()
        {
            // The select succeeds with the 0x90 0x00 answer and fails with 0x6A 0x82, so
            // SAM_ReadPurse must return true only in the first case.
            foreach (byte[] selectAnswer in new[] { new byte[] { 0x90, 0x00 }, new byte[] { 0x6A, 0x82 } })
            {
                ExecuteAPDUDelegate reader = (SmartCardReader r, byte[] apdu, out byte[] answer) =>
                {
                    // INS 0xA4 is the ISO 7816-4 SELECT command. Any other command gets 58 bytes,
                    // with 0x90 at index 56 after 56 data bytes.
                    answer = apdu[1] == 0xA4 ? selectAnswer : new byte[58];
                    if (apdu[1] != 0xA4) answer[56] = 0x90;
                    return 0;
                };

                TPurseData purse;
                Assert.Equal(selectAnswer[0] == 0x90, new CardSAM(new SmartCardReader(), reader).SAM_ReadPurse(new SmartCardReader(), out purse, 1, 2));
            }
        }

        [Fact]
        public void Example_MessageRoundTripThroughSocketConnection()
        {
            // RoundTrip takes the voucher fields and returns a decoded VoucherRequest, whose
            // fields are compared with the values passed in.
            var voucher = CYREVIA.MessageBroker.Example.Program.RoundTrip(0x0011223344556677, 5, 9, 1500, "gift", new DateTime(2024, 3, 15, 10, 30, 0));
            Assert.Equal(0x0011223344556677ul, voucher.CardSerialNumber);
            Assert.Equal(9, voucher.Issuer);
            Assert.Equal(1500, voucher.Value);
            Assert.Equal("gift", voucher.Reason);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 30, 0), voucher.DateClaimed);
        }
    }
}
