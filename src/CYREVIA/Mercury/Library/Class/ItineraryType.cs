/*
 * Maps rows of the ITINERARYTYPES table to objects and back. The id constructor runs a
 * parameterized SELECT and hands the row to the inherited ReflectRow. Build fills the properties
 * and the base row from plain values. Add takes a fresh id from DataBase.Max.NextValue and inserts
 * all five columns. Update rewrites every column except ITIT_ID, keyed by ITIT_ID. Attributes on
 * the properties carry labels, lengths, visibility and combo sources for the surrounding
 * framework.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System.ComponentModel;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Classe de Tipos de Itinerários
	/// </summary>
	/// <remarks>
	/// This class was created using CYREVIA Class Generator v1.1
	/// </remarks>
	[Serializable]
	[ClassDetails("Tipos de Itinerários")]
	public sealed class ItineraryType : Base.Object
	{
		#region Queries
        /// <summary>
        /// Public copy of the combo query, so code outside the class can read the id/description
        /// pair; the private constant beside it holds the same text.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT ITIT_ID, ITIT_DESC
                                                     FROM ITINERARYTYPES";
        private const string QUERY_PopulateCombo = @"SELECT ITIT_ID, ITIT_DESC
                                                     FROM ITINERARYTYPES";
        /// <summary>
        /// The token after &gt;&gt; is the name later given to Fields.Add, so the id value fills
        /// this slot.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT ITIT_ID,ITIT_DESC,ITIT_STATUS,ITIT_REGDATE,ITIT_REGUSER FROM ITINERARYTYPES WHERE ITIT_ID = >>ITIT_ID";
		#endregion	

		#region Private Properties

		private decimal _ITIT_ID;
		private string _ITIT_DESC;
		private string _ITIT_STATUS;
		private DateTime _ITIT_REGDATE;
		private string _ITIT_REGUSER;
	    public enum SelectType
	    {
            PopulateCombo,
	    }
	    #endregion
		#region Constructors

        public ItineraryType()
        {
        }

		/// <summary>
		/// Tipos de Itinerários
		/// </summary>
		public ItineraryType(decimal itit_id)
		{
			// Loads one row by key; the instance is filled only through the inherited ReflectRow.
			SelectCommand selUser = new SelectCommand(QUERYCONSTRUCTOR);
			selUser.Fields.Add("ITIT_ID", itit_id, ItemType.Decimal);

			DataRow row = selUser.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(row);
		}

		public ItineraryType(decimal pItit_id, string pItit_desc, string pItit_status, DateTime pItit_regdate, string pItit_reguser)
		{
			// Delegates to Build so values given here also reach the base row.
			Build(pItit_id, pItit_desc, pItit_status, pItit_regdate, pItit_reguser);
		}

		#endregion
		#region Functions and Methods

		/// <summary>
		/// Insere uma nova instância de Tipos de Itinerários no Banco de Dados
		/// </summary>
		public void Add()
		{
				// The id is overwritten before inserting, so any ITIT_ID set by the caller is
				// ignored, and after Add the instance carries the id actually stored.
				ITIT_ID = DataBase.Max.NextValue("ITINERARYTYPES", "ITIT_ID");

				// Field names and types follow the SELECT column list, so a row inserted here can
				// be read back by the id constructor.
				InsertCommand addTableComand = new InsertCommand("ITINERARYTYPES");
                addTableComand.Fields.Add("ITIT_ID", ITIT_ID, ItemType.Decimal);
                addTableComand.Fields.Add("ITIT_DESC", ITIT_DESC, ItemType.String);
                addTableComand.Fields.Add("ITIT_STATUS", ITIT_STATUS, ItemType.String);
                addTableComand.Fields.Add("ITIT_REGDATE", ITIT_REGDATE, ItemType.Date);
                addTableComand.Fields.Add("ITIT_REGUSER", ITIT_REGUSER, ItemType.String);

				addTableComand.Execute(DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// Atualiza uma nova instância de Tipos de Itinerários no Banco de Dados
		/// </summary>
		public void Update()
		{
		    // ITIT_ID is left out of the SET list and used only in the condition, so an update
		    // never changes a row's key; ITIT_ID must already hold the stored id.
		    UpdateCommand cmd = new UpdateCommand("ITINERARYTYPES");
		    cmd.Fields.Add("ITIT_DESC", ITIT_DESC, ItemType.String);
		    cmd.Fields.Add("ITIT_STATUS", ITIT_STATUS, ItemType.String);
		    cmd.Fields.Add("ITIT_REGDATE", ITIT_REGDATE, ItemType.Date);
		    cmd.Fields.Add("ITIT_REGUSER", ITIT_REGUSER, ItemType.String);
		    
		    cmd.Condition = "WHERE ITIT_ID = <<ITIT_ID";
		    cmd.Conditions.Add("ITIT_ID", ITIT_ID, ItemType.Decimal);

		    cmd.Execute(DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// Carrega uma nova instância de Tipos de Itinerários
		/// </summary>
		public void Build(decimal pItit_id, string pItit_desc, string pItit_status, DateTime pItit_regdate, string pItit_reguser)
		{
			ITIT_ID = pItit_id;
			ITIT_DESC = pItit_desc;
			ITIT_STATUS = pItit_status;
			ITIT_REGDATE = pItit_regdate;
			ITIT_REGUSER = pItit_reguser;

			// The array follows the QUERYCONSTRUCTOR column order (id, desc, status, regdate,
			// reguser); reordering either side would misalign BuildRow.
			this.BuildRow(base.Row, new object[] { pItit_id, pItit_desc, pItit_status, pItit_regdate, pItit_reguser });
		}

		#endregion		

		#region Public Properties


		[PrimaryKey]
		[Attributes.ReadOnly]
		[Hidden(false, false, true)]
		[PropertyDetails("Id", VarType.Decimal, -1)]
		public decimal ITIT_ID
		{
			get { return _ITIT_ID; }
			set { _ITIT_ID = value;}
		}

		[PropertyDetails("Descrição", VarType.String, 50)]
		public string ITIT_DESC
		{
			get { return _ITIT_DESC; }
			set { _ITIT_DESC = value;}
		}

		/// <summary>
		/// Status is one character, chosen in a combo fed by BaseStatusCollection through its DESC
		/// and CODE members.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string ITIT_STATUS
		{
			get { return _ITIT_STATUS; }
			set { _ITIT_STATUS = value;}
		}

		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[Hidden(false, true, true)]
		[DefaultValue("REGDATE")]
		[HiddenDataGrid(true)]
		public DateTime ITIT_REGDATE
		{
			get { return _ITIT_REGDATE; }
			set { _ITIT_REGDATE = value;}
		}

		[Hidden(false, true, true)]
		[HiddenDataGrid(true)]
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário", VarType.String, 20)]
		public string ITIT_REGUSER
		{
			get { return _ITIT_REGUSER; }
			set { _ITIT_REGUSER = value;}
		}
		#endregion
	}
}
