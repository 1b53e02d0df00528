using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_Products
	/// </summary>
    public static class PosProductsTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_Products"; } }
        /// <summary>
        /// Nome da Sequencia
        /// </summary>
        public static string SequenceName { get { return "PP_CODE"; } }

        /// <summary>
		/// Campo da Tabela Pos_Products - PP_CODE
        /// </summary>
        public static DataField _PP_CODE { get { return gPP_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PVC_CODE
        /// </summary>
        public static DataField _PVC_CODE { get { return gPVC_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PPG_CODE
        /// </summary>
        public static DataField _PPG_CODE { get { return gPPG_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PMG_CODE
        /// </summary>
        public static DataField _PMG_CODE { get { return gPMG_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_SHORTDESC
        /// </summary>
        public static DataField _PP_SHORTDESC { get { return gPP_SHORTDESC; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_LONGDESC
        /// </summary>
        public static DataField _PP_LONGDESC { get { return gPP_LONGDESC; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_OPENPRESET
        /// </summary>
        public static DataField _PP_OPENPRESET { get { return gPP_OPENPRESET; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_PRICE
        /// </summary>
        public static DataField _PP_PRICE { get { return gPP_PRICE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_DISCOUNT
        /// </summary>
        public static DataField _PP_DISCOUNT { get { return gPP_DISCOUNT; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_MINSELLQTY
        /// </summary>
        public static DataField _PP_MINSELLQTY { get { return gPP_MINSELLQTY; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_MAXSELLQTY
        /// </summary>
        public static DataField _PP_MAXSELLQTY { get { return gPP_MAXSELLQTY; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_MINSTOCKQTY
        /// </summary>
        public static DataField _PP_MINSTOCKQTY { get { return gPP_MINSTOCKQTY; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_MAXSTOCKQTY
        /// </summary>
        public static DataField _PP_MAXSTOCKQTY { get { return gPP_MAXSTOCKQTY; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_CURRSTOCKQTY
        /// </summary>
        public static DataField _PP_CURRSTOCKQTY { get { return gPP_CURRSTOCKQTY; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_CERTIFICATE
        /// </summary>
        public static DataField _PP_CERTIFICATE { get { return gPP_CERTIFICATE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_CANCEL
        /// </summary>
        public static DataField _PP_CANCEL { get { return gPP_CANCEL; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - RECHARGEMULT
        /// </summary>
        public static DataField _RECHARGEMULT { get { return gPP_RECHARGEMULT; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_VISIBLE
        /// </summary>
        public static DataField _PP_VISIBLE { get { return gPP_VISIBLE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_TOTALPASSBACK
        /// </summary>
        public static DataField _PP_TOTALPASSBACK { get { return gPP_TOTALPASSBACK; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_DEVICEPASSBACK
        /// </summary>
        public static DataField _PP_DEVICEPASSBACK { get { return gPP_DEVICEPASSBACK; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_STATUS
        /// </summary>
        public static DataField _PP_STATUS { get { return gPP_STATUS; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_REGDATE
        /// </summary>
        public static DataField _PP_REGDATE { get { return gPP_REGDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_Products - PP_REGUSER
        /// </summary>
        public static DataField _PP_REGUSER { get { return gPP_REGUSER; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_Products
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_Products
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_Products
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// Static initializers run in textual order, so every DataField must be declared above the
         /// lists that use it; a list built earlier would capture null entries.
         /// </summary>
         private static DataField gPP_CODE = new DataField("PP_CODE", DataFieldType.Number);
		 private static DataField gPVC_CODE = new DataField("PVC_CODE", DataFieldType.Number);
		 private static DataField gPPG_CODE = new DataField("PPG_CODE", DataFieldType.Number);
		 private static DataField gPMG_CODE = new DataField("PMG_CODE", DataFieldType.Number);
		 private static DataField gPP_SHORTDESC = new DataField("PP_SHORTDESC", DataFieldType.String);
		 private static DataField gPP_LONGDESC = new DataField("PP_LONGDESC", DataFieldType.String);
		 private static DataField gPP_OPENPRESET = new DataField("PP_OPENPRESET", DataFieldType.String);
		 private static DataField gPP_PRICE = new DataField("PP_PRICE", DataFieldType.Number);
		 private static DataField gPP_DISCOUNT = new DataField("PP_DISCOUNT", DataFieldType.String);
		 private static DataField gPP_MINSELLQTY = new DataField("PP_MINSELLQTY", DataFieldType.Number);
		 private static DataField gPP_MAXSELLQTY = new DataField("PP_MAXSELLQTY", DataFieldType.Number);
		 private static DataField gPP_MINSTOCKQTY = new DataField("PP_MINSTOCKQTY", DataFieldType.String);
		 private static DataField gPP_MAXSTOCKQTY = new DataField("PP_MAXSTOCKQTY", DataFieldType.String);
		 private static DataField gPP_CURRSTOCKQTY = new DataField("PP_CURRSTOCKQTY", DataFieldType.String);
		 private static DataField gPP_CERTIFICATE = new DataField("PP_CERTIFICATE", DataFieldType.String);
		 private static DataField gPP_CANCEL = new DataField("PP_CANCEL", DataFieldType.String);
		 /// <summary>
		 /// The column name passed here is RECHARGEMULT, with no PP_ prefix, and the public
		 /// property _RECHARGEMULT exposes it under that name.
		 /// </summary>
		 private static DataField gPP_RECHARGEMULT = new DataField("RECHARGEMULT", DataFieldType.String);
		 private static DataField gPP_VISIBLE = new DataField("PP_VISIBLE", DataFieldType.String);
		 private static DataField gPP_TOTALPASSBACK = new DataField("PP_TOTALPASSBACK", DataFieldType.String);
		 private static DataField gPP_DEVICEPASSBACK = new DataField("PP_DEVICEPASSBACK", DataFieldType.String);
		 private static DataField gPP_STATUS = new DataField("PP_STATUS", DataFieldType.String);
		 /// <summary>
		 /// Registration-date columns in these definitions take the flag value 2, while the other
		 /// non-key columns here take 1.
		 /// </summary>
		 private static DataField gPP_REGDATE = new DataField("PP_REGDATE", DataFieldType.Date);
		 private static DataField gPP_REGUSER = new DataField("PP_REGUSER", DataFieldType.String);

		 /// <summary>
		 /// TableFields is a mutable List, not readonly, and it is shared by every caller through
		 /// the property. Changes made to it by one caller are seen by all.
		 /// </summary>
		 private static List<DataField> gTableFields = new List<DataField>() {
			gPP_CODE, gPVC_CODE, gPPG_CODE, gPMG_CODE, gPP_SHORTDESC, gPP_LONGDESC, gPP_OPENPRESET, gPP_PRICE, gPP_DISCOUNT, gPP_MINSELLQTY, gPP_MAXSELLQTY, gPP_MINSTOCKQTY, gPP_CURRSTOCKQTY, gPP_CERTIFICATE, gPP_CANCEL, gPP_RECHARGEMULT, gPP_VISIBLE, gPP_TOTALPASSBACK, gPP_DEVICEPASSBACK, gPP_STATUS, gPP_REGDATE, gPP_REGUSER, gPP_MAXSTOCKQTY			
		};

		/// <summary>
		/// The single-column key is PP_CODE. SequenceName has the same text, so the sequence is
		/// named after the key column.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPP_CODE
		};

		/// <summary>
		/// These three foreign keys point at other tables by column name. Renaming a column here
		/// must match the referenced table's definition.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPVC_CODE, gPPG_CODE, gPMG_CODE
		};
	}
}
