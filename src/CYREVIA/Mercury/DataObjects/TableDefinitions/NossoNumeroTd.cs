/*
 * Describes the NossoNumero table's columns and names its key through PKFields: BK_ID and NN_ID
 * together. The key list is built from the same DataField instances the getters return, so the key
 * entries are the very objects callers get from _BK_ID and _NN_ID.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class NossoNumeroTd
	{	
		public static string TableName { get { return "NossoNumero"; } }

		public static DataField _BK_ID { get { return gBK_ID; } }

		public static DataField _NN_ID { get { return gNN_ID; } }

		public static DataField _NN_SEQINI { get { return gNN_SEQINI; } }

		public static DataField _NN_SEQEND { get { return gNN_SEQEND; } }

		public static DataField _NN_SEQVALUE { get { return gNN_SEQVALUE; } }

		public static DataField _NN_STATUS { get { return gNN_STATUS; } }

		public static DataField _NN_REGDATE { get { return gNN_REGDATE; } }

		public static DataField _NN_REGUSER { get { return gNN_REGUSER; } }
		
		/// <summary>
		/// CedenteTd also declares CED_CARTEIRA with the same name and String type. This is a
		/// separate instance, so the two match by name and type but are not the same object.
		/// </summary>
		public static DataField _CED_CARTEIRA { get { return gCED_CARTEIRA; } }
		
		/// <summary>
		/// Returns the same list on every call. The field is readonly but the list is not, so a
		/// caller that adds or removes entries changes the key for all later callers.
		/// </summary>
		public static List<DataField> PKFields { get { return _PKFields; } }

		private static DataField gBK_ID = new DataField("BK_ID", DataFieldType.Integer);
		private static DataField gNN_ID = new DataField("NN_ID", DataFieldType.Integer);
		private static DataField gNN_SEQINI = new DataField("NN_SEQINI", DataFieldType.Integer);
		private static DataField gNN_SEQEND = new DataField("NN_SEQEND", DataFieldType.Integer);
		private static DataField gNN_SEQVALUE = new DataField("NN_SEQVALUE", DataFieldType.Integer);
		private static DataField gNN_STATUS = new DataField("NN_STATUS", DataFieldType.String);
		private static DataField gNN_REGDATE = new DataField("NN_REGDATE", DataFieldType.DateTime);
		private static DataField gNN_REGUSER = new DataField("NN_REGUSER", DataFieldType.String);
        private static DataField gCED_CARTEIRA = new DataField("CED_CARTEIRA", DataFieldType.String);
        /// <summary>
        /// Must stay below gBK_ID and gNN_ID. Static initializers run in the order written, so a
        /// field declared later would still be null when this list is built.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gBK_ID, gNN_ID
        };
	}
}
#endregion
