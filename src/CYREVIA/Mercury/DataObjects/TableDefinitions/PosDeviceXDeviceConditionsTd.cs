using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_DeviceXDeviceConditions
	/// </summary>
    public static class PosDeviceXDeviceConditionsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_DeviceXDeviceConditions"; } }

        /// <summary>
		/// Campo da Tabela Pos_DeviceXDeviceConditions - PD_CODE
        /// </summary>
        public static DataField _PD_CODE { get { return gPD_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXDeviceConditions - DC_ID
        /// </summary>
        public static DataField _DC_ID { get { return gDC_ID; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_DeviceXDeviceConditions
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_DeviceXDeviceConditions
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_DeviceXDeviceConditions
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// A link table between devices and device conditions, with no sequence of its own.
         /// </summary>
         private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Number);
		 private static DataField gDC_ID = new DataField("DC_ID", DataFieldType.Number);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gPD_CODE, gDC_ID			
		};

		/// <summary>
		/// Each device/condition pair is unique. A device can still carry many conditions.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPD_CODE, gDC_ID
		};

		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPD_CODE, gDC_ID
		};
	}
}
