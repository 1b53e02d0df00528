/*
 * Holds a signature validation result in a versioned binary layout: a version byte, an Int32
 * status, an Int32 entry count, then each SignatureResponse marshalled at
 * SignatureResponse.GetSize() bytes. The buffer constructor parses this layout and ToArray writes
 * it. Both handle only version 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYREVIA.MessageBroker.CoreCommon;

namespace CYREVIA.MessageBroker.MercuryStructs
{
    public class ValidationSignatureResult
    {
        private int _status;
        private Byte _version;
        private List<SignatureResponse> _SignatureResponse;
		public Byte Version
        {
            get
            {
                return this._version;
            }
        }
        public int Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
		public List<SignatureResponse> SignResponse
		{
			get
			{
				return this._SignatureResponse;
			}
			set
			{
				this._SignatureResponse = value;
			}
		}
		/// <summary>
		/// Leaves the version at 0, so ToArray on this instance writes no version-1 fields.
		/// </summary>
		public ValidationSignatureResult()
        {
            this._SignatureResponse = new List<SignatureResponse>();
        }
        public ValidationSignatureResult(Byte pVersion)
        {
            this._version = pVersion;
            this._SignatureResponse = new List<SignatureResponse>();
        }
        /// <summary>
        /// A null buffer leaves the version at 0 and the list null, while the other constructors
        /// always create an empty list.
        /// </summary>
        public ValidationSignatureResult(byte[] pBuffer)
        {
            if (pBuffer != null)
            {
				ByteStreamReader byteStreamreader = new ByteStreamReader(pBuffer);

				this._version = byteStreamreader.GetByte();

				switch (this._version)
				{
					case 1:
						this.Status = byteStreamreader.GetInt32();
						int numberOfAppIds = byteStreamreader.GetInt32();
						int entrySize = SignatureResponse.GetSize();
						// The bytes after the version byte and the two Int32 headers, so length
						// minus 9. For example, a 109-byte buffer with 20-byte entries allows at
						// most 5 entries.
						int remainingBytes = pBuffer.Length - (sizeof(byte) + 2 * sizeof(int));
						if (numberOfAppIds < 0 || (entrySize > 0 && numberOfAppIds > remainingBytes / entrySize))
						{
							throw new ArgumentException("Invalid number of signature responses in buffer.", "pBuffer");
						}
						this.SignResponse = new List<SignatureResponse>(numberOfAppIds);

						for (int k = 0; k < numberOfAppIds; k++)
						{
							this.SignResponse.Add((SignatureResponse)StructureMarshal.FromBytes(byteStreamreader.GetBytes(SignatureResponse.GetSize()), SignatureResponse.GetSize(), typeof(SignatureResponse)));
						}
						break;
					// Any other version keeps a null list and a status of 0.
					default:
						break;
				}
            }
        }
		public byte[] ToArray()
		{
			ByteStreamWritter byteStreamWriter = new ByteStreamWritter();

			switch (this._version)
			{
				case 1:

					byteStreamWriter.WriteByte(this._version);
					byteStreamWriter.WriteInt32(this._status);
					// A null list is written as count 0, so parsing the result yields an empty
					// list.
					if(this._SignatureResponse != null)
                    {
						byteStreamWriter.WriteInt32(this._SignatureResponse.Count);

						foreach (SignatureResponse cert in this._SignatureResponse)
						{
							byteStreamWriter.WriteBytes(StructureMarshal.FromStructure(cert, SignatureResponse.GetSize()));
						}
					}
                    else
                    {
						byteStreamWriter.WriteInt32(0);
					}
					break;
			}

			return byteStreamWriter.ToArray();
		}
	}
}
