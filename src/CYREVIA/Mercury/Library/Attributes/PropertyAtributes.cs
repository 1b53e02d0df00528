/*
 * Declares two integer-backed enums for variable kinds and input control kinds, numbered from zero
 * in listed order.
 */
namespace CYREVIA.Mercury.Library.Attributes
{
	public enum VarType : int
	{
		Integer,
		String,
		Decimal,
		DateTime,
		Object,
		Time,
		Bit,
        Currency,
        Percent,
        Float
	}
	public enum InterfaceType : int
	{
		TextBox,
		CheckBox,
		ComboBox,
		Date,
		Time,
		Bit
	}
}
