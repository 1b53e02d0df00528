/*
 * Describes the HOTLISTREASON table as nine shared DataField descriptors. Each is built once from
 * a column name and type and returned by its getter. The class has no key list or query text.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class HotListReasonTd
	{	
		public static string TableName { get { return "HOTLISTREASON"; } }
		
		/// <summary>
		/// HLR_EXTCODE and HLR_EXTACTION come before HLR_ID here. The order of the getters has no
		/// effect, since each one reads only its own field.
		/// </summary>
		public static DataField _HLR_EXTCODE { get { return gHLR_EXTCODE; } }

		public static DataField _HLR_EXTACTION { get { return gHLR_EXTACTION; } }

		public static DataField _HLR_ID { get { return gHLR_ID; } }

		public static DataField _HLR_DESC { get { return gHLR_DESC; } }

		public static DataField _HLR_TYPE { get { return gHLR_TYPE; } }

		public static DataField _HLR_ACTION { get { return gHLR_ACTION; } }

		public static DataField _HLR_STATUS { get { return gHLR_STATUS; } }

		public static DataField _HLR_REGDATE { get { return gHLR_REGDATE; } }

		public static DataField _HLR_REGUSER { get { return gHLR_REGUSER; } }

		/// <summary>
		/// HLR_EXTCODE is String, while HLR_EXTACTION and HLR_ACTION are Integer, so both action
		/// columns carry numbers and the code column carries text.
		/// </summary>
		private static DataField gHLR_EXTCODE = new DataField("HLR_EXTCODE", DataFieldType.String);
		private static DataField gHLR_EXTACTION = new DataField("HLR_EXTACTION", DataFieldType.Integer);
		private static DataField gHLR_ID = new DataField("HLR_ID", DataFieldType.Integer);
		private static DataField gHLR_DESC = new DataField("HLR_DESC", DataFieldType.String);
		private static DataField gHLR_TYPE = new DataField("HLR_TYPE", DataFieldType.String);
		private static DataField gHLR_ACTION = new DataField("HLR_ACTION", DataFieldType.Integer);
		private static DataField gHLR_STATUS = new DataField("HLR_STATUS", DataFieldType.String);
		private static DataField gHLR_REGDATE = new DataField("HLR_REGDATE", DataFieldType.DateTime);
		private static DataField gHLR_REGUSER = new DataField("HLR_REGUSER", DataFieldType.String);
	}
}
#endregion
