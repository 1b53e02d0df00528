using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_MainGroups
	/// </summary>
    public static class PosMainGroupsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_MainGroups"; } }
        /// <summary>
        /// Nome da Sequencia
        /// </summary>
        public static string SequenceName { get { return "PMG_CODE"; } }

        /// <summary>
		/// Campo da Tabela Pos_MainGroups - PMG_CODE
        /// </summary>
        public static DataField _PMG_CODE { get { return gPMG_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_MainGroups - PMG_SHORTDESC
        /// </summary>
        public static DataField _PMG_SHORTDESC { get { return gPMG_SHORTDESC; } }
        /// <summary>
		/// Campo da Tabela Pos_MainGroups - PMG_LONGDESC
        /// </summary>
        public static DataField _PMG_LONGDESC { get { return gPMG_LONGDESC; } }
        /// <summary>
		/// Campo da Tabela Pos_MainGroups - PMG_STATUS
        /// </summary>
        public static DataField _PMG_STATUS { get { return gPMG_STATUS; } }
        /// <summary>
		/// Campo da Tabela Pos_MainGroups - PMG_REGDATE
        /// </summary>
        public static DataField _PMG_REGDATE { get { return gPMG_REGDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_MainGroups - PMG_REGUSER
        /// </summary>
        public static DataField _PMG_REGUSER { get { return gPMG_REGUSER; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_MainGroups
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_MainGroups
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }

         /// <summary>
         /// PMG_CODE is the key that Pos_Products references through its PMG_CODE foreign key.
         /// </summary>
         private static DataField gPMG_CODE = new DataField("PMG_CODE", DataFieldType.Number);
		 private static DataField gPMG_SHORTDESC = new DataField("PMG_SHORTDESC", DataFieldType.String);
		 private static DataField gPMG_LONGDESC = new DataField("PMG_LONGDESC", DataFieldType.String);
		 private static DataField gPMG_STATUS = new DataField("PMG_STATUS", DataFieldType.String);
		 /// <summary>
		 /// PMG_REGDATE takes flag 2, following the registration-date pattern used by the other
		 /// tables here.
		 /// </summary>
		 private static DataField gPMG_REGDATE = new DataField("PMG_REGDATE", DataFieldType.Date);
		 private static DataField gPMG_REGUSER = new DataField("PMG_REGUSER", DataFieldType.String);

		 /// <summary>
		 /// The list order follows the declaration order. Code that maps fields by position depends
		 /// on this order.
		 /// </summary>
		 private static List<DataField> gTableFields = new List<DataField>() {
			gPMG_CODE, gPMG_SHORTDESC, gPMG_LONGDESC, gPMG_STATUS, gPMG_REGDATE, gPMG_REGUSER			
		};

		/// <summary>
		/// This table has a single-column key and no foreign keys, so it has no FKFields property.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPMG_CODE
		};
	}
}
