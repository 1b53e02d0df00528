/*
 * Describes the OrderMt table for the data layer. Each column is a DataField built once from its
 * column name and a DataFieldType. Read-only static properties return those same instances, along
 * with the table name, a sequence name and the primary key list. Nothing is computed at call time:
 * every getter returns a value fixed when the class is first initialized.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class OrderMtTd {
		/// <summary>
		/// Static initializers run from top to bottom, so these descriptors exist before _PKFields
		/// reads gOD_ID. If the key list were moved above them, its slot would hold null.
		/// </summary>
		private static DataField gOD_ID = new DataField("OD_ID", DataFieldType.Number);
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
		private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
		private static DataField gOD_DATE = new DataField("OD_DATE", DataFieldType.Date);
		private static DataField gOD_VALUE = new DataField("OD_VALUE", DataFieldType.Number);
		private static DataField gOD_LIBDATE = new DataField("OD_LIBDATE", DataFieldType.Date);
		private static DataField gOD_PAYDATE = new DataField("OD_PAYDATE", DataFieldType.Date);
		private static DataField gOD_ADMINTAX = new DataField("OD_ADMINTAX", DataFieldType.Number);
		private static DataField gPM_CODE = new DataField("PM_CODE", DataFieldType.Number);
		private static DataField gOD_STATUS = new DataField("OD_STATUS", DataFieldType.String);
		private static DataField gOD_REGDATE = new DataField("OD_REGDATE", DataFieldType.Date);
		private static DataField gOD_REGUSER = new DataField("OD_REGUSER", DataFieldType.String);
		private static DataField gOD_PAYGATEORDERID = new DataField("OD_PAYGATEORDERID", DataFieldType.Number);
		private static DataField gSF_ID_ORIG = new DataField("SF_ID_ORIG", DataFieldType.Number);

		/// <summary>
		/// The key has one column. The same List instance goes to every caller of PKFields, so an
		/// item added or removed through it is seen by every caller afterwards.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() { gOD_ID };


		public static string TableName {
			get { return "OrderMt"; }
		}

		/// <summary>
		/// Returns the text "OD_ID", which matches the key column name given to gOD_ID. It is a
		/// separate string constant, so changing the column name in that constructor does not
		/// change it.
		/// </summary>
		public static string SequenceName {
			get { return "OD_ID"; } 
		}

		public static DataField _OD_ID {
			get { return gOD_ID; }
		}

		public static DataField _PRV_ID {
			get { return gPRV_ID; }
		}

		public static DataField _USR_ID {
			get { return gUSR_ID; }
		}

		public static DataField _OD_DATE {
			get { return gOD_DATE; }
		}

		public static DataField _OD_VALUE {
			get { return gOD_VALUE; }
		}

		public static DataField _OD_LIBDATE {
			get { return gOD_LIBDATE; }
		}

		public static DataField _OD_PAYDATE {
			get { return gOD_PAYDATE; }
		}

		public static DataField _OD_ADMINTAX {
			get { return gOD_ADMINTAX; }
		}

		public static DataField _PM_CODE {
			get { return gPM_CODE; }
		}

		public static DataField _OD_STATUS {
			get { return gOD_STATUS; }
		}

		public static DataField _OD_REGDATE {
			get { return gOD_REGDATE; }
		}

		public static DataField _OD_REGUSER {
			get { return gOD_REGUSER; }
		}

		public static DataField _OD_PAYGATEORDERID {
			get { return gOD_PAYGATEORDERID; }
		}

		public static DataField _SF_ID_ORIG {
			get { return gSF_ID_ORIG; }
		}

		public static List<DataField> PKFields {
			get { return _PKFields; }
		}

	}


}
