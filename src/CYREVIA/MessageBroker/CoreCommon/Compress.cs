using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using CYREVIA.MessageBroker.ProtocolAdapterStructs;

namespace CYREVIA.MessageBroker.CoreCommon
{
	/// <summary>
	/// Class that implements operations to compress data using <see cref="System.IO.Compression::GZipStream"/>.
	/// </summary>
	public static class Compress
	{
		/// <summary>
		/// Compress the array if <paramref name="pResponseArray"/> is shorter than <paramref name="pVerifyArray"/>
		/// </summary>
		/// <param name="pVerifyArray">Input array to be verified for an eventual reduction in size after GZIP compression</param>
		/// <param name="pResponseArray">Output array</param>
		/// <returns>
        /// <c>true</c> if <paramref name="pResponseArray"/> is shorter than
		/// <paramref name="pVerifyArray"/>. False if <paramref name="pResponseArray"/> is longer
		/// or they have the same length.
		/// </returns>
		public static bool VerifyCompress(byte[] pVerifyArray, out byte[] pResponseArray)
		{
			//Verify
			bool lIsCompressed = false;

			//Compress
			pResponseArray = CompactData(pVerifyArray);

			//Compare Sizes
            if ( pVerifyArray.Length <= pResponseArray.Length)
				pResponseArray = pVerifyArray;
            else 
				lIsCompressed = true;

			// An equal size counts as not compressed, and the original array is returned in
			// pResponseArray.
			return lIsCompressed;
		}

		/// <summary>
		/// Verify if the compressed array is smaller than the actual one. If this happen, adds the 
		/// compress flag to <paramref name="pHeader"/>.
		/// </summary>
		/// <param name="pHeader">Packet header that receives modification in compressing</param>
		/// <param name="pVerifyArray">Input array to be verified</param>
		/// <param name="pResponseArray">Response array</param>
		public static void VerifyCompress(ref ProtocolHeader pHeader, byte[] pVerifyArray, out byte[] pResponseArray)
		{
			//Verify
			var lIsCompressed = VerifyCompress(pVerifyArray, out pResponseArray);

			//Modify Header
            if (lIsCompressed)
                pHeader.Flags = (byte)(pHeader.Flags + 2);
		}

		/// <summary>
		/// Descompacta o array de dados se existir o valor de descompactar na flag.
		/// </summary>
		/// <param name="pHeader">Informações do cabeçalho que possuem as flags.</param>
		/// <param name="pDataWithoutCRC">Dados sem CRC</param>
		/// <param name="pData">Dados</param>
		/// <returns>True se sucesso, false caso contrário.</returns>
		public static bool DescompactData(ref ProtocolHeader pHeader, ref byte[] pDataWithoutCRC, ref byte[] pData)
		{
            var lReply = false;

			try
			{
				// Bit value 2 of Flags marks a compressed body; VerifyCompress sets it by adding
				// 2.
				if ((pHeader.Flags & 2) > 0)
				{
					//Nova array sem o cabeçalho
					var lCompressed = new byte[pDataWithoutCRC.Length - pHeader.GetSize()];
					// The body after the header starts with the 4-byte original length written by
					// CompactData.
					Buffer.BlockCopy(pDataWithoutCRC, pHeader.GetSize(), lCompressed, 0, lCompressed.Length);

					//Descompacta os dados.
					var lDescompactado = Decompress(lCompressed);
					// ContentLength is updated before the header is re-serialised, so the rebuilt
					// data describes the decompressed body.
					pHeader.ContentLength = Convert.ToUInt32(lDescompactado.Length);

					//Cria o dado sem o CRC
					var lLista = new List<byte>();
					lLista.AddRange(StructureMarshal.FromStructure(pHeader.Structure, pHeader.GetSize()));
					lLista.AddRange(lDescompactado);
					// Result is the header followed by the decompressed body. pData is replaced by
					// a zeroed array of the same length, not filled here.
					pDataWithoutCRC = lLista.ToArray();

					//Realocar o novo Data Avatar
					pData = new byte[pDataWithoutCRC.Length];

					lReply = true;
				}
				else
					lReply = true;
			}
			catch
			{
                // Any failure, including a length mismatch or a corrupt stream, is reported as
                // false. By then pHeader may already have been changed.
                lReply = false;
			}

			return lReply;
		}

		/// <summary>
		/// Descompacta Byte Array usando o GZIP.
		/// </summary>
		/// <param name="pCompressed">Bytes comprecido</param>
		/// <returns>Dados descompactado</returns>
		public static byte[] Decompress(byte[] pCompressed)
		{
			// Expected layout: a 4-byte original length in machine byte order, then GZip data.
			// Fewer than 4 bytes throws.
			using (var lMemoryStream = new MemoryStream())
			{
				//Descobre o tamanho original
				var lTamanho = BitConverter.ToUInt32(pCompressed, 0);

				//Monta os dados
				var lTamanhoData = pCompressed.Length - 4;

				//Cria o array e descompacta
				lMemoryStream.Write(pCompressed, 4, lTamanhoData);

				lMemoryStream.Position = 0;

				using (var lDescompactado = new MemoryStream())
				{
					using (var lGZIPStream = new GZipStream(lMemoryStream, CompressionMode.Decompress))
					{
						var lBuffer = new byte[4096];
						// Reads at most the declared length in 4096-byte chunks, so output never
						// grows past it; a declared 10000 yields at most 10000 bytes.
						long lRestante = lTamanho;
						int lCount;
						while (lRestante > 0 && (lCount = lGZIPStream.Read(lBuffer, 0, (int)Math.Min(lBuffer.Length, lRestante))) > 0)
						{
							lDescompactado.Write(lBuffer, 0, lCount);
							lRestante -= lCount;
						}
					}

					//O tamanho descompactado deve coincidir com o tamanho original
					if (lDescompactado.Length != lTamanho)
						throw new InvalidDataException("Decompressed length does not match the declared length.");

					return lDescompactado.ToArray();
				}
			}
		}

		/// <summary>
		/// Compacta Byte Array usando o GZIP.
		/// </summary>
		/// <param name="pBuffer">Buffer a ser compactado</param>
		/// <returns>Dados compactados.</returns>
		public static byte[] CompactData(byte[] pBuffer)
		{
			// leaveOpen is true so lPostData can still be read once the GZip stream is disposed.
			// Disposing writes the final block, so reading must come after the using block.
			var lPostData = new MemoryStream();

			//Escreve o Array Compactado.
			using (var lMemStream = new GZipStream(lPostData, CompressionMode.Compress, true))
			{

				lMemStream.Write(pBuffer, 0, pBuffer.Length);
			}

			// Rewinds to copy out everything written.
			lPostData.Position = 0;

			//Passa resultado para o array
			var lCompactado = new byte[lPostData.Length];
			lPostData.Read(lCompactado, 0, lCompactado.Length);
			// The output is a 4-byte original length followed by the GZip data: 1000 input bytes
			// compressing to 300 give 304. Decompress reads this layout.
			var lData = new byte[lCompactado.Length + 4];

			//Copia o conteúdo
			Buffer.BlockCopy(lCompactado, 0, lData, 4, lCompactado.Length);

			//Copia o tamanho original
			Buffer.BlockCopy(BitConverter.GetBytes(pBuffer.Length), 0, lData, 0, 4);

			return lData;
		}
	}
}
