/*
 * Describes the SYSTEMUSERS table: fourteen DataField column descriptors, a one-column key list on
 * SU_ID, and a separate field collection list, each returned by a static getter. All values are
 * fixed at class initialization except the collection. It starts empty and changes only through
 * what callers add to the returned list.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class SystemUserTd {
		private static DataField gSU_ID = new DataField("SU_ID", DataFieldType.Number);
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
		/// <summary>
		/// PRV_DESC is a String column next to the Number PRV_ID. Other table classes in this
		/// folder carry PRV_ID but not PRV_DESC.
		/// </summary>
		private static DataField gPRV_DESC = new DataField("PRV_DESC", DataFieldType.String);
		private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
		private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.Number);
		private static DataField gUSRUT_SEQNBR = new DataField("USRUT_SEQNBR", DataFieldType.Number);
		private static DataField gLNG_ID = new DataField("LNG_ID", DataFieldType.Number);
		private static DataField gSU_HRID = new DataField("SU_HRID", DataFieldType.Number);
		private static DataField gSU_LOGINNAME = new DataField("SU_LOGINNAME", DataFieldType.String);
		/// <summary>
		/// SU_PASSWORD and SU_UPDATEPSW are both String columns, as are SU_LOGINNAME, SU_STATUS and
		/// SU_REGUSER.
		/// </summary>
		private static DataField gSU_PASSWORD = new DataField("SU_PASSWORD", DataFieldType.String);
		private static DataField gSU_STATUS = new DataField("SU_STATUS", DataFieldType.String);
		private static DataField gSU_REGDATE = new DataField("SU_REGDATE", DataFieldType.Date);
		private static DataField gSU_REGUSER = new DataField("SU_REGUSER", DataFieldType.String);
		private static DataField gSU_UPDATEPSW = new DataField("SU_UPDATEPSW", DataFieldType.String);

		private static readonly List<DataField> _PKFields = new List<DataField>() { gSU_ID };
		
		/// <summary>
		/// This list is not readonly and is created empty. Unlike UserAddressesTd.TableFields, no
		/// descriptor is placed in it during initialization, so TableFieldCollection returns an
		/// empty list until a caller fills it.
		/// </summary>
		private static List<DataField> gTableFieldCollection = new List<DataField>();


		/// <summary>
		/// The name is upper case, as are USERACCOUNTDT and USERACCOUNTMT, while the other tables
		/// in this folder use mixed case.
		/// </summary>
		public static string TableName {
			get { return "SYSTEMUSERS"; }
		}

		public static DataField _SU_ID {
			get { return gSU_ID; }
		}

		public static DataField _PRV_ID {
			get { return gPRV_ID; }
		}

		public static DataField _PRV_DESC {
			get { return gPRV_DESC; }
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

		public static DataField _LNG_ID {
			get { return gLNG_ID; }
		}

		public static DataField _SU_HRID {
			get { return gSU_HRID; }
		}

		public static DataField _SU_LOGINNAME {
			get { return gSU_LOGINNAME; }
		}

		public static DataField _SU_PASSWORD {
			get { return gSU_PASSWORD; }
		}

		public static DataField _SU_STATUS {
			get { return gSU_STATUS; }
		}

		public static DataField _SU_REGDATE {
			get { return gSU_REGDATE; }
		}

		public static DataField _SU_REGUSER {
			get { return gSU_REGUSER; }
		}

		public static DataField _SU_UPDATEPSW {
			get { return gSU_UPDATEPSW; }
		}

		public static List<DataField> PKFields {
			get { return _PKFields; }
		}

		public static List<DataField> TableFieldCollection { 
			get { return gTableFieldCollection; } 
		}

	}


}
