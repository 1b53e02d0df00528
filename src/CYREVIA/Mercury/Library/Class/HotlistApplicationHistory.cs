/*
 * Maps one row of HOTLISTAPPLICATIONHISTORY onto a serializable object, joined to HOTLISTREASON
 * and APPLICATIONS for the reason text and the application name. The constructor loads a single
 * row by HLAH_ID through the shared query text and hands it to ReflectRow. List and PagedList
 * instead filter by eight keys: issuer, CD_ID, serial, user, CI_ID, application issuer,
 * application and sequence. The attributes on each property carry the label, type and length that
 * the rest of the library reads. Every database call gets its database from
 * DataBase.Instance.CreateDatabase(), and the object holds no connection between calls.
 */
namespace CYREVIA.Mercury.Library.Class
{
	using CYREVIA.Framework.DataBase;
	using CYREVIA.Mercury.Library;
	using CYREVIA.Mercury.Library.Attributes;
	using CYREVIA.Mercury.Library.Base;
	using CYREVIA.Mercury.Library.Collections;
	using CYREVIA.Mercury.Library.Interface;
	using System;
	using System.ComponentModel;
	using System.Data;

	[ClassDetails(@"Clase para o mapeamento da tabela HotlistApplicationHistory - que faz o log de todas as alterações de bloqueio de cartão e aplicativos "), Serializable]
	public sealed class HotlistApplicationHistory : CYREVIA.Mercury.Library.Base.Object
	{
		private decimal _HLAH_ID;
		private decimal _ISS_ID;
		private decimal _CD_ID;
		private decimal _CRD_SNR;
		private decimal _USR_ID;
		private decimal _CI_ID;
		private decimal _APP_ISS_ID;
		private decimal _APP_ID;
		private decimal _CIAPP_SEQNBR;
		private decimal _HLR_ID;
		/// <summary>
		/// Until ReflectRow or a setter assigns them, the date fields read as DateTime.MinValue.
		/// </summary>
		private DateTime _HLAH_DATEOUT = DateTime.MinValue;
		private DateTime _HLAH_DATE = DateTime.MinValue;
		private DateTime _HLAH_DETECTDATE = DateTime.MinValue;
		private DateTime _HLAH_LASTUSE = DateTime.MinValue;
		private string _HLAH_STATUS;
		private DateTime _HLAH_REGDATE = DateTime.MinValue;
		private string _HLAH_REGUSER;
		private DateTime _HLAH_REACTIVATIONDATE = DateTime.MinValue;
		private string _HLR_DESC;
		private string _APP_DESCLONG;

