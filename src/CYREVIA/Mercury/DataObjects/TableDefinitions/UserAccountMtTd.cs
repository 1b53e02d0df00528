/*
 * Describes the USERACCOUNTMT table with nine DataField descriptors, a key list holding only
 * USRA_ID, and static getters over those fixed instances.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class UserAccountMtTd {
		private static DataField gUSRA_ID = new DataField("USRA_ID", DataFieldType.Number);
		private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
		/// <summary>
		/// USRA_DEBIT, USRA_CREDIT, USRA_AMOUNT and USRA_NEGATIVE are all Number columns. This
		/// class only names and types them and holds no rule linking their values.
		/// </summary>
		private static DataField gUSRA_DEBIT = new DataField("USRA_DEBIT", DataFieldType.Number);
		private static DataField gUSRA_CREDIT = new DataField("USRA_CREDIT", DataFieldType.Number);
		private static DataField gUSRA_AMOUNT = new DataField("USRA_AMOUNT", DataFieldType.Number);
		private static DataField gUSRA_NEGATIVE = new DataField("USRA_NEGATIVE", DataFieldType.Number);
		private static DataField gUSRA_STATUS = new DataField("USRA_STATUS", DataFieldType.String);
		private static DataField gUSRA_REGDATE = new DataField("USRA_REGDATE", DataFieldType.Date);
		private static DataField gUSRA_REGUSER = new DataField("USRA_REGUSER", DataFieldType.String);

		/// <summary>
		/// The key column USRA_ID also appears, under the same name, as a column in
		/// UserAccountDtTd.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() { gUSRA_ID };


		public static string TableName {
			get { return "USERACCOUNTMT"; }
		}

		public static DataField _USRA_ID {
			get { return gUSRA_ID; }
		}

		public static DataField _USR_ID {
			get { return gUSR_ID; }
		}

		public static DataField _USRA_DEBIT {
			get { return gUSRA_DEBIT; }
		}

		public static DataField _USRA_CREDIT {
			get { return gUSRA_CREDIT; }
		}

		public static DataField _USRA_AMOUNT {
			get { return gUSRA_AMOUNT; }
		}

		public static DataField _USRA_NEGATIVE {
			get { return gUSRA_NEGATIVE; }
		}

		public static DataField _USRA_STATUS {
			get { return gUSRA_STATUS; }
		}

		public static DataField _USRA_REGDATE {
			get { return gUSRA_REGDATE; }
		}

		public static DataField _USRA_REGUSER {
			get { return gUSRA_REGUSER; }
		}

		/// <summary>
		/// Returns the shared list itself, so an item added through it appears in every later
		/// PKFields result.
		/// </summary>
		public static List<DataField> PKFields {
			get { return _PKFields; }
		}

	}


}
