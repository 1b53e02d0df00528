using System;
using System.Globalization;
using System.IO;
using System.Text;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.EOD.DataObjects
{
	/// <summary>
	/// Field types of a binary file layout; EFD_DATATYPE holds the .NET type name ("System.Int32"
	/// or "Int32") and is parsed to this enum ignoring case.
	/// </summary>
	public enum EODTypeCode
	{
		Boolean,
		Char,
		SByte,
		Byte,
		Int16,
		UInt16,
		Int32,
		UInt32,
		Int64,
		UInt64,
		Single,
		Double,
		String
	}

	/// <summary>
	/// Conversion of field values to the bytes of an EOD binary file, and the folder where the
	/// binaries of a version are kept (system parameter EODSYSTEM / EOD_BINARYPATH, then
	/// &lt;EVI_CODE&gt;\&lt;version&gt;).
	/// </summary>
	public static class EODControlFile
	{
		private static readonly Encoding gEncoding = Encoding.GetEncoding("ISO-8859-1");

		/// <summary>
		/// Text of the value as it goes to the file: texts padded with spaces or cut to pSize
		/// characters, an empty number or flag becomes "0".
		/// </summary>
		public static string SetChars(string pValue, EODTypeCode pType, int pSize)
		{
			string lValue = pValue == null ? string.Empty : pValue;

			if (pType == EODTypeCode.String || pType == EODTypeCode.Char)
				return lValue.PadRight(pSize).Substring(0, pSize);

			lValue = lValue.Trim();
			return lValue.Length == 0 ? "0" : lValue;
		}

		/// <summary>
		/// Bytes of the value: texts in ISO-8859-1, numbers in their binary form with the byte
		/// order of the target platform (pFlLittleBig 1 = x86/little endian, 0 = PowerPC/big
		/// endian).
		/// </summary>
		public static byte[] SwapFields(string pValue, int pFlLittleBig, EODTypeCode pType, int pSize)
		{
			byte[] lBytes;

			switch (pType)
			{
				case EODTypeCode.String:
				case EODTypeCode.Char:
					return gEncoding.GetBytes(pValue);
				case EODTypeCode.Boolean:
					return new byte[] { (byte)(pValue == "1" || pValue.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) };
				case EODTypeCode.Byte:
					return new byte[] { (byte)ToNumber(pValue) };
				case EODTypeCode.SByte:
					return new byte[] { unchecked((byte)(sbyte)ToNumber(pValue)) };
				case EODTypeCode.Int16:
					lBytes = BitConverter.GetBytes((short)ToNumber(pValue));
					break;
				case EODTypeCode.UInt16:
					lBytes = BitConverter.GetBytes((ushort)ToNumber(pValue));
					break;
				case EODTypeCode.Int32:
					lBytes = BitConverter.GetBytes((int)ToNumber(pValue));
					break;
				case EODTypeCode.UInt32:
					lBytes = BitConverter.GetBytes((uint)ToNumber(pValue));
					break;
				case EODTypeCode.Int64:
					lBytes = BitConverter.GetBytes((long)ToNumber(pValue));
					break;
				case EODTypeCode.UInt64:
					lBytes = BitConverter.GetBytes((ulong)ToNumber(pValue));
					break;
				case EODTypeCode.Single:
					lBytes = BitConverter.GetBytes((float)ToNumber(pValue));
					break;
				default:
					lBytes = BitConverter.GetBytes((double)ToNumber(pValue));
					break;
			}

			if (BitConverter.IsLittleEndian != (pFlLittleBig == 1))
				Array.Reverse(lBytes);
			return lBytes;
		}

		/// <summary>
		/// Writes the field at pOffSet taking exactly pSize bytes (shorter values are completed
		/// with zeros, on the high-order side for numbers) and returns the offset after it.
		/// </summary>
		public static int SetBits(ref MemoryStream pStream, ref int pOffSet, int pSize, byte[] pBytes, EODTypeCode pType, int pFlLittleBig)
		{
			byte[] lField = new byte[pSize];
			int lLength = Math.Min(pSize, pBytes.Length);
			bool lBigEndianNumber = pType != EODTypeCode.String && pType != EODTypeCode.Char && pFlLittleBig != 1;

			if (lBigEndianNumber)
				Buffer.BlockCopy(pBytes, pBytes.Length - lLength, lField, pSize - lLength, lLength);
			else
				Buffer.BlockCopy(pBytes, 0, lField, 0, lLength);

			pStream.Position = pOffSet;
			pStream.Write(lField, 0, pSize);
			pOffSet += pSize;
			return pOffSet;
		}

		/// <summary>
		/// Folder of the binaries of one version of an EVI code.
		/// </summary>
		public static string GetBinFolder(decimal pVersion, string pEviCode, ConnectionInfo pConnInfo)
		{
			string lBasePath = Select.SystemParameter("EODSYSTEM", "EOD_BINARYPATH", pConnInfo).ReturnObject.ToString();
			return Path.Combine(Path.Combine(lBasePath, pEviCode), pVersion.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Deletes the binaries already generated for this version (general and per company).
		/// </summary>
		public static void DeleteBinFile(decimal pVersion, string pEviCode, ConnectionInfo pConnInfo)
		{
			string lFolder = GetBinFolder(pVersion, pEviCode, pConnInfo);
			if (Directory.Exists(lFolder))
				Directory.Delete(lFolder, true);
		}

		private static decimal ToNumber(string pValue)
		{
			// Values come from DataRow.ToString(), which formats numbers with the current culture.
			return decimal.Parse(pValue, NumberStyles.Any, CultureInfo.CurrentCulture);
		}
	}
}
