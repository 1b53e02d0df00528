using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_LocationsXProducts
	/// </summary>
    public static class PosLocationsXProductsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_LocationsXProducts"; } }

        /// <summary>
		/// Campo da Tabela Pos_LocationsXProducts - PL_CODE
        /// </summary>
        public static DataField _PL_CODE { get { return gPL_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_LocationsXProducts - PP_CODE
        /// </summary>
        public static DataField _PP_CODE { get { return gPP_CODE; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_LocationsXProducts
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_LocationsXProducts
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_LocationsXProducts
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// A link table with no sequence and no data columns beyond the two codes.
         /// </summary>
         private static DataField gPL_CODE = new DataField("PL_CODE", DataFieldType.Number);
		 private static DataField gPP_CODE = new DataField("PP_CODE", DataFieldType.Number);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gPL_CODE, gPP_CODE			
		};

		/// <summary>
		/// The composite key stops the same product from being linked twice to one location.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPL_CODE, gPP_CODE
		};

		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPL_CODE, gPP_CODE
		};
	}
}
