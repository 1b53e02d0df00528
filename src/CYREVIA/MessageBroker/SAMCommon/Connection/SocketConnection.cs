using System;
using System.Net.Sockets;

namespace CYREVIA.MessageBroker.SAMCommon.Connection
{
    /// <summary>
    /// TCP client for one request/response exchange with a server at IP:Port (the VTrans
    /// signing server). Failures come back as false, never as exceptions.
    /// </summary>
    public class SocketConnection
    {
        private TcpClient _client;

        public string IP { get; set; }
        public int Port { get; set; }

        public bool Connect()
        {
            try
            {
                _client = new TcpClient();
                _client.Connect(IP, Port);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the first pLength bytes of pData and reads the reply that arrives next: pResponse
        /// holds what was read and pReceived its length. False when nothing came back.
        /// </summary>
        public bool SendBuffer(byte[] pData, int pLength, out byte[] pResponse, out int pReceived)
        {
            pResponse = null;
            pReceived = 0;

            try
            {
                NetworkStream lStream = _client.GetStream();
                lStream.Write(pData, 0, pLength);

                byte[] lBuffer = new byte[_client.ReceiveBufferSize];
                pReceived = lStream.Read(lBuffer, 0, lBuffer.Length);

                if (pReceived <= 0)
                    return false;

                pResponse = new byte[pReceived];
                Buffer.BlockCopy(lBuffer, 0, pResponse, 0, pReceived);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Close()
        {
            if (_client != null)
                _client.Close();
        }
    }
}
