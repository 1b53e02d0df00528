using System;

namespace CYREVIA.CryptHash.Hash
{
	/// <summary>
	/// Hashes text and files. Default provider is SHA1.
	/// </summary>
	public class Hash
	{		
		/// <summary>
		/// One instance is reused by every GetHash call on this object.
		/// </summary>
		private System.Security.Cryptography.HashAlgorithm _algorithm;
		
		public Hash()
		{
			_algorithm = new System.Security.Cryptography.SHA1Managed();
		}
		
		/// <summary>
		/// Initializes hash.
		/// </summary>
		/// <param name="hashProvider">Provider of hash.</param>
		public Hash(HashProvider hashProvider)
		{
			// An undefined value leaves _algorithm null, and GetHash then throws.
			switch (hashProvider)
			{
				case HashProvider.MD5:
					_algorithm = new System.Security.Cryptography.MD5CryptoServiceProvider();
					break;

				case HashProvider.SHA1:
					_algorithm = new System.Security.Cryptography.SHA1Managed();
					break;

				case HashProvider.SHA256:
					_algorithm = new System.Security.Cryptography.SHA256Managed();
					break;

				case HashProvider.SHA384:
					_algorithm = new System.Security.Cryptography.SHA384Managed();
					break;

				case HashProvider.SHA512:
					_algorithm = new System.Security.Cryptography.SHA512Managed();
					break;
			}
		}

		/// <summary>
		/// Gets hash of string.
		/// </summary>
		/// <param name="plainText">Text to be hashed.</param>
		/// <returns>Hash as Base64 string.</returns>
		public string GetHash(string plainText)
		{
			// UTF-8 here, unlike the ASCII used by Crypt, so non-ASCII text keeps its distinct
			// bytes.
			byte[] hash = _algorithm.ComputeHash(System.Text.Encoding.UTF8.GetBytes(plainText));
			
			return Convert.ToBase64String(hash, 0, hash.Length);
		}
		
		/// <summary>
		/// Gets hash of file.
		/// </summary>
		/// <param name="fileStream">File's Stream.</param>
		/// <returns>Hash as Base64 string.</returns>
		public string GetHash(System.IO.FileStream fileStream)
		{
			// Hashes from the stream's current position to its end.
			byte[] hash = _algorithm.ComputeHash(fileStream);

			// Closes the caller's stream on success; an exception from ComputeHash leaves it open.
			fileStream.Close();
			
			return Convert.ToBase64String(hash, 0, hash.Length);	
		}
	}
}
