/*
 * Describes the USERACCOUNTDT table: eleven DataField descriptors, a one-column key on USRAD_ID,
 * and static getters that return the instances built at class initialization.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class UserAccountDtTd {
		private static DataField gUSRAD_ID = new DataField("USRAD_ID", DataFieldType.Number);
		/// <summary>
		/// USRA_ID has the same column name as the key in UserAccountMtTd. It is a separate
		/// DataField object built here, not the one that class returns.
		/// </summary>
		private static DataField gUSRA_ID = new DataField("USRA_ID", DataFieldType.Number);
		/// <summary>
		/// USRAD_TYPE and USRAD_STATUS are String columns, while USRAD_ORDERTYPE and USRAD_ORDERID
		/// are Number, so these columns do not share one DataFieldType.
		/// </summary>
		private static DataField gUSRAD_TYPE = new DataField("USRAD_TYPE", DataFieldType.String);
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
		private static DataField gUSRAD_ORDERTYPE = new DataField("USRAD_ORDERTYPE", DataFieldType.Number);
		private static DataField gUSRAD_ORDERID = new DataField("USRAD_ORDERID", DataFieldType.Number);
		private static DataField gUSRAD_TRANVALUE = new DataField("USRAD_TRANVALUE", DataFieldType.Number);
		private static DataField gUSRAD_TRANDATE = new DataField("USRAD_TRANDATE", DataFieldType.Date);
		private static DataField gUSRAD_STATUS = new DataField("USRAD_STATUS", DataFieldType.String);
		private static DataField gUSRAD_REGDATE = new DataField("USRAD_REGDATE", DataFieldType.Date);
		private static DataField gUSRAD_REGUSER = new DataField("USRAD_REGUSER", DataFieldType.String);

		/// <summary>
		/// Depends on gUSRAD_ID being initialized first, which the textual order guarantees. Every
		/// PKFields call returns this same list.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() { gUSRAD_ID };


		public static string TableName {
			get { return "USERACCOUNTDT"; }
		}

		public static DataField _USRAD_ID {
			get { return gUSRAD_ID; }
		}

		public static DataField _USRA_ID {
			get { return gUSRA_ID; }
		}

		public static DataField _USRAD_TYPE {
			get { return gUSRAD_TYPE; }
		}

		public static DataField _PRV_ID {
			get { return gPRV_ID; }
		}

		public static DataField _USRAD_ORDERTYPE {
			get { return gUSRAD_ORDERTYPE; }
		}

		public static DataField _USRAD_ORDERID {
			get { return gUSRAD_ORDERID; }
		}

		public static DataField _USRAD_TRANVALUE {
			get { return gUSRAD_TRANVALUE; }
		}

		public static DataField _USRAD_TRANDATE {
			get { return gUSRAD_TRANDATE; }
		}

		public static DataField _USRAD_STATUS {
			get { return gUSRAD_STATUS; }
		}

		public static DataField _USRAD_REGDATE {
			get { return gUSRAD_REGDATE; }
		}

		public static DataField _USRAD_REGUSER {
			get { return gUSRAD_REGUSER; }
		}

		public static List<DataField> PKFields {
			get { return _PKFields; }
		}


	}


}
