/*
 * Describes the KeyTypes table's six columns as shared DataField descriptors that are built once,
 * on first use of the class, and returned unchanged by the getters.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class KeyTypesTd
	{	
		public static string TableName { get { return "KeyTypes"; } }

		public static DataField _KT_CODE { get { return gKT_CODE; } }

		public static DataField _KT_DESC { get { return gKT_DESC; } }

		public static DataField _KT_EODCODE { get { return gKT_EODCODE; } }

		public static DataField _KT_STATUS { get { return gKT_STATUS; } }

		public static DataField _KT_REGDATE { get { return gKT_REGDATE; } }

		public static DataField _KT_REGUSER { get { return gKT_REGUSER; } }

		/// <summary>
		/// KT_CODE is declared String and KT_EODCODE Integer, so these two code-named columns are
		/// read and written with different types.
		/// </summary>
		private static DataField gKT_CODE = new DataField("KT_CODE", DataFieldType.String);
		private static DataField gKT_DESC = new DataField("KT_DESC", DataFieldType.String);
		private static DataField gKT_EODCODE = new DataField("KT_EODCODE", DataFieldType.Integer);
		private static DataField gKT_STATUS = new DataField("KT_STATUS", DataFieldType.String);
		private static DataField gKT_REGDATE = new DataField("KT_REGDATE", DataFieldType.DateTime);
		private static DataField gKT_REGUSER = new DataField("KT_REGUSER", DataFieldType.String);
	}
}
#endregion
