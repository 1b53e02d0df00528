using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela DeviceConditions
	/// </summary>
    public static class DeviceConditionsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "DeviceConditions"; } }
        /// <summary>
        /// Nome da Sequencia
        /// </summary>
        public static string SequenceName { get { return "DC_ID"; } }

        /// <summary>
		/// Campo da Tabela DeviceConditions - DC_ID
        /// </summary>
        public static DataField _DC_ID { get { return gDC_ID; } }
        /// <summary>
		/// Campo da Tabela DeviceConditions - DC_BINID
        /// </summary>
        public static DataField _DC_BINID { get { return gDC_BINID; } }
        /// <summary>
		/// Campo da Tabela DeviceConditions - DVT_ID
        /// </summary>
        public static DataField _DVT_ID { get { return gDVT_ID; } }
        /// <summary>
		/// Campo da Tabela DeviceConditions - DC_DESC
        /// </summary>
        public static DataField _DC_DESC { get { return gDC_DESC; } }
        /// <summary>
		/// Campo da Tabela DeviceConditions - DC_STATUS
        /// </summary>
        public static DataField _DC_STATUS { get { return gDC_STATUS; } }

        /// <summary>
		/// Todos os campos da Tabela DeviceConditions
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela DeviceConditions
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela DeviceConditions
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// DC_ID is both the key and the sequence name. DC_BINID and DVT_ID take the same flag as
         /// the key.
         /// </summary>
         private static DataField gDC_ID = new DataField("DC_ID", DataFieldType.Number);
		 private static DataField gDC_BINID = new DataField("DC_BINID", DataFieldType.Number);
		 private static DataField gDVT_ID = new DataField("DVT_ID", DataFieldType.Number);
		 private static DataField gDC_DESC = new DataField("DC_DESC", DataFieldType.String);
		 private static DataField gDC_STATUS = new DataField("DC_STATUS", DataFieldType.String);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gDC_ID, gDC_BINID, gDVT_ID, gDC_DESC, gDC_STATUS			
		};

		/// <summary>
		/// The key is DC_ID only, so rows that differ only in DVT_ID still need distinct DC_ID
		/// values.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gDC_ID
		};

		/// <summary>
		/// DVT_ID is the only foreign key. DC_BINID is not declared as one.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gDVT_ID
		};
	}
}
