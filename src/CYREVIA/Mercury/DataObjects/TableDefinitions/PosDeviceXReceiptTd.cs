using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_DeviceXReceipt
	/// </summary>
    public static class PosDeviceXReceiptTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_DeviceXReceipt"; } }

        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PD_CODE
        /// </summary>
        public static DataField _PD_CODE { get { return gPD_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PR_CODE
        /// </summary>
        public static DataField _PR_CODE { get { return gPR_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PRT_CODE
        /// </summary>
        public static DataField _PRT_CODE { get { return gPRT_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_STARTDATE
        /// </summary>
        public static DataField _PDR_STARTDATE { get { return gPDR_STARTDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_ENDDATE
        /// </summary>
        public static DataField _PDR_ENDDATE { get { return gPDR_ENDDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_STARTTIME
        /// </summary>
        public static DataField _PDR_STARTTIME { get { return gPDR_STARTTIME; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_ENDTIME
        /// </summary>
        public static DataField _PDR_ENDTIME { get { return gPDR_ENDTIME; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_MONDAY
        /// </summary>
        public static DataField _PDR_MONDAY { get { return gPDR_MONDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_TUESDAY
        /// </summary>
        public static DataField _PDR_TUESDAY { get { return gPDR_TUESDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_WEDNESDAY
        /// </summary>
        public static DataField _PDR_WEDNESDAY { get { return gPDR_WEDNESDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_THURSDAY
        /// </summary>
        public static DataField _PDR_THURSDAY { get { return gPDR_THURSDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_FRIDAY
        /// </summary>
        public static DataField _PDR_FRIDAY { get { return gPDR_FRIDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_SATURDAY
        /// </summary>
        public static DataField _PDR_SATURDAY { get { return gPDR_SATURDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_SUNDAY
        /// </summary>
        public static DataField _PDR_SUNDAY { get { return gPDR_SUNDAY; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_STATUS
        /// </summary>
        public static DataField _PDR_STATUS { get { return gPDR_STATUS; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_REGDATE
        /// </summary>
        public static DataField _PDR_REGDATE { get { return gPDR_REGDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXReceipt - PDR_REGUSER
        /// </summary>
        public static DataField _PDR_REGUSER { get { return gPDR_REGUSER; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_DeviceXReceipt
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_DeviceXReceipt
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_DeviceXReceipt
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// All the schedule columns, from the dates and times through the seven weekday fields,
         /// take flag 0. Only status and the registration fields differ.
         /// </summary>
         private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Number);
		 private static DataField gPR_CODE = new DataField("PR_CODE", DataFieldType.Number);
		 private static DataField gPRT_CODE = new DataField("PRT_CODE", DataFieldType.Number);
		 /// <summary>
		 /// PDR_STARTDATE and PDR_ENDDATE set a date window, PDR_STARTTIME and PDR_ENDTIME set a
		 /// time window, and the weekday columns pick the days. No check between these fields is
		 /// made in this class.
		 /// </summary>
		 private static DataField gPDR_STARTDATE = new DataField("PDR_STARTDATE", DataFieldType.Number);
		 private static DataField gPDR_ENDDATE = new DataField("PDR_ENDDATE", DataFieldType.Number);
		 private static DataField gPDR_STARTTIME = new DataField("PDR_STARTTIME", DataFieldType.Number);
		 private static DataField gPDR_ENDTIME = new DataField("PDR_ENDTIME", DataFieldType.Number);
		 /// <summary>
		 /// Each weekday is its own column. Adding one to TableFields without declaring it above
		 /// would put a null entry in the list.
		 /// </summary>
		 private static DataField gPDR_MONDAY = new DataField("PDR_MONDAY", DataFieldType.Number);
		 private static DataField gPDR_TUESDAY = new DataField("PDR_TUESDAY", DataFieldType.Number);
		 private static DataField gPDR_WEDNESDAY = new DataField("PDR_WEDNESDAY", DataFieldType.Number);
		 private static DataField gPDR_THURSDAY = new DataField("PDR_THURSDAY", DataFieldType.Number);
		 private static DataField gPDR_FRIDAY = new DataField("PDR_FRIDAY", DataFieldType.Number);
		 private static DataField gPDR_SATURDAY = new DataField("PDR_SATURDAY", DataFieldType.Number);
		 private static DataField gPDR_SUNDAY = new DataField("PDR_SUNDAY", DataFieldType.Number);
		 private static DataField gPDR_STATUS = new DataField("PDR_STATUS", DataFieldType.String);
		 private static DataField gPDR_REGDATE = new DataField("PDR_REGDATE", DataFieldType.Date);
		 private static DataField gPDR_REGUSER = new DataField("PDR_REGUSER", DataFieldType.String);

		 /// <summary>
		 /// The weekday fields appear in Monday to Sunday order, matching their declarations.
		 /// </summary>
		 private static List<DataField> gTableFields = new List<DataField>() {
			gPD_CODE, gPR_CODE, gPRT_CODE, gPDR_STARTDATE, gPDR_ENDDATE, gPDR_STARTTIME, gPDR_ENDTIME, gPDR_MONDAY, gPDR_TUESDAY, gPDR_WEDNESDAY, gPDR_THURSDAY, gPDR_FRIDAY, gPDR_SATURDAY, gPDR_SUNDAY, gPDR_STATUS, gPDR_REGDATE, gPDR_REGUSER			
		};

		/// <summary>
		/// The key is PD_CODE and PR_CODE. PRT_CODE is left out, so one receipt can have only one
		/// PRT_CODE per device.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPD_CODE, gPR_CODE
		};

		/// <summary>
		/// PRT_CODE is a foreign key but not part of the primary key. Updating it changes a
		/// reference without changing the row's identity.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPD_CODE, gPR_CODE, gPRT_CODE
		};
	}
}
