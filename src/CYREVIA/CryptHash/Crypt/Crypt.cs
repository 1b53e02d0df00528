using System;

namespace CYREVIA.CryptHash.Crypt
{
	/// <summary>
	/// Crypt holding a key. Default provider is Rijndael.
	/// </summary>
	public class Crypt
	{
		/// <summary>
		/// Chooses the IV length in SetIV; only the constructors set it.
		/// </summary>
		private CryptProvider _cryptProvider;
		private System.Security.Cryptography.SymmetricAlgorithm _algorithm;
		
		private string _key = string.Empty;

		/// <summary>
		/// Gets or sets key of Cryptor.
		/// </summary>
		public string Key
		{
			set
			{
				_key = value;	
			}
			get
			{
				return _key;
			}
		}

		/// <summary>
		///  Create a new instance of the crypt with default provider (Rijndael).
		/// </summary>
		public Crypt()
		{
			_algorithm = new System.Security.Cryptography.RijndaelManaged();
			_algorithm.Mode = System.Security.Cryptography.CipherMode.CBC;
			_cryptProvider = CryptProvider.Rijndael;
		}

		/// <summary>
		/// Initalizes Encryptor.
		/// </summary>
		/// <param name="cryptProvider">Provider of Encryptor.</param>
		public Crypt(CryptProvider cryptProvider)
		{
			// A value outside these cases leaves _algorithm null, so setting Mode below throws
			// NullReferenceException.
			switch (cryptProvider)
			{
				case CryptProvider.Rijndael:
					_algorithm = new System.Security.Cryptography.RijndaelManaged();
					_cryptProvider = CryptProvider.Rijndael;
					break;
				
				case CryptProvider.RC2:
					_algorithm = new System.Security.Cryptography.RC2CryptoServiceProvider();
					_cryptProvider = CryptProvider.RC2;
					break;
				
				case CryptProvider.DES:
					_algorithm = new System.Security.Cryptography.DESCryptoServiceProvider();
					_cryptProvider = CryptProvider.DES;
					break;
				
				case CryptProvider.TripleDES:
					_algorithm = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
					_cryptProvider = CryptProvider.TripleDES;
					break;
			}
			
			_algorithm.Mode = System.Security.Cryptography.CipherMode.CBC;
		}

		/// <summary>
		/// Set IV as correct for algorithm.
		/// </summary>
		private void SetIV()
		{
			// The IV length must equal the block size in bytes: 16 for Rijndael's default 128-bit
			// block, 8 for RC2, DES and TripleDES. Encrypt and Decrypt both call this, so both
			// sides use the same IV.
			switch (_cryptProvider)
			{
				case CryptProvider.Rijndael:
					_algorithm.IV = new byte[] {0x0F, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9, 0x05, 0x46, 0x9C, 0xEA, 0xA8, 0x4B, 0x73, 0xCC};
					break;

				default:
					_algorithm.IV = new byte[] {0x0F, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9};
					break;
			}
		}

		/// <summary>
		/// Gets key in correct length of Encryptor.
		/// </summary>
		/// <returns>Key in right length.</returns>
		public virtual byte[] GetKey()
		{
			string Salt = string.Empty;
			
			// Check key is correct length
			if (_algorithm.LegalKeySizes.Length > 0)
			{
				// Counts each character as one byte.
				int keySize = _key.Length * 8;

				int minSize = _algorithm.LegalKeySizes[0].MinSize;
				int maxSize = _algorithm.LegalKeySizes[0].MaxSize;
				int skipSize = _algorithm.LegalKeySizes[0].SkipSize;

				// Only the first LegalKeySizes entry is used. This rewrites _key, so Key returns
				// the adjusted value after any Encrypt or Decrypt.
				if (keySize > maxSize)
				{
					// Key too big, shorten
					_key = _key.Substring(0, maxSize / 8);
				}
				else if (keySize < maxSize)
				{
					// Key too small, pad
					int validSize = keySize <= minSize ? minSize : keySize - (keySize % skipSize) + skipSize;

					// For Rijndael (128 to 256 bits, step 64): 10 characters (80 bits) pad to 16;
					// 20 characters (160 bits) round up to 192 bits, 24 characters; 24 characters
					// (192 bits, already legal) still step up to 256 bits, 32 characters.
					if (keySize < validSize)
					{
						_key = _key.PadRight(validSize / 8, '*');
					}
				}
			}

			System.Security.Cryptography.PasswordDeriveBytes passwordDeriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(_key, System.Text.Encoding.ASCII.GetBytes(Salt));

			// One derived byte per key character, which the adjustment above makes a legal key
			// length.
			return passwordDeriveBytes.GetBytes(_key.Length);
		}
		
		/// <summary>
		/// Crypt a string.
		/// </summary>
		/// <param name="plainText">String to be encrypted.</param>
		/// <returns>Encrypted string.</returns>
		public virtual string Encrypt(string plainText)
		{
			// Characters outside ASCII become '?' and do not round-trip.
			byte[] plainBytes	= System.Text.Encoding.ASCII.GetBytes(plainText);			
			byte[] keyBytes		= GetKey();
			
			// Key and IV are set before CreateEncryptor because the transform uses the values
			// current when it is created.
			_algorithm.Key	= keyBytes;
			
			SetIV();

			System.Security.Cryptography.ICryptoTransform encryptor = _algorithm.CreateEncryptor();

			System.IO.MemoryStream memoryStream			= new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cryptoStream	= new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);

			cryptoStream.Write(plainBytes, 0, plainBytes.Length);
			// Writes the final padded block; without it the last block is missing from the output.
			cryptoStream.FlushFinalBlock();

			byte[] cryptoBytes = memoryStream.ToArray();

			return Convert.ToBase64String(cryptoBytes, 0, cryptoBytes.GetLength(0));
		}

		/// <summary>
		///  Decrypt a string.
		/// </summary>
		/// <param name="cryptoText">String to be decrypted.</param>
		/// <returns>Decrypted string.</returns>
		public virtual string Decrypt(string cryptoText)
		{
			// Invalid Base64 throws FormatException here, outside the try, instead of returning
			// null.
			byte[] cryptoBytes	= Convert.FromBase64String(cryptoText);
			byte[] keyBytes		= GetKey();
		
			_algorithm.Key	= keyBytes;
			
			SetIV();

			System.Security.Cryptography.ICryptoTransform decryptor = _algorithm.CreateDecryptor();

			// Decryption errors, such as bad padding from a wrong key, return null.
			try
			{
				System.IO.MemoryStream memoryStream			= new System.IO.MemoryStream(cryptoBytes, 0, cryptoBytes.Length);
				System.Security.Cryptography.CryptoStream cryptoStream	= new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
				System.IO.StreamReader streamReader						= new System.IO.StreamReader(cryptoStream);

				return streamReader.ReadToEnd();
			}
			catch
			{
				return null;
			}
		}
	}
}
