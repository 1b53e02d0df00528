using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_DeviceParameters
	/// </summary>
    public static class PosDeviceParametersTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_DeviceParameters"; } }

        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SD_ID
        /// </summary>
        public static DataField _SD_ID { get { return gSD_ID; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SDP_CODE
        /// </summary>
        public static DataField _SDP_CODE { get { return gSDP_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SDP_DATATYPE
        /// </summary>
        public static DataField _SDP_DATATYPE { get { return gSDP_DATATYPE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SDP_VALUE
        /// </summary>
        public static DataField _SDP_VALUE { get { return gSDP_VALUE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SDP_STATUS
        /// </summary>
        public static DataField _SDP_STATUS { get { return gSDP_STATUS; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SDP_REGDATE
        /// </summary>
        public static DataField _SDP_REGDATE { get { return gSDP_REGDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceParameters - SDP_REGUSER
        /// </summary>
        public static DataField _SDP_REGUSER { get { return gSDP_REGUSER; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_DeviceParameters
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_DeviceParameters
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_DeviceParameters
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// Only SDP_REGDATE and SDP_REGUSER take non-zero flags. Value and status take the same
         /// flag as the key columns.
         /// </summary>
         private static DataField gSD_ID = new DataField("SD_ID", DataFieldType.Number);
		 private static DataField gSDP_CODE = new DataField("SDP_CODE", DataFieldType.Number);
		 private static DataField gSDP_DATATYPE = new DataField("SDP_DATATYPE", DataFieldType.Number);
		 private static DataField gSDP_VALUE = new DataField("SDP_VALUE", DataFieldType.Number);
		 private static DataField gSDP_STATUS = new DataField("SDP_STATUS", DataFieldType.Number);
		 private static DataField gSDP_REGDATE = new DataField("SDP_REGDATE", DataFieldType.Date);
		 private static DataField gSDP_REGUSER = new DataField("SDP_REGUSER", DataFieldType.String);

		 /// <summary>
		 /// This table has no SequenceName, because parameters are identified by device, code and
		 /// data type rather than by a generated number.
		 /// </summary>
		 private static List<DataField> gTableFields = new List<DataField>() {
			gSD_ID, gSDP_CODE, gSDP_DATATYPE, gSDP_VALUE, gSDP_STATUS, gSDP_REGDATE, gSDP_REGUSER			
		};

		/// <summary>
		/// SDP_DATATYPE is part of the key, so the same SDP_CODE may appear once for each data type
		/// on one device.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gSD_ID, gSDP_CODE, gSDP_DATATYPE
		};

		/// <summary>
		/// Only SD_ID is a foreign key. SDP_CODE and SDP_DATATYPE are plain values inside the key.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gSD_ID
		};
	}
}