		public HotlistApplicationHistory(decimal pHLAH_ID)
		{
			// The select list in query includes the HLAH_ID column, so this key is filled from the
			// row read here.
			CYREVIA.Framework.DataBase.SelectCommand selectCommand = new CYREVIA.Framework.DataBase.SelectCommand(query + " WHERE HLAH_ID = >>HLAH_ID ");
			// The name must match the >>HLAH_ID placeholder in the command text, and the value is
			// passed with an explicit Decimal item type.
			selectCommand.Fields.Add("HLAH_ID", pHLAH_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
			// HLAH_ID carries [PrimaryKey] below, so this lookup is aimed at a single row.
			DataRow dr = selectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			this.ReflectRow(dr);
		}

		/// <summary>
		/// The primary key is also marked read-only for the library's attribute-driven handling,
		/// but the public setter still allows assignment in code.
		/// </summary>
		[PrimaryKey]
		[CYREVIA.Mercury.Library.Attributes.ReadOnly]
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[Hidden(false, false, true)]
		public decimal HLAH_ID
		{
			get { return this._HLAH_ID; }
			set { this._HLAH_ID = value; }
		}

		[PropertyDetails("Issuer", VarType.Decimal, -1)]
		public decimal ISS_ID
		{
			get { return this._ISS_ID; }
			set { this._ISS_ID = value; }
		}

		[PropertyDetails("Série", VarType.Decimal, -1)]
		public decimal CD_ID
		{
			get { return this._CD_ID; }
			set { this._CD_ID = value; }
		}

		[PropertyDetails("NumeroSerial", VarType.Decimal, -1)]
		public decimal CRD_SNR
		{
			get { return this._CRD_SNR; }
			set { this._CRD_SNR = value; }
		}

		[PropertyDetails("Usuario", VarType.Decimal, -1)]
		public decimal USR_ID
		{
			get { return this._USR_ID; }
			set { this._USR_ID = value; }
		}

		[PropertyDetails("SequencialPorUsuario", VarType.Decimal, -1)]
		public decimal CI_ID
		{
			get { return this._CI_ID; }
			set { this._CI_ID = value; }
		}

		[PropertyDetails("IssuerAplicacao", VarType.Decimal, -1)]
		public decimal APP_ISS_ID
		{
			get { return this._APP_ISS_ID; }
			set { this._APP_ISS_ID = value; }
		}

		[PropertyDetails("CodigoAplicacao", VarType.Decimal, -1)]
		public decimal APP_ID
		{
			get { return this._APP_ID; }
			set { this._APP_ID = value; }
		}

		[PropertyDetails("Sequencial", VarType.Decimal, -1)]
		public decimal CIAPP_SEQNBR
		{
			get { return this._CIAPP_SEQNBR; }
			set { this._CIAPP_SEQNBR = value; }
		}

		[PropertyDetails("MotivoHotlist", VarType.Decimal, -1)]
		public decimal HLR_ID
		{
			get { return this._HLR_ID; }
			set { this._HLR_ID = value; }
		}

		[PropertyDetails("DataSaida", VarType.DateTime, -1)]
		public DateTime HLAH_DATEOUT
		{
			get { return this._HLAH_DATEOUT; }
			set { this._HLAH_DATEOUT = value; }
		}

		[PropertyDetails("DataEntrada", VarType.DateTime, -1)]
		public DateTime HLAH_DATE
		{
			get { return this._HLAH_DATE; }
			set { this._HLAH_DATE = value; }
		}

	    [PropertyDetails("DataEfetivaCancelamento", VarType.DateTime, -1)]
		public DateTime HLAH_DETECTDATE
		{
			get { return this._HLAH_DETECTDATE; }
			set { this._HLAH_DETECTDATE = value; }
		}

		[PropertyDetails("DataUso", VarType.DateTime, -1)]
		public DateTime HLAH_LASTUSE
		{
			get { return this._HLAH_LASTUSE; }
			set { this._HLAH_LASTUSE = value; }
		}

		/// <summary>
		/// The property is shown as a combo box filled from BaseStatusCollection, which displays
		/// each item's DESC and stores its CODE, up to one character long.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string HLAH_STATUS
		{
			get { return this._HLAH_STATUS; }
			set { this._HLAH_STATUS = value; }
		}

		[PropertyDetails("Data Registro", VarType.DateTime, -1), DefaultValue("REGDATE"), Hidden(false, true, true)]
		public DateTime HLAH_REGDATE
		{
			get { return this._HLAH_REGDATE; }
			set { this._HLAH_REGDATE = value; }
		}

		[PropertyDetails("Usuário", VarType.String, 20), DefaultValue("REGUSER"), Hidden(false, true, true)]
		public string HLAH_REGUSER
		{
			get { return this._HLAH_REGUSER; }
			set { this._HLAH_REGUSER = value; }
		}
		
		[PropertyDetails("DataReativação", VarType.DateTime, -1)]
		public DateTime HLAH_REACTIVATIONDATE
		{
			get { return this._HLAH_REACTIVATIONDATE; }
			set { this._HLAH_REACTIVATIONDATE = value; }
		}

		/// <summary>
		/// This value comes from the LEFT JOIN on HLR_ID, so a history row without a matching
		/// reason still loads, with NVL supplying the value.
		/// </summary>
		[PropertyDetails("MotivoBloqueio", VarType.String, 30)]
		public string HLR_DESC
		{
			get { return this._HLR_DESC; }
			set { this._HLR_DESC = value; }
		}

		/// <summary>
		/// This value comes from the LEFT JOIN on APP_ID, so a row whose application is not found
		/// still loads, with NVL supplying the value.
		/// </summary>
		[PropertyDetails("NomeAplicativo", VarType.String, 30)]
		public string APP_DESCLONG
		{
			get { return this._APP_DESCLONG; }
			set { this._APP_DESCLONG = value; }
		}

		public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pUsrId, decimal pCiId, decimal pAppIssId, decimal pAppId, decimal pCiappSeqNbr)
		{
			// Passes the base List this type, a select of HLAH_ID only, and then alternating SQL
			// fragments and values for the eight keys. How these are combined and turned into
			// objects is left to that base method.
			return List(typeof(HotlistApplicationHistory), " SELECT HLAH_ID FROM HOTLISTAPPLICATIONHISTORY ", "  WHERE ISS_ID = ", pIssId, "    AND CD_ID = ", pCdId, "    AND CRD_SNR = ", pCrdSnr, "    AND USR_ID = ", pUsrId, "    AND CI_ID = ", pCiId, "    AND APP_ISS_ID = ", pAppIssId, "    AND APP_ID = ", pAppId, "    AND CIAPP_SEQNBR = ", pCiappSeqNbr);
		}

