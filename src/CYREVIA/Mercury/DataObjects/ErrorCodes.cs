/*
 * Holds fixed key strings reported when connection information, a database or a transaction is
 * missing; each property returns a constant literal.
 */
namespace CYREVIA.Mercury.DataObjects
{
	public static class ErrorCodes
	{

		#region " CONNECTION "
		public static string ConnectionInfo_CannotBeNull { get { return "ConnectionInfo_Cannot_Be_Null"; } }
		public static string DataBase_CannotBeNull { get { return "Database_Cannot_Be_Null"; } }
		public static string Transaction_CannotBeNull { get { return "Transaction_Cannot_Be_Null"; } }
		#endregion

	}

}
