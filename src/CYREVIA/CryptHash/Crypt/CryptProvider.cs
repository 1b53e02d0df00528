namespace CYREVIA.CryptHash.Crypt
{
	/// <summary>
	/// Providers of crypt.
	/// </summary>
	public enum CryptProvider
	{
		/// <summary>
		/// Rijndael is 0, so default(CryptProvider) matches the parameterless Crypt constructor.
		/// </summary>
		Rijndael,
		RC2,
		DES,
		TripleDES
	}
}