		public enum SelectType
		{
			Count_HotListApplicationHistory = 0
		}

		/// <summary>
		/// The constructor and PagedList share this select. Columns carry the HLAH alias because
		/// two tables are joined in, and any WHERE text is appended after the last ON clause.
		/// </summary>
		private const string query = @"SELECT HLAH.ISS_ID                               ,               
                                              HLAH.HLAH_ID                              ,
                                              HLAH.CD_ID                                ,
                                              HLAH.CRD_SNR                              ,
                                              HLAH.USR_ID                               ,
                                              HLAH.CI_ID                                ,
                                              HLAH.APP_ISS_ID                           ,
                                              HLAH.APP_ID                               ,
                                              HLAH.CIAPP_SEQNBR                         ,
                                              HLAH.HLR_ID                               ,
                                              HLAH.HLAH_DATEOUT                         ,
                                              HLAH.HLAH_DATE                            ,
                                              HLAH.HLAH_DETECTDATE                      ,
                                              HLAH.HLAH_LASTUSE                         ,
                                              HLAH.HLAH_STATUS                          ,
                                              HLAH.HLAH_REGDATE                         ,
                                              HLAH.HLAH_REGUSER                         ,
                                              HLAH.HLAH_REACTIVATIONDATE                ,
                                              NVL(HLR.HLR_DESC,'') AS HLR_DESC          ,
                                              NVL(APP.APP_DESCLONG,'') AS APP_DESCLONG 
                                         FROM HOTLISTAPPLICATIONHISTORY HLAH
                                         LEFT JOIN HOTLISTREASON HLR 
                                           ON HLAH.HLR_ID = HLR.HLR_ID
                                         LEFT JOIN APPLICATIONS APP 
                                           ON HLAH.APP_ID = APP.APP_ID";

		private const string paging_order = "  ";

		private const string where_bypk = " WHERE HLAH_ID = >>HLAH_ID ";

		/// <summary>
		/// All eight values must match exactly, so passing 0 for pCiId matches only rows whose
		/// CI_ID is 0, not any CI_ID. Each value is bound to the same-named &gt;&gt;placeholder in
		/// where_card, and ReturnData applies pPage and pRegsPerPage to the ordered result.
		/// </summary>
		public static CYREVIA.Framework.DataBase.Data PagedList(int pPage, int pRegsPerPage, decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pUsrId, decimal pCiId, decimal pAppIssId, decimal pAppId, decimal pCiappSeqNbr)
		{
			CYREVIA.Framework.DataBase.SelectCommand sCommand = new CYREVIA.Framework.DataBase.SelectCommand(query + where_card);
			sCommand.Fields.Add("ISS_ID", pIssId);
			sCommand.Fields.Add("CD_ID", pCdId);
			sCommand.Fields.Add("CRD_SNR", pCrdSnr);
			sCommand.Fields.Add("USR_ID", pUsrId);
			sCommand.Fields.Add("CI_ID", pCiId);
			sCommand.Fields.Add("APP_ISS_ID", pAppIssId);
			sCommand.Fields.Add("APP_ID", pAppId);
			sCommand.Fields.Add("CIAPP_SEQNBR", pCiappSeqNbr);
			return sCommand.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
		}
		
		/// <summary>
		/// Columns are qualified with HLAH because the joined tables are in scope. ORDER BY HLAH_ID
		/// DESC puts the highest ids on the first page.
		/// </summary>
		private const string where_card = "  WHERE HLAH.ISS_ID               = >>ISS_ID\r\n                                                AND HLAH.CD_ID                = >>CD_ID\r\n                                                AND HLAH.CRD_SNR              = >>CRD_SNR\r\n                                                AND HLAH.USR_ID               = >>USR_ID\r\n                                                AND HLAH.CI_ID                = >>CI_ID\r\n                                                AND HLAH.APP_ISS_ID           = >>APP_ISS_ID\r\n                                                AND HLAH.APP_ID               = >>APP_ID\r\n                                                AND HLAH.CIAPP_SEQNBR         = >>CIAPP_SEQNBR\r\n                                              ORDER BY HLAH.HLAH_ID DESC";
	}
}
