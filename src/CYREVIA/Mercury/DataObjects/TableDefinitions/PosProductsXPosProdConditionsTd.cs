using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_ProductsXPosProdConditions
	/// </summary>
    public static class PosProductsXPosProdConditionsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_ProductsXPosProdConditions"; } }
        /// <summary>
        /// Nome da Sequencia
        /// </summary>
        public static string SequenceName { get { return "PPPPC_CODE"; } }

        /// <summary>
		/// Campo da Tabela Pos_ProductsXPosProdConditions - PP_CODE
        /// </summary>
        public static DataField _PP_CODE { get { return gPP_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_ProductsXPosProdConditions - PPC_CODE
        /// </summary>
        public static DataField _PPC_CODE { get { return gPPC_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_ProductsXPosProdConditions - PPPPC_CODE
        /// </summary>
        public static DataField _PPPPC_CODE { get { return gPPPPC_CODE; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_ProductsXPosProdConditions
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_ProductsXPosProdConditions
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// These field declarations must stay above _FKFields. That list reads _PP_CODE, and the
         /// property returns gPP_CODE, which is still null until its initializer has run.
         /// </summary>
         private static DataField gPP_CODE = new DataField("PP_CODE", DataFieldType.Number);
		 private static DataField gPPC_CODE = new DataField("PPC_CODE", DataFieldType.Number);
		 private static DataField gPPPPC_CODE = new DataField("PPPPC_CODE", DataFieldType.Number);

		 /// <summary>
		 /// PPPPC_CODE shares its text with SequenceName, but this class exposes no PKFields list.
		 /// </summary>
		 private static List<DataField> gTableFields = new List<DataField>() {
			gPP_CODE, gPPC_CODE, gPPPPC_CODE			
		};

		/// <summary>
		/// The list mixes the property _PP_CODE with the field gPPC_CODE. Both give the same
		/// instance, as long as the fields are declared above this list.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            _PP_CODE, gPPC_CODE
		};
	}
}
