using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_PaymentModes
	/// </summary>
    public static class PosPaymentModesTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_PaymentModes"; } }
        /// <summary>
        /// Nome da Sequencia
        /// </summary>
        public static string SequenceName { get { return "PPM_CODE"; } }

        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_CODE
        /// </summary>
        public static DataField _PPM_CODE { get { return gPPM_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_SHORTDESC
        /// </summary>
        public static DataField _PPM_SHORTDESC { get { return gPPM_SHORTDESC; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_LONGDESC
        /// </summary>
        public static DataField _PPM_LONGDESC { get { return gPPM_LONGDESC; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_OPENDRAWER
        /// </summary>
        public static DataField _PPM_OPENDRAWER { get { return gPPM_OPENDRAWER; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_CALCCHANGE
        /// </summary>
        public static DataField _PPM_CALCCHANGE { get { return gPPM_CALCCHANGE; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_VALIDTOTAL
        /// </summary>
        public static DataField _PPM_VALIDTOTAL { get { return gPPM_VALIDTOTAL; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_NEEDCONFIRMATION
        /// </summary>
        public static DataField _PPM_NEEDCONFIRMATION { get { return gPPM_NEEDCONFIRMATION; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_STATUS
        /// </summary>
        public static DataField _PPM_STATUS { get { return gPPM_STATUS; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_REGDATE
        /// </summary>
        public static DataField _PPM_REGDATE { get { return gPPM_REGDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_PaymentModes - PPM_REGUSER
        /// </summary>
        public static DataField _PPM_REGUSER { get { return gPPM_REGUSER; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_PaymentModes
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_PaymentModes
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }

         /// <summary>
         /// The flag columns PPM_OPENDRAWER, PPM_CALCCHANGE and PPM_NEEDCONFIRMATION take flag 0,
         /// while PPM_VALIDTOTAL takes flag 1.
         /// </summary>
         private static DataField gPPM_CODE = new DataField("PPM_CODE", DataFieldType.Number);
		 private static DataField gPPM_SHORTDESC = new DataField("PPM_SHORTDESC", DataFieldType.String);
		 private static DataField gPPM_LONGDESC = new DataField("PPM_LONGDESC", DataFieldType.String);
		 private static DataField gPPM_OPENDRAWER = new DataField("PPM_OPENDRAWER", DataFieldType.Number);
		 private static DataField gPPM_CALCCHANGE = new DataField("PPM_CALCCHANGE", DataFieldType.Number);
		 /// <summary>
		 /// PPM_VALIDTOTAL differs in its flag from the three similar per-mode settings around it.
		 /// Keep this in mind when adding a similar column.
		 /// </summary>
		 private static DataField gPPM_VALIDTOTAL = new DataField("PPM_VALIDTOTAL", DataFieldType.String);
		 private static DataField gPPM_NEEDCONFIRMATION = new DataField("PPM_NEEDCONFIRMATION", DataFieldType.Number);
		 private static DataField gPPM_STATUS = new DataField("PPM_STATUS", DataFieldType.String);
		 private static DataField gPPM_REGDATE = new DataField("PPM_REGDATE", DataFieldType.Date);
		 private static DataField gPPM_REGUSER = new DataField("PPM_REGUSER", DataFieldType.String);

		 /// <summary>
		 /// The order here matches the declaration order above.
		 /// </summary>
		 private static List<DataField> gTableFields = new List<DataField>() {
			gPPM_CODE, gPPM_SHORTDESC, gPPM_LONGDESC, gPPM_OPENDRAWER, gPPM_CALCCHANGE, gPPM_VALIDTOTAL, gPPM_NEEDCONFIRMATION, gPPM_STATUS, gPPM_REGDATE, gPPM_REGUSER			
		};

		/// <summary>
		/// PPM_CODE is the key that Pos_DeviceXPaymentModes references.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPPM_CODE
		};
	}
}
