/*
 * Lists the eight columns of the RechargeProviderAccountDt table as DataField descriptors and
 * returns them, with the table name, through static getters. The class defines no key list, so
 * callers get column metadata only.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	
	
	public static class RechargeProviderAccountDtTd {
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
		private static DataField gRPAD_TRANID = new DataField("RPAD_TRANID", DataFieldType.Number);
		/// <summary>
		/// RPAD_DC is a String column while RPAD_AMOUNT beside it is a Number, so the two
		/// descriptors carry different DataFieldType values.
		/// </summary>
		private static DataField gRPAD_DC = new DataField("RPAD_DC", DataFieldType.String);
		private static DataField gRPAD_AMOUNT = new DataField("RPAD_AMOUNT", DataFieldType.Number);
		private static DataField gRPAD_DATE = new DataField("RPAD_DATE", DataFieldType.Date);
		/// <summary>
		/// RPAD_ROMTRANID is a Number column like RPAD_TRANID. Neither appears in any key list in
		/// this class.
		/// </summary>
		private static DataField gRPAD_ROMTRANID = new DataField("RPAD_ROMTRANID", DataFieldType.Number);
		private static DataField gRPAD_REGDATE = new DataField("RPAD_REGDATE", DataFieldType.Date);
		private static DataField gRPAD_REGUSER = new DataField("RPAD_REGUSER", DataFieldType.String);


		public static string TableName {
			get { return "RechargeProviderAccountDt"; }
		}

		public static DataField _PRV_ID {
			get { return gPRV_ID; }
		}

		public static DataField _RPAD_TRANID {
			get { return gRPAD_TRANID; }
		}

		public static DataField _RPAD_DC {
			get { return gRPAD_DC; }
		}

		public static DataField _RPAD_AMOUNT {
			get { return gRPAD_AMOUNT; }
		}

		public static DataField _RPAD_DATE {
			get { return gRPAD_DATE; }
		}

		public static DataField _RPAD_ROMTRANID {
			get { return gRPAD_ROMTRANID; }
		}

		public static DataField _RPAD_REGDATE {
			get { return gRPAD_REGDATE; }
		}

		public static DataField _RPAD_REGUSER {
			get { return gRPAD_REGUSER; }
		}

	}


}
