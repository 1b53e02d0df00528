using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Definição da Tabela Pos_DeviceXPaymentModes
	/// </summary>
    public static class PosDeviceXPaymentModesTd
    {
        /// <summary>
		/// Nome da Tabela
		/// </summary>
        public static string TableName { get { return "Pos_DeviceXPaymentModes"; } }

        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PD_CODE
        /// </summary>
        public static DataField _PD_CODE { get { return gPD_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PPM_CODE
        /// </summary>
        public static DataField _PPM_CODE { get { return gPPM_CODE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PDPM_AMNTMIN
        /// </summary>
        public static DataField _PDPM_AMNTMIN { get { return gPDPM_AMNTMIN; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PDPM_AMNTMAX
        /// </summary>
        public static DataField _PDPM_AMNTMAX { get { return gPDPM_AMNTMAX; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PDPM_CERTIFICATE
        /// </summary>
        public static DataField _PDPM_CERTIFICATE { get { return gPDPM_CERTIFICATE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PDPM_REGDATE
        /// </summary>
        public static DataField _PDPM_REGDATE { get { return gPDPM_REGDATE; } }
        /// <summary>
		/// Campo da Tabela Pos_DeviceXPaymentModes - PDPM_REGUSER
        /// </summary>
        public static DataField _PDPM_REGUSER { get { return gPDPM_REGUSER; } }

        /// <summary>
		/// Todos os campos da Tabela Pos_DeviceXPaymentModes
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Campos PK da Tabela Pos_DeviceXPaymentModes
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        /// <summary>
		/// Campos FK da Tabela Pos_DeviceXPaymentModes
        /// </summary>
        public static List<DataField> FKFields { get { return _FKFields; } }

         /// <summary>
         /// Every field except the two registration fields takes flag 0, including the amount
         /// limits and PDPM_CERTIFICATE.
         /// </summary>
         private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Number);
		 private static DataField gPPM_CODE = new DataField("PPM_CODE", DataFieldType.Number);
		 /// <summary>
		 /// PDPM_AMNTMIN and PDPM_AMNTMAX form a per-device, per-payment-mode amount range. Nothing
		 /// in this class checks that the minimum is not above the maximum.
		 /// </summary>
		 private static DataField gPDPM_AMNTMIN = new DataField("PDPM_AMNTMIN", DataFieldType.Number);
		 private static DataField gPDPM_AMNTMAX = new DataField("PDPM_AMNTMAX", DataFieldType.Number);
		 private static DataField gPDPM_CERTIFICATE = new DataField("PDPM_CERTIFICATE", DataFieldType.Number);
		 private static DataField gPDPM_REGDATE = new DataField("PDPM_REGDATE", DataFieldType.Date);
		 private static DataField gPDPM_REGUSER = new DataField("PDPM_REGUSER", DataFieldType.String);

		 private static List<DataField> gTableFields = new List<DataField>() {
			gPD_CODE, gPPM_CODE, gPDPM_AMNTMIN, gPDPM_AMNTMAX, gPDPM_CERTIFICATE, gPDPM_REGDATE, gPDPM_REGUSER			
		};

		/// <summary>
		/// The key pair PD_CODE/PPM_CODE allows only one amount range per device and payment mode.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPD_CODE, gPPM_CODE
		};

		/// <summary>
		/// The key columns are also the foreign keys, so a row needs both the device and the
		/// payment mode to exist.
		/// </summary>
		private static readonly List<DataField> _FKFields = new List<DataField>()
        {
            gPD_CODE, gPPM_CODE
		};
	}
}
