/*
 * Builds a signature file made of a header, then the raw bytes of each added detail file, then a
 * 22-byte trailer that carries a 16-byte signature. The constructor reads system parameters to
 * decide two things: whether signing runs at all, and whether the signature comes from a remote
 * service over a socket or is a fixed all-0xFF value. Callers use CreateNewSignatureFile, then
 * AddDetail once per file, then MakeFinalFile after setting PathExportLocation. The headers and
 * the accumulated detail bytes are instance state shared across those calls. The signature is
 * derived from a CRC16-based 16-byte hash of the whole header-plus-details body.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;
using BitUtility = CYREVIA.MessageBroker.CoreCommon.BitUtility;

namespace CYREVIA.Mercury.VtransInterface
{
	public class ClientConnection
	{
		/// <summary>
		/// Address of the signing service; an empty value means no remote signing, and the
		/// signature becomes the all-0xFF placeholder.
		/// </summary>
		string IpVtrans;
		int PortVtrans;
		/// <summary>
		/// Sent as Iss_id in every signature request.
		/// </summary>
		ushort Issuer;
		string TransportProvider;
		/// <summary>
		/// When false, AddDetail and MakeFinalFile return at once, so no file is read or written.
		/// </summary>
		public bool SignatureEnable;
		/// <summary>
		/// REsponsavel pela chamada dos metodos de assinatura. Se ele esta false o objeto nao fara nenhuma alteração. Seu valor sera definido de acordo com o parametro IP_VTrans na tabela 
		/// SystemParameter
		/// </summary>
		public bool VTransEnable;
        public string FileName;
        /// <summary>
        /// Output folder; MakeFinalFile joins it to FileName with a backslash.
        /// </summary>
        public string PathExportLocation;
        public int ProviderFlag = 0;
        private Defs.TSignHeader SignfileHeader;
        private Defs.TSignHeader_V02 SignfileHeader_V02;
        CYREVIA.MessageBroker.SAMCommon.Connection.SocketConnection _Sockt;
        /// <summary>
        /// Raw content of every added file, concatenated in the order AddDetail was called.
        /// </summary>
        byte[] SignatureFileDetails;

		/// <summary>
		/// Leaves both flags false, so nothing is signed or written unless the caller sets
		/// SignatureEnable.
		/// </summary>
		public ClientConnection()
		{
		}

        /// <summary>
        /// Resets the header and the detail buffer, so a new file never inherits records from the
        /// previous one.
        /// </summary>
        public void CreateNewSignatureFile(string Packet, string pTransportProvider, string pVersion, string FileMask, DateTime? valEndDate = null)
        {
            this.SignfileHeader = new Defs.TSignHeader();
            byte[] data = Encoding.UTF8.GetBytes(Packet);
            // Pads with zeros or truncates to exactly 8 bytes to fit the 8-byte PackageCode field;
            // "ABC" becomes 41 42 43 followed by five zero bytes.
            System.Array.Resize(ref data, 8);
            this.SignfileHeader.PackageCode = data;

            SignatureFileDetails = new byte[0];
            TransportProvider = pTransportProvider;
            
            // Without an end date the validity field stays 0.
            SignfileHeader_V02.ValidityDate = valEndDate.HasValue ? (ushort)BitUtility.SwapWord((ushort)Julian.ToJulianV2(valEndDate.Value)) : (ushort)0; 
            // ushort.Parse throws on a non-numeric version or one above 65535.
            SignfileHeader_V02.VersionNumber = (ushort)BitUtility.SwapWord(ushort.Parse(pVersion));
            this.FileName = FileMask;

        }
        public void AddDetail(string pfile)
        {
            if (SignatureEnable == false)
                return;

            // File.Open with only a mode asks for read/write access and no sharing, so a missing,
            // read-only or locked file throws here.
            FileStream stream = File.Open(pfile,FileMode.Open);
            byte[] readData = new byte[stream.Length];
            stream.Read(readData,0,(int)stream.Length);
            stream.Close();

            // Convert.ToByte throws OverflowException once the count would reach 256, so at most
            // 255 files fit in one signature file.
            SignfileHeader.RecordQty = Convert.ToByte(SignfileHeader.RecordQty + 1);

            // Grows the buffer and copies the new bytes at the old end; with 100 bytes held and a
            // 30-byte file, the buffer becomes 130 bytes and the copy starts at offset 100.
            System.Array.Resize(ref SignatureFileDetails, SignatureFileDetails.Length + readData.Length); 
            Buffer.BlockCopy(readData, 0, SignatureFileDetails, SignatureFileDetails.Length - readData.Length, readData.Length);

        }
        /// <summary>
        /// Version 2 writes the 14-byte V02 header; any other value writes the 10-byte original
        /// header.
        /// </summary>
        public void MakeFinalFile(byte version= 1)
        {
            if (SignatureEnable == false)
                return;

            
            // The V02 header only receives the package code and record count here, so
            // CreateNewSignatureFile and AddDetail must run first.
            SignfileHeader_V02.PackageCode = this.SignfileHeader.PackageCode;
            SignfileHeader_V02.BypassSignature = Byte.Parse("1");
            SignfileHeader_V02.RecordQty = SignfileHeader.RecordQty;
            byte[] dataToWrite =null;

            switch (version)
            {
                case 2:
                    dataToWrite = new byte[Defs.TSignHeader_V02.GetSize() + SignatureFileDetails.Length];
                
                    Buffer.BlockCopy(
                        MessageBroker.CoreCommon.StructureMarshal.FromStructure(SignfileHeader_V02, Defs.TSignHeader_V02.GetSize()), 0, 
                        dataToWrite, 0, Defs.TSignHeader_V02.GetSize());

                    Buffer.BlockCopy(SignatureFileDetails, 0, dataToWrite, Defs.TSignHeader_V02.GetSize(), SignatureFileDetails.Length);
                    break;
                case 1:
                default:
                    dataToWrite = new byte[Defs.TSignHeader.GetSize() + SignatureFileDetails.Length];
                
                    Buffer.BlockCopy(
                        MessageBroker.CoreCommon.StructureMarshal.FromStructure(SignfileHeader, Defs.TSignHeader.GetSize()), 0, 
                        dataToWrite, 0, Defs.TSignHeader.GetSize());

                    Buffer.BlockCopy(SignatureFileDetails, 0, dataToWrite, Defs.TSignHeader.GetSize(), SignatureFileDetails.Length);
                    break;
            }

            // The signature covers the header and all detail bytes exactly as they will be
            // written.
            byte[] data = SingBuffer(dataToWrite);
            
            // Trailer laid out like Defs.TSignDetail: bytes 0-4 stay zero, byte 5 is the Type
            // field, and the 16 signature bytes fill offsets 6 to 21.
            byte[] signatureDetail = new byte[22];
            signatureDetail[5] = 3;
            Buffer.BlockCopy(data, 0, signatureDetail, (signatureDetail.Length - 16), data.Length);

            // FileMode.Create replaces any existing file of the same name.
            Stream outFileStream = File.Open(PathExportLocation + "\\" + this.FileName, FileMode.Create);

            outFileStream.Write(dataToWrite, 0, dataToWrite.Length);
            outFileStream.Write(signatureDetail, 0, signatureDetail.Length);
            outFileStream.Close();

        }
		public ClientConnection(ConnectionInfo pConnectionInfo)
		{			
			// GENSIGNFILESTATIC only matters when IP_VTRANS is empty; see below.
			VTransEnable = CYREVIA.Mercury.DataObjects.Select.SystemParameter("EODSYSTEM", "GENSIGNFILESTATIC", pConnectionInfo).ReturnObject.ToString() == "1";
			
			// Convert.ToString turns a null parameter value into an empty string, so a missing
			// IP_VTRANS counts as empty.
			IpVtrans = Convert.ToString(CYREVIA.Mercury.DataObjects.Select.SystemParameter("EODSYSTEM", "IP_VTRANS", pConnectionInfo).ReturnObject);
			try
			{
				// A port value that cannot be converted falls back to 0 instead of failing
				// construction.
				PortVtrans = Convert.ToInt32(CYREVIA.Mercury.DataObjects.Select.SystemParameter("EODSYSTEM", "PORT_VTRANS", pConnectionInfo).ReturnObject);
			}
			catch (System.Exception)
			{
				PortVtrans = 0;
			}

            // A null value converts to 0; an out-of-range value throws.
            Issuer = Convert.ToUInt16(CYREVIA.Mercury.DataObjects.Select.SystemParameter("GENERAL", "ISSUERID", pConnectionInfo).ReturnObject);

			// With no IP, signing follows GENSIGNFILESTATIC and remote signing is off. With an IP,
			// both are on and the socket is configured for later requests.
			if (IpVtrans == string.Empty)	
            {
                SignatureEnable = VTransEnable;
                VTransEnable = false;
            }
			else 
			{	
				SignatureEnable = true;
                VTransEnable = true;
				_Sockt = new CYREVIA.MessageBroker.SAMCommon.Connection.SocketConnection();
				_Sockt.IP = IpVtrans;
				_Sockt.Port = PortVtrans;
			}
			
		}
		/// <summary>
		/// Public entry point that returns the signature for a buffer, either from the service or
		/// as the placeholder.
		/// </summary>
		public byte[] SingBuffer(byte[] pData)
		{
			return GetHash(pData);
		}
		/// <summary>
		/// Gerar a hash.
		/// </summary>
		byte[] GetHash(byte[] pData )
		{
			byte[] _Hash = new byte[16];
			ushort _crc = 0;
			
			// First CRC16 over the whole input, starting from 0.
			CYREVIA.MessageBroker.CoreCommon.CRC.GetCrc16(pData, (uint)pData.Length, ref _crc);
		
			_crc = (ushort)BitUtility.SwapWord(_crc);

			ushort aux = _crc ;
			ushort t = (ushort)~_crc;

			// Bytes 0-3 hold the swapped CRC followed by its bitwise complement.
			Buffer.BlockCopy(BitConverter.GetBytes(_crc),0, _Hash, 0, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(t),0, _Hash, 2, 2);
			
			int x = BitConverter.ToInt32(_Hash, 0);

			// A second CRC16 runs over those 4 bytes, with the current _crc passed by ref.
			CYREVIA.MessageBroker.CoreCommon.CRC.GetCrc16(BitConverter.GetBytes(x), 4, ref _crc);

			t = (ushort)~_crc;

			// Bytes 4-7 hold the second CRC and its complement.
			Buffer.BlockCopy(BitConverter.GetBytes(_crc),0, _Hash, 4, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(t),0, _Hash, 6, 2);
			
			ulong z = BitConverter.ToUInt64(_Hash,0);
			// Bytes 8-15 are the bitwise complement of bytes 0-7; a byte 0x12 there becomes 0xED.
			z = ~(z);

			Buffer.BlockCopy(BitConverter.GetBytes(z),0, _Hash, 8, 8);

			return GEtSignature(_Hash);
		}

        /// <summary>
        /// Computes the same 16 bytes as GetHash but returns them directly, without contacting the
        /// signing service.
        /// </summary>
        public byte[] GHash(byte[] pData)
        {
            byte[] _Hash = new byte[16];
            ushort _crc = 0;

            CYREVIA.MessageBroker.CoreCommon.CRC.GetCrc16(pData, (uint)pData.Length, ref _crc);

            _crc = (ushort)BitUtility.SwapWord(_crc);

            ushort aux = _crc;
            ushort t = (ushort)~_crc;

            Buffer.BlockCopy(BitConverter.GetBytes(_crc), 0, _Hash, 0, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(t), 0, _Hash, 2, 2);

            int x = BitConverter.ToInt32(_Hash, 0);

            CYREVIA.MessageBroker.CoreCommon.CRC.GetCrc16(BitConverter.GetBytes(x), 4, ref _crc);

            t = (ushort)~_crc;

            Buffer.BlockCopy(BitConverter.GetBytes(_crc), 0, _Hash, 4, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(t), 0, _Hash, 6, 2);

            ulong z = BitConverter.ToUInt64(_Hash, 0);
            z = ~(z);

            Buffer.BlockCopy(BitConverter.GetBytes(z), 0, _Hash, 8, 8);
            return _Hash;
        }
			byte[] GEtSignature(byte[] pHash)
		{
			// Without remote signing the signature is 16 bytes of 0xFF.
			if (VTransEnable==false)
			{
				byte[] retorno = new byte[16];
				for (int i =0 ; i < retorno.Length ; i++)
					retorno[i] = byte.MaxValue;
				return retorno;
			}

			

			MessageBroker.MercuryStructs.THeaderMessage THeader;
			THeader = new MessageBroker.MercuryStructs.THeaderMessage();

			MessageBroker.MercuryStructs.TFixedPartMsg message1;
			message1 = new MessageBroker.MercuryStructs.TFixedPartMsg();

			MessageBroker.MercuryStructs.SignatureRequest signatureRequest;
			signatureRequest = new MessageBroker.MercuryStructs.SignatureRequest();

			THeader.HN = new byte[8]{0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF};
			signatureRequest.Hash1 = new byte[24];
			signatureRequest.Hash2 = new byte[24];
			signatureRequest.Signature = new byte[16];

			byte[] pBuffer = new byte[1024];
			int srecv = 0;


            message1.Command = 141;
            message1.Terminal = 1;
            message1.Date = (ushort)Julian.ToJulianV2(DateTime.Now);
            message1.Time = (uint)Julian.TimeToJulian(DateTime.Now);

            // The length field counts the fixed part and the request body, not the header itself.
            THeader.TamanhoMensagem = (ushort)((ushort) MessageBroker.MercuryStructs.SignatureRequest.GetSize() + (ushort) MessageBroker.MercuryStructs.TFixedPartMsg.GetSize());
            // Each 8-byte half of the hash is right-aligned in its 24-byte field, at offsets 16 to
            // 23.
            System.Buffer.BlockCopy(pHash, 0, signatureRequest.Hash1, 16, 8);
            System.Buffer.BlockCopy(pHash, 8, signatureRequest.Hash2, 16, 8);
			signatureRequest.Iss_id = Issuer;
			signatureRequest.Signature = new byte[16]{0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF,0xFF};

			if (_Sockt.Connect())
			{
				byte[] pMessage = new byte[MessageBroker.MercuryStructs.THeaderMessage.GetSize() + MessageBroker.MercuryStructs.SignatureRequest.GetSize() + MessageBroker.MercuryStructs.TFixedPartMsg.GetSize()];

				Buffer.BlockCopy(MessageBroker.CoreCommon.StructureMarshal.FromStructure( THeader,MessageBroker.MercuryStructs.THeaderMessage.GetSize()),0,pMessage,0,MessageBroker.MercuryStructs.THeaderMessage.GetSize());
				Buffer.BlockCopy(MessageBroker.CoreCommon.StructureMarshal.FromStructure( message1,MessageBroker.MercuryStructs.TFixedPartMsg.GetSize()),0,pMessage,MessageBroker.MercuryStructs.THeaderMessage.GetSize(),MessageBroker.MercuryStructs.TFixedPartMsg.GetSize());
				Buffer.BlockCopy(MessageBroker.CoreCommon.StructureMarshal.FromStructure( signatureRequest,MessageBroker.MercuryStructs.SignatureRequest.GetSize()),0,pMessage,MessageBroker.MercuryStructs.THeaderMessage.GetSize() + MessageBroker.MercuryStructs.TFixedPartMsg.GetSize(),MessageBroker.MercuryStructs.SignatureRequest.GetSize());

				// On success, pBuffer is replaced by the reply and srecv holds its length.
				if (_Sockt.SendBuffer(pMessage,pMessage.Length, out pBuffer, out srecv))
				{
				
				// The reply is read as a header, then a fixed response part right after it, then
				// the signature response after both.
				MessageBroker.MercuryStructs.THeaderMessage header = (MessageBroker.MercuryStructs.THeaderMessage)MessageBroker.CoreCommon.StructureMarshal.FromBytes(pBuffer , 
					MessageBroker.MercuryStructs.THeaderMessage.GetSize() , typeof(MessageBroker.MercuryStructs.THeaderMessage));

				MessageBroker.MercuryStructs.TFixedPartResp resp = (MessageBroker.MercuryStructs.TFixedPartResp)MessageBroker.CoreCommon.StructureMarshal.FromBytes(pBuffer , 
					MessageBroker.MercuryStructs.TFixedPartResp.GetSize() , typeof(MessageBroker.MercuryStructs.TFixedPartResp), MessageBroker.MercuryStructs.THeaderMessage.GetSize());
				// Status 0 means the service signed the hash; its Hash1 field becomes the returned
				// signature, and any other status yields null.
				if (resp.Status == 0)
				{
					MessageBroker.MercuryStructs.SignatureResponse respSU = (MessageBroker.MercuryStructs.SignatureResponse)MessageBroker.CoreCommon.StructureMarshal.FromBytes(pBuffer , 
						MessageBroker.MercuryStructs.SignatureResponse.GetSize() , typeof(MessageBroker.MercuryStructs.SignatureResponse), MessageBroker.MercuryStructs.THeaderMessage.GetSize() + MessageBroker.MercuryStructs.TFixedPartResp.GetSize());
					pBuffer = respSU.Hash1;
					Console.WriteLine("Arquivo Assinado com sucesso " + BitConverter.ToString(respSU.Hash1));
				}
				else
				{
					Console.WriteLine("Problemas na assinatura do arquivo " +  resp.Status);
					pBuffer = null;
				}
				}else
				{
					Console.WriteLine("Problemas na conexão com o Vtrans");
					pBuffer = null;
				}
				// The connection is closed after each request, so every signature opens a fresh
				// connection.
				_Sockt.Close();

			} 
			return pBuffer;
		}

	}
}
