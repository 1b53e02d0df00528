/*
 * Describes the UserAddresses table and, unlike the other table classes, groups its descriptors
 * into lists: every column in TableFields, a three-column primary key in PKFields, and a
 * two-column subset in PKFieldsMinimum. All lists hold the same DataField instances the individual
 * getters return. A descriptor taken from a list and one taken from its property are therefore the
 * same object.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class UserAddressesTd {
		/// <summary>
		/// The three lists below read these fields during static initialization, which runs in
		/// textual order. Moving a list above any field it names would put null in that slot.
		/// </summary>
		private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
		private static DataField gAT_ID = new DataField("AT_ID", DataFieldType.Number);
		private static DataField gUSRADD_SEQNBR = new DataField("USRADD_SEQNBR", DataFieldType.Number);
		private static DataField gLTR_CODE = new DataField("LTR_CODE", DataFieldType.String);
		private static DataField gST_CODE = new DataField("ST_CODE", DataFieldType.String);
		private static DataField gUSRADD_ADDRESS = new DataField("USRADD_ADDRESS", DataFieldType.String);
		private static DataField gUSRADD_ADDNBR = new DataField("USRADD_ADDNBR", DataFieldType.String);
		private static DataField gUSRADD_ADDCOMP = new DataField("USRADD_ADDCOMP", DataFieldType.String);
		private static DataField gUSRADD_DISTRICT = new DataField("USRADD_DISTRICT", DataFieldType.String);
		private static DataField gUSRADD_CITY = new DataField("USRADD_CITY", DataFieldType.String);
		private static DataField gUSRADD_ZIP = new DataField("USRADD_ZIP", DataFieldType.String);
		private static DataField gUSRADD_STATUS = new DataField("USRADD_STATUS", DataFieldType.String);
		private static DataField gUSRADD_REGDATE = new DataField("USRADD_REGDATE", DataFieldType.Date);
		private static DataField gUSRADD_REGUSER = new DataField("USRADD_REGUSER", DataFieldType.String);
		private static DataField gCIT_ID = new DataField("CIT_ID", DataFieldType.Number);

		/// <summary>
		/// Holds all fifteen descriptors in declaration order, from USR_ID to CIT_ID. A column
		/// added above must also be added here, or it will be absent from TableFields.
		/// </summary>
		private static List<DataField> gTableFields = new List<DataField>() { gUSR_ID,
			gAT_ID,
			gUSRADD_SEQNBR,
			gLTR_CODE,
			gST_CODE,
			gUSRADD_ADDRESS,
			gUSRADD_ADDNBR,
			gUSRADD_ADDCOMP,
			gUSRADD_DISTRICT,
			gUSRADD_CITY,
			gUSRADD_ZIP,
			gUSRADD_STATUS,
			gUSRADD_REGDATE,
			gUSRADD_REGUSER,
			gCIT_ID };

		/// <summary>
		/// Composite key of USR_ID, AT_ID and USRADD_SEQNBR, in that order.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() { gUSR_ID,
			gAT_ID,
			gUSRADD_SEQNBR };

		/// <summary>
		/// Lists AT_ID before USR_ID, the reverse of PKFields, and leaves out USRADD_SEQNBR. Code
		/// that walks both lists by index sees these columns at different positions.
		/// </summary>
		private static readonly List<DataField> _PKFieldsMinimum = new List<DataField>() { gAT_ID,
			gUSR_ID };


		public static string TableName {
			get { return "UserAddresses"; }
		}

		public static DataField _USR_ID {
			get { return gUSR_ID; }
		}

		public static DataField _AT_ID {
			get { return gAT_ID; }
		}

		public static DataField _USRADD_SEQNBR {
			get { return gUSRADD_SEQNBR; }
		}

		public static DataField _LTR_CODE {
			get { return gLTR_CODE; }
		}

		public static DataField _ST_CODE {
			get { return gST_CODE; }
		}

		public static DataField _USRADD_ADDRESS {
			get { return gUSRADD_ADDRESS; }
		}

		public static DataField _USRADD_ADDNBR {
			get { return gUSRADD_ADDNBR; }
		}

		public static DataField _USRADD_ADDCOMP {
			get { return gUSRADD_ADDCOMP; }
		}

		public static DataField _USRADD_DISTRICT {
			get { return gUSRADD_DISTRICT; }
		}

		public static DataField _USRADD_CITY {
			get { return gUSRADD_CITY; }
		}

		public static DataField _USRADD_ZIP {
			get { return gUSRADD_ZIP; }
		}

		public static DataField _USRADD_STATUS {
			get { return gUSRADD_STATUS; }
		}

		public static DataField _USRADD_REGDATE {
			get { return gUSRADD_REGDATE; }
		}

		public static DataField _USRADD_REGUSER {
			get { return gUSRADD_REGUSER; }
		}

		public static DataField _CIT_ID {
			get { return gCIT_ID; }
		}

		public static List<DataField> TableFields {
			get { return gTableFields; }
		}

		public static List<DataField> PKFields {
			get { return _PKFields; }
		}

		public static List<DataField> PKFieldsMinimum {
			get { return _PKFieldsMinimum; }
		}
	}
}
