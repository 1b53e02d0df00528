namespace CYREVIA.CryptHash.Hash
{
	/// <summary>
	/// Providers of hash.
	/// </summary>
	public enum HashProvider
	{
		/// <summary>
		/// SHA1 is 0, so default(HashProvider) matches the parameterless Hash constructor.
		/// </summary>
		SHA1,
		SHA256,
		SHA384,
		SHA512,
		MD5
	}
}
