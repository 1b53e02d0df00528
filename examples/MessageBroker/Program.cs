/*
 * Builds a voucher request message, sends it over loopback to an echo thread in the same program
 * and decodes what comes back. Main passes fixed sample values to RoundTrip. RoundTrip opens a
 * listener, starts the echo thread, connects a SocketConnection, sends Build's bytes and hands the
 * reply to Read. Build and Read mirror each other: header and body, CRC, zero padding and 3DES
 * with the shared gKey and gIV. The exit code is 0 when a voucher decodes and 1 otherwise.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;
using CYREVIA.MessageBroker.SAMCommon.Connection;

namespace CYREVIA.MessageBroker.Example
{
    /// <summary>
    /// The caller's part of one protocol message: a voucher request (body version 2) behind its
    /// ProtocolHeader, CRC-16 appended, 3DES-encrypted, sent through SocketConnection to a socket
    /// this program opens on 127.0.0.1 (it answers with what it received), then the reply read
    /// back with the library's classes.
    /// </summary>
    public static class Program
    {
        // The sources give no key: the example's own 3DES key, zero IV.
        static readonly byte[] gKey = StringHEX.HexStringToByteArray("0123456789ABCDEFFEDCBA9876543210");
        /// <summary>
        /// gIV is 8 bytes, one 3DES block. Build and Read must use the same key and IV, or the
        /// decrypted header is wrong and the CRC check fails.
        /// </summary>
        static readonly byte[] gIV = new byte[8];

        public static int Main()
        {
            VoucherRequest lVoucher = RoundTrip(0x0011223344556677, 5, 9, 1500, "gift", new DateTime(2024, 3, 15, 10, 30, 0));
            if (lVoucher == null)
            {
                Console.WriteLine("No reply.");
                return 1;
            }
            Console.WriteLine("Decoded voucher request, version {0}:", lVoucher.MessageVersion);
            Console.WriteLine("  CardSerialNumber {0:X16}", lVoucher.CardSerialNumber);
            Console.WriteLine("  AppId {0}, Issuer {1}, Value {2}", lVoucher.AppId, lVoucher.Issuer, lVoucher.Value);
            Console.WriteLine("  Reason \"{0}\", DateClaimed {1:yyyy-MM-dd HH:mm:ss}", lVoucher.Reason, lVoucher.DateClaimed);
            return 0;
        }

        /// <summary>
        /// Sends the message to an echoing socket on 127.0.0.1 and decodes the reply; null when
        /// nothing came back or the CRC does not match.
        /// </summary>
        public static VoucherRequest RoundTrip(ulong pCardSerial, ushort pAppId, ushort pIssuer, int pValue, string pReason, DateTime pDate)
        {
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            // The echo thread accepts one client, makes one Read call and writes back exactly the
            // bytes it got.
            Thread lEcho = new Thread(() =>
            {
                using (TcpClient lClient = lListener.AcceptTcpClient())
                {
                    NetworkStream lStream = lClient.GetStream();
                    byte[] lBuffer = new byte[lClient.ReceiveBufferSize];
                    int lRead = lStream.Read(lBuffer, 0, lBuffer.Length);
                    lStream.Write(lBuffer, 0, lRead);
                }
            });
            lEcho.Start();

            try
            {
                SocketConnection lConnection = new SocketConnection();
                lConnection.IP = IPAddress.Loopback.ToString();
                lConnection.Port = ((IPEndPoint)lListener.LocalEndpoint).Port;
                if (!lConnection.Connect())
                    return null;

                byte[] lMessage = Build(pCardSerial, pAppId, pIssuer, pValue, pReason, pDate);
                byte[] lReply;
                int lReceived;
                // The reply comes back through lReply. The connection is closed before Read
                // decodes it, and a failed send gives null.
                bool lSent = lConnection.SendBuffer(lMessage, lMessage.Length, out lReply, out lReceived);
                lConnection.Close();
                return lSent ? Read(lReply) : null;
            }
            finally
            {
                // Join waits for the echo thread to finish before the listener stops.
                lEcho.Join();
                lListener.Stop();
            }
        }

        static byte[] Build(ulong pCardSerial, ushort pAppId, ushort pIssuer, int pValue, string pReason, DateTime pDate)
        {
            ByteStreamWritter lBody = new ByteStreamWritter();
            lBody.WriteULong(pCardSerial);
            lBody.WriteUInt16(pAppId);
            lBody.WriteUInt16(pIssuer);
            lBody.WriteInt32(pValue);
            // The reason is preceded by its length as a uint32, e.g. 4 for "gift".
            lBody.WriteUInt32((uint)pReason.Length);
            lBody.WriteString(pReason);
            // The date is a uint16 year and five single bytes, so seconds are the finest unit
            // kept: 2024-03-15 10:30:00 becomes 2024, 3, 15, 10, 30, 0.
            lBody.WriteUInt16((ushort)pDate.Year);
            lBody.WriteByte((byte)pDate.Month);
            lBody.WriteByte((byte)pDate.Day);
            lBody.WriteByte((byte)pDate.Hour);
            lBody.WriteByte((byte)pDate.Minute);
            lBody.WriteByte((byte)pDate.Second);

            // The header starts from 7 zero bytes. ContentLength carries the body's size, which
            // Read uses to find the body and the span the CRC covers.
            ProtocolHeader lHeader = new ProtocolHeader(new byte[7]);
            lHeader.Version = 1;
            lHeader.ContentVersion = 2;
            lHeader.ContentLength = (uint)lBody.Lenght;

            ByteStreamWritter lPlain = new ByteStreamWritter();
            lPlain.WriteBytes(StructureMarshal.FromStructure(lHeader.Structure, lHeader.GetSize()));
            lPlain.WriteBytes(lBody.ToArray());
            byte[] lData = lPlain.ToArray();
            // The CRC is appended after header and body. The resize below then rounds up to whole
            // 8-byte blocks, e.g. 29 bytes → (29 + 7) / 8 * 8 = 32.
            CRC.AppendCRC(ref lData);

            // 3DES works on whole 8-byte blocks: zeros fill the last one.
            Array.Resize(ref lData, (lData.Length + 7) / 8 * 8);
            byte[] lEncrypted;
            new TripleDESCrypto(gKey, gIV).CryptData(lData, out lEncrypted);
            return lEncrypted;
        }

        static VoucherRequest Read(byte[] pMessage)
        {
            byte[] lData;
            new TripleDESCrypto(gKey, gIV).DeCryptData(pMessage, out lData);

            // Only header size plus ContentLength bytes are checked against the CRC, so the zero
            // padding after it is left out.
            ProtocolHeader lHeader = new ProtocolHeader(lData);
            int lLength = lHeader.GetSize() + (int)lHeader.ContentLength;
            if (!CRC.CheckCRC(lData, lLength))
                return null;

            // The body starts right after the header and is ContentLength bytes long.
            byte[] lBody = new ByteStreamReader(lData, lHeader.GetSize()).GetBytes((int)lHeader.ContentLength);
            return new VoucherRequest(lHeader, lBody);
        }
    }
}
