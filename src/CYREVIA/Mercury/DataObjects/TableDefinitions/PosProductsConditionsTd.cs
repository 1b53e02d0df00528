using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_ProductsConditions
	/// </summary>
    public static class PosProductsConditionsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_ProductsConditions"; } }
        /// <summary>
        /// Nome da Sequencia
        /// </summary>
        public static string SequenceName { get { return "PPC_CODE"; } }

        /// <summary>
		/// Campo da Tabela Pos_ProductsConditions - PPC_CODE
        /// </summary>
        public static DataField _PPC_CODE { get { return gPPC_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_ProductsConditions - PPC_DESCRIPTION
        /// </summary>
        public static DataField _PPC_DESCRIPTION { get { return gPPC_DESCRIPTION; } }
        /// <summary>
		/// Campo da Tabela Pos_ProductsConditions - PPC_BINID
        /// </summary>
        public static DataField _PPC_BINID { get { return gPPC_BINID; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_ProductsConditions
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_ProductsConditions
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }

         /// <summary>
         /// PPC_CODE is both the key and the sequence name, and link tables refer to this table by
         /// that column.
         /// </summary>
         private static DataField gPPC_CODE = new DataField("PPC_CODE", DataFieldType.Number);
		 private static DataField gPPC_DESCRIPTION = new DataField("PPC_DESCRIPTION", DataFieldType.String);
		 /// <summary>
		 /// PPC_BINID takes flag 0, the same flag as the key column, unlike the description column.
		 /// </summary>
		 private static DataField gPPC_BINID = new DataField("PPC_BINID", DataFieldType.Number);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gPPC_CODE, gPPC_DESCRIPTION, gPPC_BINID			
		};

		/// <summary>
		/// This table defines no FKFields property, so code that asks every table for its foreign
		/// keys cannot use one here.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPPC_CODE
		};
	}
}
