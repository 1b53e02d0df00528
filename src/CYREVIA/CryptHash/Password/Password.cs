/*
 * Rewrites the password value in a connection string by turning each character into two hex digits
 * and back again. Both connection-string methods take the first segment containing "PASSWORD" in
 * any case, strip the key and '=', code its value, then rebuild the string around the coded value.
 */
using System;
using System.Text.RegularExpressions;

namespace CYREVIA.CryptHash.Password
{
	/// <summary>
	/// Encodes and decodes passwords in connection strings.
	/// </summary>
	public static class Password
	{
		public static string DecodeConnectionString(string pConnectionString)
		{
			string returnStr = string.Empty;
			string passwordEncodeStr = string.Empty;

			string[] strArr = pConnectionString.Split(';');

			foreach (string item in strArr)
			{
				if (item.ToUpper().Contains("PASSWORD"))
				{
					passwordEncodeStr = item;
					break;
				}
			}

			// Uppercasing here is harmless because the coded value holds only hex digits.
			passwordEncodeStr = passwordEncodeStr.ToUpper().Replace("PASSWORD", "").Replace("=", "");
			passwordEncodeStr = DecodePassword(passwordEncodeStr);

			foreach (string item in strArr)
			{
				string tempStr = item;

				// Segments of length 0 or 1, such as the empty one after a trailing ';', are
				// dropped, and every kept segment ends with ';'.
				if (tempStr.Length > 1)
				{
					// The value starts 9 characters past "PASSWORD", which assumes the form
					// "Password=".
					if (item.ToUpper().Contains("PASSWORD"))
						tempStr = item.Replace(item.Substring(item.ToUpper().IndexOf("PASSWORD") + 9).Replace(";", ""), passwordEncodeStr).Replace(";", "");

					returnStr += tempStr + ";";
				}
			}

			return returnStr;
		}

		public static string EncodeConnectionString(string pConnectionString)
		{
			string returnStr = string.Empty;
			string passwordEncodeStr = string.Empty;

			string[] strArr = pConnectionString.Split(';');

			foreach (string item in strArr)
			{
				if (item.ToUpper().Contains("PASSWORD"))
				{
					passwordEncodeStr = item;
					break;
				}
			}

			// Case-insensitive removal keeps the plain password's own letter case.
			passwordEncodeStr = Regex.Replace(passwordEncodeStr, "PASSWORD", "", RegexOptions.IgnoreCase).Replace("=", "");
			passwordEncodeStr = EncodePassword(passwordEncodeStr);

			foreach (string item in strArr)
			{
				string tempStr = item;

				if (tempStr.Length > 1)
				{
					if (item.ToUpper().Contains("PASSWORD"))
						tempStr = item.Replace(item.Substring(item.ToUpper().IndexOf("PASSWORD") + 9).Replace(";", ""), passwordEncodeStr).Replace(";", "");

					returnStr += tempStr + ";";
				}
			}

			return returnStr;
		}

		public static string EncodePassword(string pText)
		{
			string result = string.Empty;

			// For 'A' (0x41), ~0x41 ^ 0xAA is 0xFFFFFF14, so "FFFFFF14" is cut to "14".
			for (int i = 0; i < pText.Length; i++)
				result += Convert.ToInt32(~pText[i] ^ 0xAA).ToString("X").Remove(0,6);

			return result;
		}

		public static string DecodePassword(string pText)
		{
			string result = string.Empty;

			try
			{
				// Each pair is padded back to eight digits, so "14" becomes 0xFFFFFF14 and
				// inverting and XORing gives 'A'.
				for (int i = 0; i < pText.Length / 2; i++)
					result += Convert.ToChar(~(Convert.ToInt32("0x" + pText.Substring(i * 2, 2).PadLeft(8, 'F'), 16)) ^ 0xAA);
			}
			catch
			{
				result = string.Empty;
			}

			return result;
		}
	}
}
