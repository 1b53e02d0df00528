using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_ProductsXCardActions
	/// </summary>
    public static class PosProductsXCardActionsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_ProductsXCardActions"; } }

        /// <summary>
		/// Campo da Tabela Pos_ProductsXCardActions - PP_CODE
        /// </summary>
        public static DataField _PP_CODE { get { return gPP_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_ProductsXCardActions - CA_CODE
        /// </summary>
        public static DataField _CA_CODE { get { return gCA_CODE; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_ProductsXCardActions
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_ProductsXCardActions
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_ProductsXCardActions
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// A pure link table: both columns form the key and both are foreign keys.
         /// </summary>
         private static DataField gPP_CODE = new DataField("PP_CODE", DataFieldType.Number);
		 private static DataField gCA_CODE = new DataField("CA_CODE", DataFieldType.Number);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gPP_CODE, gCA_CODE			
		};

		/// <summary>
		/// With a composite key of PP_CODE and CA_CODE, the same product can hold many card
		/// actions, but each pair can appear only once.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPP_CODE, gCA_CODE
		};

		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPP_CODE, gCA_CODE
		};
	}
}
