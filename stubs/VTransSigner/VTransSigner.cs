// Stand-in for the VTrans signing server, a host of the transit system that can't be had here. It
// listens on 127.0.0.1 at the port given (the setting EODSYSTEM/PORT_VTRANS) and reads each request
// in the framing ClientConnection sends through SocketConnection: THeaderMessage (HN, size of
// what follows), TFixedPartMsg (command, terminal, date, time), then the body. Command 141 (sign) is
// answered with status 0 and a SignatureResponse holding a 16-byte signature made from the body it
// was sent (the SignatureRequest: the file's hash blocks and the issuer), its MD5 digest; any other
// command with status 1 and no body.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.MercuryStructs;

namespace VTransSigner
{
    public static class Server
    {
        public const byte CommandSign = 141;

        public static int Main(string[] args)
        {
            int lPort;
            if (args.Length < 1 || !int.TryParse(args[0], out lPort))
            {
                Console.Error.WriteLine("usage: VTransSigner PORT");
                return 1;
            }
            Listen(lPort);
            Console.WriteLine("VTrans signing stand-in on 127.0.0.1:" + lPort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Starts answering on 127.0.0.1:pPort in the background; Stop the listener to end.</summary>
        public static TcpListener Listen(int pPort)
        {
            TcpListener lListener = new TcpListener(IPAddress.Loopback, pPort);
            lListener.Start();
            Thread lAccept = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient lClient = lListener.AcceptTcpClient();
                        new Thread(() => Serve(lClient)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            });
            lAccept.IsBackground = true;
            lAccept.Start();
            return lListener;
        }

        /// <summary>Answers the requests of one connection until the client closes it.</summary>
        private static void Serve(TcpClient pClient)
        {
            using (pClient)
            {
                NetworkStream lStream = pClient.GetStream();
                int lHeaderSize = THeaderMessage.GetSize();
                byte[] lHeaderBytes;
                while ((lHeaderBytes = Read(lStream, lHeaderSize)) != null)
                {
                    THeaderMessage lHeader = (THeaderMessage)StructureMarshal.FromBytes(lHeaderBytes, lHeaderSize, typeof(THeaderMessage));
                    byte[] lMessage = Read(lStream, lHeader.TamanhoMensagem);
                    if (lMessage == null || lMessage.Length < TFixedPartMsg.GetSize())
                        return;
                    TFixedPartMsg lFixed = (TFixedPartMsg)StructureMarshal.FromBytes(lMessage, TFixedPartMsg.GetSize(), typeof(TFixedPartMsg));

                    TFixedPartResp lResp = new TFixedPartResp();
                    byte[] lBody = new byte[0];
                    if (lFixed.Command == CommandSign)
                    {
                        SignatureResponse lSignature = new SignatureResponse();
                        using (MD5 lMd5 = MD5.Create())
                            lSignature.Hash1 = lMd5.ComputeHash(lMessage, TFixedPartMsg.GetSize(), lMessage.Length - TFixedPartMsg.GetSize());
                        lBody = StructureMarshal.FromStructure(lSignature, SignatureResponse.GetSize());
                        Console.WriteLine("Signed for issuer " + BitConverter.ToUInt16(lMessage, TFixedPartMsg.GetSize() + 48) + ": " + BitConverter.ToString(lSignature.Hash1));
                    }
                    else
                        lResp.Status = 1;

                    byte[] lFixedResp = StructureMarshal.FromStructure(lResp, TFixedPartResp.GetSize());
                    lHeader.TamanhoMensagem = (ushort)(lFixedResp.Length + lBody.Length);
                    byte[] lAnswer = new byte[lHeaderSize + lHeader.TamanhoMensagem];
                    Buffer.BlockCopy(StructureMarshal.FromStructure(lHeader, lHeaderSize), 0, lAnswer, 0, lHeaderSize);
                    Buffer.BlockCopy(lFixedResp, 0, lAnswer, lHeaderSize, lFixedResp.Length);
                    Buffer.BlockCopy(lBody, 0, lAnswer, lHeaderSize + lFixedResp.Length, lBody.Length);
                    lStream.Write(lAnswer, 0, lAnswer.Length);
                }
            }
        }

        /// <summary>Exactly pCount bytes, or null when the connection ends first.</summary>
        private static byte[] Read(Stream pStream, int pCount)
        {
            byte[] lData = new byte[pCount];
            int lRead = 0;
            try
            {
                while (lRead < pCount)
                {
                    int n = pStream.Read(lData, lRead, pCount - lRead);
                    if (n <= 0)
                        return null;
                    lRead += n;
                }
            }
            catch (IOException)
            {
                return null;
            }
            return lData;
        }
    }
}
