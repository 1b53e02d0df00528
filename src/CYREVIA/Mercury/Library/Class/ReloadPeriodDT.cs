/*
 * Maps one row of RELOADPERIODDT, keyed by year, period, issuer and application, to an object that
 * can be loaded from the database, built from values, inserted and updated. Loading chooses an
 * Oracle or a non-Oracle query by database type, and both return APP_ID as a composite of a
 * three-character issuer part and a five-character application part. Before writing, Add and
 * Update split that composite back into ISS_ID and a five-digit APP_ID. The ISS_ID setter reads
 * _APP_ID, so the order of those assignments matters. The maximum amount is scaled by 100 in its
 * public property, while Build, Add and Update use the backing field directly.
 */
using System;
using System.Web;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
// ##### CUSTOM REFERENCES START

// ##### CUSTOM REFERENCES END

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Detalhes Pedidos de Recarga
	/// </summary>
	/// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">

	// ##### CUSTOM USINGS START
	// ##### CUSTOM USINGS END

	/// <summary>
	/// Objeto ReloadPeriodDT
	/// </summary>
	[global::System.Serializable]
	//##### CUSTOM ATTRIBUTES START
	//##### CUSTOM ATTRIBUTES END
	[CYREVIA.Mercury.Library.Attributes.ClassDetails("Detalhes Pedidos de Recarga  ")]
	[CYREVIA.Mercury.Library.Attributes.ParameterSql]
	public sealed class ReloadPeriodDT: CYREVIA.Mercury.Library.Base.Object
	{
		/// <summary>
		/// Oracle query: lpad pads ISS_ID to 3 and APP_ID to 5 characters and joins them, so ISS_ID
		/// 12 with APP_ID 345 gives '01200345', returned as the decimal APP_ID 1200345. The
		/// &gt;&gt; markers match the names added to command.Fields.
		/// </summary>
		private const string QUERYRELOADPERIODDTO = "SELECT RPM_YEAR,RPM_PERIOD,ISS_ID,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID,RPD_MAXRELOADS,RPD_MAXAMOUNT,RPD_STATUS,RPD_REGDATE,RPD_REGUSER,RTP_ID,RMD_ID FROM RELOADPERIODDT WHERE rpm_year = >>RPM_YEAR  and rpm_period = >>RPM_PERIOD  and iss_id = >>ISS_ID  and app_id = >>APP_ID";
		/// <summary>
		/// Non-Oracle query: builds the same composite APP_ID with Replicate, LEN and +
		/// concatenation, so ISS_ID 12 and APP_ID 345 again come back as 1200345.
		/// </summary>
		private const string QUERYRELOADPERIODDTS = "SELECT RPM_YEAR,RPM_PERIOD,ISS_ID,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID,RPD_MAXRELOADS,RPD_MAXAMOUNT,RPD_STATUS,RPD_REGDATE,RPD_REGUSER,RTP_ID,RMD_ID FROM RELOADPERIODDT WHERE rpm_year = >>RPM_YEAR and rpm_period = >>RPM_PERIOD and iss_id = >>ISS_ID and app_id = >>APP_ID";

		//##### CUSTOM PRIVATE FIELDS START
		//##### CUSTOM PRIVATE FIELDS END
		private decimal _RPM_YEAR;
		private decimal _RPM_PERIOD;
		private decimal _ISS_ID;
		private decimal _APP_ID;
		private decimal _RPD_MAXRELOADS;
		/// <summary>
		/// Holds 100 times the value exposed by RPD_MAXAMOUNT; Add and Update send this field, not
		/// the property.
		/// </summary>
		private decimal _RPD_MAXAMOUNT;
		private string _RPD_STATUS;
		private DateTime _RPD_REGDATE;
		private string _RPD_REGUSER;
		private Decimal _RTP_ID;
		private Decimal _RMD_ID;

		//##### CUSTOM PROPERTIES START
		//##### CUSTOM PROPERTIES END

		/// <summary>
		/// Inicializa uma nova instância da classe <see cref="ReloadPeriodDT"/> a partir do banco de dados.
		/// </summary>
		/// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">
		public ReloadPeriodDT(decimal pRPM_YEAR, decimal pRPM_PERIOD, decimal pAPP_ID, decimal pISS_ID) {
		    // Uses the Oracle text only when the database type is Oracle; every other type gets
		    // the Replicate/LEN variant.
		    SelectCommand command = new SelectCommand(DataBase.Instance.CreateDatabase().DataBaseType == Framework.DataBase.DataBaseType.Oracle ? QUERYRELOADPERIODDTO : QUERYRELOADPERIODDTS);
		    command.Fields.Add("RPM_YEAR", pRPM_YEAR, Framework.DataBase.ItemType.Integer);
		    command.Fields.Add("RPM_PERIOD", pRPM_PERIOD, Framework.DataBase.ItemType.Integer);
		    command.Fields.Add("ISS_ID", pISS_ID, Framework.DataBase.ItemType.Integer);
		    // Note the parameter order here (year, period, APP_ID, ISS_ID), which differs from
		    // Build. Only characters 3 to 7 of the padded APP_ID text, the five-character
		    // application part, are used as the key. Substring(3, 5) throws
		    // ArgumentOutOfRangeException when that text is shorter than eight characters.
		    command.Fields.Add("APP_ID", Convert.ToDecimal(PadLeftAppID(pAPP_ID.ToString()).Substring(3, 5)), Framework.DataBase.ItemType.Integer);
		    ReflectRow(command.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		    // Scales the backing field down by 100 once the row has been reflected into the
		    // object.
		    _RPD_MAXAMOUNT = (_RPD_MAXAMOUNT / 100);
		}

		/// <summary>
		/// Inicializa uma nova instância da classe <see cref="ReloadPeriodDT"/>
		/// com valores preenchidos.
		/// </summary>
		/// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">
		public ReloadPeriodDT(
			decimal pRPM_YEAR,
			decimal pRPM_PERIOD,
			decimal pISS_ID,
			decimal pAPP_ID,
			object pRPD_MAXRELOADS,
			object pRPD_MAXAMOUNT,
			string pRPD_STATUS,
			DateTime pRPD_REGDATE,
			string pRPD_REGUSER,
            object pRTP_ID,
            object pRMD_ID
			) {
			Build(
				pRPM_YEAR,
				pRPM_PERIOD,
				pISS_ID,
				pAPP_ID,
				pRPD_MAXRELOADS,
				pRPD_MAXAMOUNT,
				pRPD_STATUS,
				pRPD_REGDATE,
				pRPD_REGUSER,
                pRTP_ID,
                pRMD_ID
				);
		}

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ReloadPeriodDT"/> em branco.
        /// </summary>
        /// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">
        public ReloadPeriodDT() {
        }
        
		//##### CUSTOM CONSTRUCTOR CODE START
		//##### CUSTOM CONSTRUCTOR CODE END

		///<summary>
		///Build the object from all fields
		///</summary>
		///<doc:segment id="CYREVIA.Mercury.Library.Base" hash="cba001f22b25c45eca8e452f5e4c6ecfb03f16b7987b6db1097c736217aae2dd">
		public void Build(
            decimal pRPM_YEAR,
            decimal pRPM_PERIOD,
            decimal pISS_ID,
            decimal pAPP_ID,
            object pRPD_MAXRELOADS,
            object pRPD_MAXAMOUNT,
            string pRPD_STATUS,
            DateTime pRPD_REGDATE,
            string pRPD_REGUSER,
            object pRTP_ID,
            object pRMD_ID
			) {

            RPM_YEAR = pRPM_YEAR;
			RPM_PERIOD = pRPM_PERIOD;
			// APP_ID must be set before ISS_ID, because the ISS_ID setter looks at _APP_ID and may
			// replace the passed issuer with one taken from it.
			APP_ID = pAPP_ID;
            ISS_ID = pISS_ID;
			// DBNull becomes 0. Any other value is unboxed with (decimal), which throws
			// InvalidCastException if the boxed object is not a decimal, such as an int, and
			// NullReferenceException if it is null.
			RPD_MAXRELOADS = (pRPD_MAXRELOADS == DBNull.Value ?  0 : (decimal) pRPD_MAXRELOADS);
			// Assigns the backing field directly, skipping the property's multiply-by-100, so the
			// value is stored exactly as given.
			_RPD_MAXAMOUNT = (pRPD_MAXAMOUNT == DBNull.Value ?  0 : (decimal) pRPD_MAXAMOUNT);
			RPD_STATUS = pRPD_STATUS;
			RPD_REGDATE = pRPD_REGDATE;
			RPD_REGUSER = pRPD_REGUSER;
            RTP_ID = (pRTP_ID == DBNull.Value ? 0 : (decimal)pRTP_ID);
            RMD_ID = (pRMD_ID == DBNull.Value ? 0 : (decimal)pRMD_ID);
			// Passes the original arguments, including any DBNull, not the 0 defaults assigned
			// above.
			BuildRow(
				Row,
				new object[] {
	  				pRPM_YEAR,
	  				pRPM_PERIOD,
	  				pISS_ID,
	  				pAPP_ID,
					pRPD_MAXRELOADS,
					pRPD_MAXAMOUNT,
					pRPD_STATUS,
					pRPD_REGDATE,
					pRPD_REGUSER,
					pRTP_ID,
					pRMD_ID
				});
		}

		///<summary>
		///Adds a new record based on the instance
		///</summary>
		///<doc:segment id="CYREVIA.Mercury.Library.Base" hash="8dc20fd011748ed5a6771da076bc631004aa5b3838e8474b80cbd65f98858285">
		public void Add() {
			try {
			    // Takes the application part from characters 3 to 7 of the padded composite. For
			    // padded text '01200345', this gives 345.
			    var APPID = Convert.ToDecimal(PadLeftAppID(APP_ID.ToString()).Substring(3, 5));
                // Replaces ISS_ID only when the leading three characters are nonzero. For
                // '01200345' the issuer becomes 12; for '00000345' the current ISS_ID is kept.
                if (Convert.ToDecimal(PadLeftAppID(APP_ID.ToString()).Substring(0, 3)) != 0)
			    {
			        ISS_ID = Convert.ToDecimal(PadLeftAppID(APP_ID.ToString()).Substring(0, 3));
			    }
			    // Runs after the ISS_ID assignment, because the setter inspects _APP_ID. After Add
			    // returns, the object keeps only the five-digit application part in APP_ID.
			    APP_ID = APPID;
				InsertCommand insertCommand = new InsertCommand("RELOADPERIODDT");
				insertCommand.Fields.Add("RPM_YEAR", RPM_YEAR, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("RPM_PERIOD", RPM_PERIOD, Framework.DataBase.ItemType.Integer);
                insertCommand.Fields.Add("ISS_ID", ISS_ID, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("APP_ID", APP_ID, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("RPD_MAXRELOADS", RPD_MAXRELOADS, Framework.DataBase.ItemType.Integer);
				// Sends the backing field, which is 100 times the RPD_MAXAMOUNT property value.
				insertCommand.Fields.Add("RPD_MAXAMOUNT", _RPD_MAXAMOUNT, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("RPD_STATUS", RPD_STATUS, Framework.DataBase.ItemType.String);
				insertCommand.Fields.Add("RPD_REGDATE", RPD_REGDATE, Framework.DataBase.ItemType.Date);
				insertCommand.Fields.Add("RPD_REGUSER", RPD_REGUSER, Framework.DataBase.ItemType.String);
				insertCommand.Fields.Add("RTP_ID", RTP_ID, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("RMD_ID", RMD_ID, Framework.DataBase.ItemType.Integer);
				insertCommand.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex) {
				// Wraps any failure, from the split or the insert, keeping the original as the
				// inner exception.
				throw new Exception("Erro ao inserir uma Recarga de Períodos", ex);
			}
		}

		///<summary>
		///Updates current record
		///</summary>
		///<doc:segment id="CYREVIA.Mercury.Library.Base" hash="3e2bf72fb97d9efa434545bc997d29cbbbdd8cd3d8867b9c0e3bd6f3c98e69af">
		public void Update() {
			try {
                // Same composite split as Add, so the key values in the WHERE clause match the
                // separate ISS_ID and APP_ID columns in the table.
                var APPID = Convert.ToDecimal(PadLeftAppID(APP_ID.ToString()).Substring(3, 5));
                if (Convert.ToDecimal(PadLeftAppID(APP_ID.ToString()).Substring(0, 3)) != 0)
                {
                    ISS_ID = Convert.ToDecimal(PadLeftAppID(APP_ID.ToString()).Substring(0, 3));
                }
                APP_ID = APPID;
				UpdateCommand updateCommand = new UpdateCommand("RELOADPERIODDT");
				// Only non-key columns are set; year, period, issuer and application serve solely
				// as the row filter below.
				updateCommand.Fields.Add("RPD_MAXRELOADS", RPD_MAXRELOADS, Framework.DataBase.ItemType.Integer);
				updateCommand.Fields.Add("RPD_MAXAMOUNT", _RPD_MAXAMOUNT, Framework.DataBase.ItemType.Integer);
				updateCommand.Fields.Add("RPD_STATUS", RPD_STATUS, Framework.DataBase.ItemType.String);
				updateCommand.Fields.Add("RPD_REGDATE", RPD_REGDATE, Framework.DataBase.ItemType.Date);
				updateCommand.Fields.Add("RPD_REGUSER", RPD_REGUSER, Framework.DataBase.ItemType.String);
				updateCommand.Fields.Add("RTP_ID", RTP_ID, Framework.DataBase.ItemType.Integer);
                updateCommand.Fields.Add("RMD_ID", RMD_ID, Framework.DataBase.ItemType.Integer);

				// The << markers are matched by name to the entries added to Conditions.
				updateCommand.Condition = " WHERE RPM_YEAR = <<RPM_YEAR and RPM_PERIOD = <<RPM_PERIOD and ISS_ID = <<ISS_ID and APP_ID = <<APP_ID";
				updateCommand.Conditions.Add("RPM_YEAR", RPM_YEAR, Framework.DataBase.ItemType.Integer);
				updateCommand.Conditions.Add("RPM_PERIOD", RPM_PERIOD, Framework.DataBase.ItemType.Integer);
                updateCommand.Conditions.Add("ISS_ID", ISS_ID, Framework.DataBase.ItemType.Integer);
				updateCommand.Conditions.Add("APP_ID", APP_ID, Framework.DataBase.ItemType.Integer);

				updateCommand.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex) {
				throw new Exception("Erro ao atualizar uma Recarga de Períodos", ex);
			}
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Ano", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
		[CYREVIA.Mercury.Library.Attributes.Hidden(true, true, true)]
		[CYREVIA.Mercury.Library.Attributes.PrimaryKey]
		[System.ComponentModel.DefaultValue("PARENT")]
		public decimal RPM_YEAR {
			get { return _RPM_YEAR; }
			set { _RPM_YEAR = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Período", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
		[CYREVIA.Mercury.Library.Attributes.Hidden(true, true, true)]
		[CYREVIA.Mercury.Library.Attributes.PrimaryKey]
		[System.ComponentModel.DefaultValue("PARENT")]
		public decimal RPM_PERIOD {
			get { return _RPM_PERIOD; }
			set { _RPM_PERIOD = value; }
		}

        /// <summary>
        /// The combo box displays APP_NAMES from ApplicationXIssCollection and stores APP_ID_ORIG
        /// as this property's value.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Aplicação", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG")]
		[CYREVIA.Mercury.Library.Attributes.PrimaryKey]
		[CYREVIA.Mercury.Library.Attributes.Required]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, false, false)]
		public decimal APP_ID {
			get { return _APP_ID; }
			set { _APP_ID = value; }
		}

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Emissor", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.IssuerCollection", "ISS_DESCSHORT", "ISS_ID")]
		[CYREVIA.Mercury.Library.Attributes.PrimaryKey]
		[CYREVIA.Mercury.Library.Attributes.Required]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
		public decimal ISS_ID {
            get { return _ISS_ID; }
		    set
		    {
                // When the text of _APP_ID is exactly eight characters long, the passed value is
                // ignored and the issuer comes from the first three padded characters. For
                // example, 12345678 qualifies, while 1200345 (seven characters) keeps the passed
                // value.
                if (_APP_ID.ToString().Length == 8)
		        {
		            _ISS_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(0, 3));
		        } else
		        {
		            _ISS_ID = value;
		        }
		    }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Máximo de Recarga", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, 3)]
		public decimal RPD_MAXRELOADS {
			get { return _RPD_MAXRELOADS; }
			set { _RPD_MAXRELOADS = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Valor Máximo", CYREVIA.Mercury.Library.Attributes.VarType.Currency, -1)]
		public decimal RPD_MAXAMOUNT {
			// Getter divides the field by 100 and setter multiplies by 100, so setting 12.5 stores
			// 1250 and reading returns 12.5.
			get { return (_RPD_MAXAMOUNT / 100); }
			set { _RPD_MAXAMOUNT = (value * 100); }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string RPD_STATUS {
			get { return _RPD_STATUS; }
			set { _RPD_STATUS = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
		[CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
		public DateTime RPD_REGDATE {
			get { return _RPD_REGDATE; }
			set { _RPD_REGDATE = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
		[CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
		public string RPD_REGUSER {
			get { return _RPD_REGUSER; }
			set { _RPD_REGUSER = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Tipo de Recarga", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, 20, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseReloadsTypesCollection", "DESC", "CODE")]
		[CYREVIA.Mercury.Library.Attributes.UniLine()]
        [CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
        public decimal RTP_ID {
			get { return _RTP_ID; }
			set { _RTP_ID = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Modo de Recarga", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, 20, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseReloadModTypesCollection", "DESC", "CODE")]
		[CYREVIA.Mercury.Library.Attributes.HiddenDataGrid(true)]
		public decimal RMD_ID {
			get { return _RMD_ID; }
			set { _RMD_ID = value; }
		}
	}
}
