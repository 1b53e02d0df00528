/*
 * Maps one row of RELOADPERIODMT, identified by year and period, to an object that can be loaded,
 * built from values, inserted and updated. Add takes a new period number from
 * DataBase.Max.NextValue, filtered on the year, before inserting, so any period set on the object
 * beforehand is discarded. Update writes the dates, status and registration fields back to the row
 * matching both keys. The class attribute names ReloadPeriodDT, whose rows carry the same year and
 * period keys.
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
	/// Período de Recargas
	/// </summary>
	/// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">

	// ##### CUSTOM USINGS START
	// ##### CUSTOM USINGS END

	/// <summary>
	/// Objeto ReloadPeriodMT
	/// </summary>
	[global::System.Serializable]
	//##### CUSTOM ATTRIBUTES START
	//##### CUSTOM ATTRIBUTES END
	[CYREVIA.Mercury.Library.Attributes.ClassDetails("Período de Recargas", new string[] { "ReloadPeriodDT" })]
	public sealed class ReloadPeriodMT: CYREVIA.Mercury.Library.Base.Object
	{
		// Single query shared by all database types. The >> markers match the names added to
		// command.Fields in the loading constructor.
		private const string QUERYRELOADPERIODMT = "SELECT RPM_YEAR,RPM_PERIOD,RPM_START,RPM_END,RPM_STATUS,RPM_REGUSER,RPM_REGDATE FROM RELOADPERIODMT WHERE rpm_period = >>RPM_PERIOD and rpm_year = >>RPM_YEAR";

		//##### CUSTOM PRIVATE FIELDS START
		//##### CUSTOM PRIVATE FIELDS END
		private decimal _RPM_YEAR;
		private decimal _RPM_PERIOD;
		private DateTime _RPM_START;
		private DateTime _RPM_END;
		private string _RPM_STATUS;
		private string _RPM_REGUSER;
		private DateTime _RPM_REGDATE;

		//##### CUSTOM PROPERTIES START
		//##### CUSTOM PROPERTIES END

		/// <summary>
		/// Inicializa uma nova instância da classe <see cref="ReloadPeriodMT"/> a partir do banco de dados.
		/// </summary>
		/// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">
		public ReloadPeriodMT(decimal pRPM_YEAR, decimal pRPM_PERIOD) {
		    // Loads the row for the given year and period and reflects its columns into this
		    // object through the base class.
		    SelectCommand command = new SelectCommand(QUERYRELOADPERIODMT);
		    command.Fields.Add("RPM_YEAR", pRPM_YEAR, Framework.DataBase.ItemType.Integer);
		    command.Fields.Add("RPM_PERIOD", pRPM_PERIOD, Framework.DataBase.ItemType.Integer);
		    ReflectRow(command.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}

		/// <summary>
		/// Inicializa uma nova instância da classe <see cref="ReloadPeriodMT"/>
		/// com valores preenchidos.
		/// </summary>
		/// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">
		public ReloadPeriodMT(
			decimal pRPM_YEAR,
			decimal pRPM_PERIOD,
			object pRPM_START,
			object pRPM_END,
			string pRPM_STATUS,
            string pRPM_REGUSER,
            DateTime pRPM_REGDATE
			) {
			Build(
				pRPM_YEAR,
				pRPM_PERIOD,
				pRPM_START,
				pRPM_END,
				pRPM_STATUS,
				pRPM_REGUSER,
                pRPM_REGDATE
				);
		}

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ReloadPeriodMT"/> em branco.
        /// </summary>
        /// <doc:segment id="CYREVIA.Mercury.Library.Base" hash="5192614f89736a20b48665e8fc04c3ac76b16727f6a3a04bc4a55cad98dadfff">
        public ReloadPeriodMT() {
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
			object pRPM_START,
			object pRPM_END,
			string pRPM_STATUS,
			string pRPM_REGUSER,
            DateTime pRPM_REGDATE
			) {

            RPM_YEAR = pRPM_YEAR;
			RPM_PERIOD = pRPM_PERIOD;
			// DBNull start or end dates fall back to the current local time. Other values go
			// through Convert.ToDateTime, which accepts DateTime or parseable strings and throws
			// FormatException for unparseable text.
			RPM_START = (pRPM_START == DBNull.Value ?  DateTime.Now : Convert.ToDateTime(pRPM_START));
			RPM_END = (pRPM_END == DBNull.Value ?  DateTime.Now : Convert.ToDateTime(pRPM_END));
			RPM_STATUS = pRPM_STATUS;
			RPM_REGUSER = pRPM_REGUSER;
			RPM_REGDATE = pRPM_REGDATE;
			// Passes the original arguments, including any DBNull, not the DateTime.Now
			// replacements.
			BuildRow(
				Row,
				new object[] {
				    pRPM_YEAR,
				    pRPM_PERIOD,
					pRPM_START,
					pRPM_END,
					pRPM_STATUS,
					pRPM_REGUSER,
					pRPM_REGDATE
				});
		}

		///<summary>
		///Adds a new record based on the instance
		///</summary>
		///<doc:segment id="CYREVIA.Mercury.Library.Base" hash="8dc20fd011748ed5a6771da076bc631004aa5b3838e8474b80cbd65f98858285">
		public void Add() {
			try {
                // Restricts the period lookup to rows of the object's own RPM_YEAR.
                var wheres = new System.Collections.Generic.List<Framework.DataBase.DBItem>();
                wheres.Add(new Framework.DataBase.DBItem("RPM_YEAR", RPM_YEAR));
                // Overwrites RPM_PERIOD before the insert, so the period inserted is the one
                // returned here, not any value set by Build or a caller.
                RPM_PERIOD = DataBase.Max.NextValue("RELOADPERIODMT", "RPM_PERIOD", wheres);

				InsertCommand insertCommand = new InsertCommand("RELOADPERIODMT");
				insertCommand.Fields.Add("RPM_YEAR", RPM_YEAR, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("RPM_PERIOD", RPM_PERIOD, Framework.DataBase.ItemType.Integer);
				insertCommand.Fields.Add("RPM_START", RPM_START, Framework.DataBase.ItemType.Date);
				insertCommand.Fields.Add("RPM_END", RPM_END, Framework.DataBase.ItemType.Date);
				insertCommand.Fields.Add("RPM_STATUS", RPM_STATUS, Framework.DataBase.ItemType.String);
				insertCommand.Fields.Add("RPM_REGDATE", RPM_REGDATE, Framework.DataBase.ItemType.Date);
				insertCommand.Fields.Add("RPM_REGUSER", RPM_REGUSER, Framework.DataBase.ItemType.String);
				// Inserts all seven columns, including both key columns.
				insertCommand.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex) {
				// Wraps any failure, from the period lookup or the insert, keeping the original as
				// the inner exception.
				throw new Exception("Erro ao inserir um Período de Recarga", ex);
			}
		}

		///<summary>
		///Updates current record
		///</summary>
		///<doc:segment id="CYREVIA.Mercury.Library.Base" hash="3e2bf72fb97d9efa434545bc997d29cbbbdd8cd3d8867b9c0e3bd6f3c98e69af">
		public void Update() {
			try {
				UpdateCommand updateCommand = new UpdateCommand("RELOADPERIODMT");
				// Only non-key columns are set; RPM_YEAR and RPM_PERIOD are used solely to pick
				// the row.
				updateCommand.Fields.Add("RPM_START", RPM_START, Framework.DataBase.ItemType.Date);
				updateCommand.Fields.Add("RPM_END", RPM_END, Framework.DataBase.ItemType.Date);
				updateCommand.Fields.Add("RPM_STATUS", RPM_STATUS, Framework.DataBase.ItemType.String);
				updateCommand.Fields.Add("RPM_REGDATE", RPM_REGDATE, Framework.DataBase.ItemType.Date);
				updateCommand.Fields.Add("RPM_REGUSER", RPM_REGUSER, Framework.DataBase.ItemType.String);

				// The << markers are matched by name to the entries added to Conditions.
				updateCommand.Condition = " WHERE RPM_YEAR = <<RPM_YEAR AND RPM_PERIOD = <<RPM_PERIOD";
				updateCommand.Conditions.Add("RPM_YEAR", RPM_YEAR, Framework.DataBase.ItemType.Integer);
				updateCommand.Conditions.Add("RPM_PERIOD", RPM_PERIOD, Framework.DataBase.ItemType.Integer);

				updateCommand.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex) {
				// Wraps any failure in the update, keeping the original as the inner exception.
				throw new Exception("Erro ao Atualizar", ex);
			}
		}
		
		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Ano", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
		[CYREVIA.Mercury.Library.Attributes.PrimaryKey]
		[CYREVIA.Mercury.Library.Attributes.Required]
		public decimal RPM_YEAR {
			get { return _RPM_YEAR; }
			set { _RPM_YEAR = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Período", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
		[CYREVIA.Mercury.Library.Attributes.PrimaryKey]
		[CYREVIA.Mercury.Library.Attributes.Required]
		[CYREVIA.Mercury.Library.Attributes.Hidden(true, true, true)]
		public decimal RPM_PERIOD {
			get { return _RPM_PERIOD; }
			set { _RPM_PERIOD = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Inicio", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
		public DateTime RPM_START {
			get { return _RPM_START; }
			set { _RPM_START = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Fim", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
		public DateTime RPM_END {
			get { return _RPM_END; }
			set { _RPM_END = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string RPM_STATUS {
			get { return _RPM_STATUS; }
			set { _RPM_STATUS = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
		public string RPM_REGUSER {
			get { return _RPM_REGUSER; }
			set { _RPM_REGUSER = value; }
		}

		[CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
		public DateTime RPM_REGDATE {
			get { return _RPM_REGDATE; }
			set { _RPM_REGDATE = value; }
		}
	}
}
