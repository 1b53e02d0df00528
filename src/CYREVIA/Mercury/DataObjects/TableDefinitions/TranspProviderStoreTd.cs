/*
 * Describes the TranspProviderStore table with seven DataField column descriptors and a primary
 * key list. Static getters return those fixed instances along with the table name.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	using CYREVIA.Mercury.DataObjects;
	using System.Collections.Generic;
	
	public static class TranspProviderStoreTd {
		/// <summary>
		/// TP_ID is declared first but is not the key; _PKFields holds TPS_ID instead.
		/// </summary>
		private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number);
		private static DataField gTPS_DESC = new DataField("TPS_DESC", DataFieldType.String);
		private static DataField gTPS_ID = new DataField("TPS_ID", DataFieldType.Number);
		private static DataField gTPS_ADDRESS = new DataField("TPS_ADDRESS", DataFieldType.String);
		private static DataField gTPS_REGDATE = new DataField("TPS_REGDATE", DataFieldType.Date);
		private static DataField gTPS_STATUS = new DataField("TPS_STATUS", DataFieldType.String);
		private static DataField gTPS_REGUSER = new DataField("TPS_REGUSER", DataFieldType.String);

		/// <summary>
		/// Initialized after the field declarations, so gTPS_ID is already set when the list is
		/// built. The same list is returned to every PKFields caller.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() { gTPS_ID };


		public static string TableName {
			get { return "TranspProviderStore"; }
		}

		public static DataField _TP_ID {
			get { return gTP_ID; }
		}

		public static DataField _TPS_DESC {
			get { return gTPS_DESC; }
		}

		public static DataField _TPS_ID {
			get { return gTPS_ID; }
		}

		public static DataField _TPS_ADDRESS {
			get { return gTPS_ADDRESS; }
		}

		public static DataField _TPS_REGDATE {
			get { return gTPS_REGDATE; }
		}

		public static DataField _TPS_STATUS {
			get { return gTPS_STATUS; }
		}

		public static DataField _TPS_REGUSER {
			get { return gTPS_REGUSER; }
		}

		public static List<DataField> PKFields {
			get { return _PKFields; }
		}

	}


}
