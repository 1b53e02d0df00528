/*
 * Holds the column layout of the RechargeInfo table: fourteen DataField descriptors typed Number,
 * String or Date, a one-column key list, and static getters that return those fixed instances.
 * Unlike OrderMtTd, it has no sequence name.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class RechargeInfoTd {
		/// <summary>
		/// RI_ID is the only member of _PKFields. It must stay declared above that list so the
		/// list's initializer reads a non-null field.
		/// </summary>
		private static DataField gRI_ID = new DataField("RI_ID", DataFieldType.Number);
		/// <summary>
		/// PRV_ID, USR_ID, UT_ID and USRUT_SEQNBR share column names with descriptors in other
		/// table classes. Each class constructs its own DataField, so the objects are distinct even
		/// when the names match.
		/// </summary>
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
		private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
		private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.Number);
		private static DataField gUSRUT_SEQNBR = new DataField("USRUT_SEQNBR", DataFieldType.Number);
		private static DataField gRI_QTYPERDAY = new DataField("RI_QTYPERDAY", DataFieldType.Number);
		private static DataField gRI_STATUS = new DataField("RI_STATUS", DataFieldType.String);
		private static DataField gRI_REGDATE = new DataField("RI_REGDATE", DataFieldType.Date);
		private static DataField gRI_REGUSER = new DataField("RI_REGUSER", DataFieldType.String);
		private static DataField gRI_TEMP = new DataField("RI_TEMP", DataFieldType.Number);
		private static DataField gRI_CARDTYPE = new DataField("RI_CARDTYPE", DataFieldType.Number);
		private static DataField gRDT_ID = new DataField("RDT_ID", DataFieldType.Number);
		private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
		private static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.Number);

		/// <summary>
		/// Built once during static initialization and shared by every PKFields caller. Changes
		/// made through the returned list last for the life of the process.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() { gRI_ID };


		public static string TableName {
			get { return "RechargeInfo"; }
		}

		public static DataField _RI_ID {
			get { return gRI_ID; }
		}

		public static DataField _PRV_ID {
			get { return gPRV_ID; }
		}

		public static DataField _USR_ID {
			get { return gUSR_ID; }
		}

		public static DataField _UT_ID {
			get { return gUT_ID; }
		}

		public static DataField _USRUT_SEQNBR {
			get { return gUSRUT_SEQNBR; }
		}

		public static DataField _RI_QTYPERDAY {
			get { return gRI_QTYPERDAY; }
		}

		public static DataField _RI_STATUS {
			get { return gRI_STATUS; }
		}

		public static DataField _RI_REGDATE {
			get { return gRI_REGDATE; }
		}

		public static DataField _RI_REGUSER {
			get { return gRI_REGUSER; }
		}

		public static DataField _RI_TEMP {
			get { return gRI_TEMP; }
		}

		public static DataField _RI_CARDTYPE {
			get { return gRI_CARDTYPE; }
		}

		public static DataField _RDT_ID {
			get { return gRDT_ID; }
		}

		public static DataField _CD_ID {
			get { return gCD_ID; }
		}

		public static DataField _CTE_ID {
			get { return gCTE_ID; }
		}

		public static List<DataField> PKFields {
			get { return _PKFields; }
		}

	}


}
