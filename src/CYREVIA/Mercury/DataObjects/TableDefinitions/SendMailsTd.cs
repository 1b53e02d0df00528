/*
 * Describes the SendMails table with shared DataField descriptors, a sequence name, a one-column
 * key list, a fixed list of table columns and the status text for an unsent row. TableFields holds
 * twelve descriptors, SMA_ID through SMA_FORMATTYPE. LINK, PAGE_REQUEST, EMAIL, NAME, PASSWORD and
 * SMA_NBROFRETRIES have getters but are not in that list, so code that walks TableFields never
 * sees them. Both lists reuse the same instances the getters return.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class SendMailsTd
	{		

		/// <summary>
		/// Returns N, the SMA_STATUS value for a row not yet sent. Comparing against this property
		/// instead of a literal keeps the status text in one place.
		/// </summary>
		public static string SmaStatus_NotSent { get { return "N"; } }

		public static string TableName { get { return "SendMails"; } }
		/// <summary>
		/// Returns the same text as the SMA_ID column name.
		/// </summary>
		public static string SequenceName { get { return "SMA_ID"; } }

		public static DataField _SMA_ID { get { return gSMA_ID; } }

		public static DataField _SMA_FROM { get { return gSMA_FROM; } }

		public static DataField _SMA_TO { get { return gSMA_TO; } }

		public static DataField _SMA_SUBJECT { get { return gSMA_SUBJECT; } }

		public static DataField _SMA_BODY { get { return gSMA_BODY; } }

		public static DataField _SMA_DELIVERYDATE { get { return gSMA_DELIVERYDATE; } }

		public static DataField _SMA_LASTRETRYDATE { get { return gSMA_LASTRETRYDATE; } }

		public static DataField _SMA_ERROR { get { return gSMA_ERROR; } }

		public static DataField _SMA_STATUS { get { return gSMA_STATUS; } }

		public static DataField _SMA_REGDATE { get { return gSMA_REGDATE; } }

		public static DataField _SMA_REGUSER { get { return gSMA_REGUSER; } }

		public static DataField _SMA_FORMATTYPE { get { return gSMA_FORMATTYPE; } }

		public static DataField _LINK { get { return gLINK; } }

		public static DataField _PAGE_REQUEST { get { return gPAGE_REQUEST; } }

		public static DataField _EMAIL { get { return gEMAIL; } }

		public static DataField _NAME { get { return gNAME; } }

		public static DataField _PASSWORD { get { return gPASSWORD; } }
		/// <summary>
		/// Both list getters return the same list object on every call. Their readonly fields block
		/// reassignment but not changes to the lists' contents, which would affect all callers.
		/// </summary>
		public static List<DataField> PKFields { get { return _PKFields; } }
		public static List<DataField> TableFields { get { return gTableFields; } }

		public static DataField _SMA_NBROFRETRIES { get { return gSMA_NBROFRETRIES; } }

		private static DataField gSMA_ID = new DataField("SMA_ID", DataFieldType.Integer);
		private static DataField gSMA_FROM = new DataField("SMA_FROM", DataFieldType.String);
		private static DataField gSMA_TO = new DataField("SMA_TO", DataFieldType.String);
		private static DataField gSMA_SUBJECT = new DataField("SMA_SUBJECT", DataFieldType.String);
		private static DataField gSMA_BODY = new DataField("SMA_BODY", DataFieldType.String);
		private static DataField gSMA_DELIVERYDATE = new DataField("SMA_DELIVERYDATE", DataFieldType.DateTime);
		private static DataField gSMA_LASTRETRYDATE = new DataField("SMA_LASTRETRYDATE", DataFieldType.DateTime);
		private static DataField gSMA_ERROR = new DataField("SMA_ERROR", DataFieldType.String);
		private static DataField gSMA_STATUS = new DataField("SMA_STATUS", DataFieldType.String);
		private static DataField gSMA_REGDATE = new DataField("SMA_REGDATE", DataFieldType.DateTime);
		private static DataField gSMA_REGUSER = new DataField("SMA_REGUSER", DataFieldType.String);
		private static DataField gSMA_FORMATTYPE = new DataField("SMA_FORMATTYPE", DataFieldType.String);
		private static DataField gLINK = new DataField("LINK", DataFieldType.String);
		private static DataField gPAGE_REQUEST = new DataField("PAGE_REQUEST", DataFieldType.String);
		private static DataField gEMAIL = new DataField("EMAIL", DataFieldType.String);
		private static DataField gNAME = new DataField("NAME", DataFieldType.String);
		private static DataField gPASSWORD = new DataField("PASSWORD", DataFieldType.String);
		private static readonly List<DataField> _PKFields = new List<DataField>{gSMA_ID};
        /// <summary>
        /// Static initializers run in the order written, so this list may only name fields declared
        /// above it. A field declared below, such as gSMA_NBROFRETRIES, would still be null at this
        /// point.
        /// </summary>
        private static readonly List<DataField> gTableFields = new List<DataField>
        {
			gSMA_ID, gSMA_FROM, gSMA_TO, gSMA_SUBJECT, gSMA_BODY, gSMA_DELIVERYDATE,
			gSMA_LASTRETRYDATE, gSMA_ERROR, gSMA_STATUS, gSMA_REGDATE, gSMA_REGUSER, gSMA_FORMATTYPE
		};
		/// <summary>
		/// Declared after both lists and included in neither. Its getter still returns a set value,
		/// because the whole type initializer finishes before any static member can be read from
		/// outside.
		/// </summary>
		private static DataField gSMA_NBROFRETRIES = new DataField("SMA_NBROFRETRIES", DataFieldType.Integer);
	}
}
#endregion
