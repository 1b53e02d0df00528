using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela RechargeProductsXApplications
	/// </summary>
    public static class RechargeProductsXApplicationsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "RechargeProductsXApplications"; } }

        /// <summary>
		/// Campo da Tabela RechargeProductsXApplications - PP_CODE
        /// </summary>
        public static DataField _PP_CODE { get { return gPP_CODE; } }
        /// <summary>
		/// Campo da Tabela RechargeProductsXApplications - ISS_ID
        /// </summary>
        public static DataField _ISS_ID { get { return gISS_ID; } }
        /// <summary>
		/// Campo da Tabela RechargeProductsXApplications - APP_ID
        /// </summary>
        public static DataField _APP_ID { get { return gAPP_ID; } }

        /// <summary>
		/// Todos os campos da Tabela RechargeProductsXApplications
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela RechargeProductsXApplications
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela RechargeProductsXApplications
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// This table has no SequenceName, so key values must come from the Pos_Products rows it
         /// references.
         /// </summary>
         private static DataField gPP_CODE = new DataField("PP_CODE", DataFieldType.Number);
		 private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
		 private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gPP_CODE, gISS_ID, gAPP_ID			
		};

		/// <summary>
		/// The key is PP_CODE alone, so each product can map to at most one ISS_ID/APP_ID pair in
		/// this table.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPP_CODE
		};

		/// <summary>
		/// PP_CODE is both the whole primary key and a foreign key. ISS_ID and APP_ID are foreign
		/// keys only.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPP_CODE, gISS_ID, gAPP_ID
		};
	}
}
