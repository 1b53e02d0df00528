namespace CYREVIA.Framework.DataBase
{
	/// <summary>
	/// Enum que indica o tipo de item comparado.
	/// </summary>
	public enum ItemType
	{
		/// <summary>
		/// Item tipo número
		/// </summary>
		Decimal = 0,
		/// <summary>
		/// Item tipo caracter
		/// </summary>
		String = 1,
		/// <summary>
		/// Item tipo data
		/// </summary>
		Date = 2,
		/// <summary>
		/// Item tipo blob
		/// </summary>
		Blob = 3,
		/// <summary>
		/// Item tipo nulo
		/// </summary>
		Null = 4,
		/// <summary>
		/// Item tipo caracter longo
		/// </summary>
		LongText = 5,
		/// <summary>
		/// Other names the callers use for the number and character items (same values)
		/// </summary>
		Number = Decimal,
		Integer = Decimal,
		Numeric = Decimal,
		Varchar = String,
		Text = String,
		Character = String
	}
}
