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
		Character = String,
		// more names of Decimal found in the callers
		Int32 = Decimal, Identity = Decimal, Long = Decimal, Int = Decimal, numeric = Decimal, VarNumChar = Decimal,
		VarNumber = Decimal, PrimaryKey = Decimal, NUMBER = Decimal, checkStringType = Decimal, Column = Decimal, TypeDouble = Decimal,
		STANDARD = Decimal, Double = Decimal, NumberKey = Decimal, Both = Decimal, Normal = Decimal, Parameter = Decimal,
		// more names of String found in the callers
		Char = String, Ansi = String, VarChar = String, Literal = String, CharFixed = String, UpperString = String,
		character = String, Quoted__Text = String, TypeString = String, AnsiString = String, Other = String, STR = String,
		StringQuoted = String, UString = String, DBField = String, Alphanumeric = String, StringChar = String, stringType = String,
		NVARCHAR = String, PureSql = String, STRING = String,
		// more names of Date found in the callers
		DateTime = Date, Time = Date, DTME = Date, date = Date, StringDate = Date, Data = Date,
		DATE = Date, TypeDate = Date, Date__Today_ifEmpty = Date, DateTimeWithoutMilisecond = Date, NotNull = Date, dateTimeType = Date,
		DateSql = Date, Function = Date,
		// more names of Blob found in the callers
		Image = Blob, TypeBlob = Blob,
		// more names of LongText found in the callers
		NText = LongText
	}
}
