/*
 * Represents one row of the HOLIDAYTYPES table as an object. An instance is either loaded by id
 * through a parameterized SELECT, or filled in memory through Build. Add writes it as a new row
 * under a freshly generated id. Update rewrites the non-key columns of the row matching HT_ID.
 * Each call opens its own database via DataBase.Instance.CreateDatabase, so the object holds no
 * connection between calls.
 */
using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{	
		
	[Serializable]
	[Attributes.ClassDetails("Tipos de Feriados")]
	public sealed class HolidayTypes : Base.Object
	{
		
		#region Constantes e variaveis privadas
		
		/// <summary>
		/// The &gt;&gt;HT_ID placeholder is filled from the field named HT_ID that the id
		/// constructor adds to the command.
		/// </summary>
		private const string QUERYCONSTRUCTOR = "SELECT HT_ID,HT_DESC,HT_STATUS,HT_REGDATE,HT_REGUSER FROM HOLIDAYTYPES WHERE HT_ID = >>HT_ID";
		
		private decimal _HT_ID;
		private string _HT_DESC;
		private string _HT_STATUS;
		private DateTime _HT_REGDATE;
		private string _HT_REGUSER;
		
		#endregion

		
		#region Construtores
		
		public HolidayTypes(Decimal pHT_ID)
		{
			SelectCommand objSelect = new SelectCommand(QUERYCONSTRUCTOR);
			// The decimal id is sent as ItemType.Integer, matching the type Add and Update use for
			// this column.
			objSelect.Fields.Add("HT_ID",pHT_ID, ItemType.Integer);
			
			// The fetched row is handed to the inherited ReflectRow to populate this instance.
			System.Data.DataRow loRow = objSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(loRow);
		}

		public HolidayTypes( Decimal pHt_id, String pHt_desc, String pHt_status, DateTime pHt_regdate, String pHt_reguser )
		{
			this.Build(pHt_id, pHt_desc, pHt_status, pHt_regdate, pHt_reguser );
		}
		
		public HolidayTypes()
		{
			
		}
		
		#endregion
		
		#region Métodos -> não personalizáveis
			
		public void Build( Decimal pHt_id, String pHt_desc, String pHt_status, DateTime pHt_regdate, String pHt_reguser )
		{
			this.HT_ID = pHt_id;
			this.HT_DESC = pHt_desc;
			this.HT_STATUS = pHt_status;
			this.HT_REGDATE = pHt_regdate;
			this.HT_REGUSER = pHt_reguser;
			// The values array follows the parameter order: id, description, status, registration
			// date, registration user.
			this.BuildRow(this.Row, new object[] { pHt_id, pHt_desc, pHt_status, pHt_regdate, pHt_reguser});
		}

		public void Add()
		{
			
			try {

				// Any HT_ID set earlier, for example through Build, is replaced here before the
				// insert. The object keeps the new id, so a later Update targets the inserted row.
				this.HT_ID = DataBase.Max.NextValue("HOLIDAYTYPES", "HT_ID");

				InsertCommand objInsert = new InsertCommand("HOLIDAYTYPES");
				objInsert.Fields.Add("HT_ID",this.HT_ID,ItemType.Integer);
				objInsert.Fields.Add("HT_STATUS",this.HT_STATUS,ItemType.String);
				objInsert.Fields.Add("HT_DESC",this.HT_DESC,ItemType.String);
				objInsert.Fields.Add("HT_REGDATE",this.HT_REGDATE,ItemType.Date);
				objInsert.Fields.Add("HT_REGUSER",this.HT_REGUSER,ItemType.String);
				objInsert.Execute(DataBase.Instance.CreateDatabase());

			} catch (Exception Ex) {
				
				// The original failure is kept as the inner exception beneath the generic message.
				throw new Exception("Erro ao inserir um Tipo de Feriado", Ex);
			}
		}    	

		public void Update()
		{
			try {

				UpdateCommand objUpdate = new UpdateCommand("HOLIDAYTYPES");
				objUpdate.Fields.Add("HT_STATUS",this.HT_STATUS,ItemType.String);
				objUpdate.Fields.Add("HT_DESC",this.HT_DESC,ItemType.String);
				objUpdate.Fields.Add("HT_REGDATE",this.HT_REGDATE,ItemType.Date);
				objUpdate.Fields.Add("HT_REGUSER",this.HT_REGUSER,ItemType.String);
				// HT_ID appears only in the condition, never in Fields, so an update never changes
				// the key.
				objUpdate.Condition = "WHERE HT_ID = <<HT_ID";
				objUpdate.Conditions.Add("HT_ID", this.HT_ID,ItemType.Integer);
				objUpdate.Execute(DataBase.Instance.CreateDatabase());

			} catch (Exception Ex) {
				
				throw new Exception("Erro ao atualizar um Tipo de Feriado", Ex);
			}
			
		}    	
		
		#endregion	
				
		#region Declaração de propriedades Encapsuladas
			
		[Attributes.PropertyDetails("Id", Attributes.VarType.Decimal, 0)]		
		[Attributes.Required]
		[Attributes.PrimaryKey]
		[Attributes.ReadOnly]
		[Attributes.Hidden(false, false, true)]
		public Decimal HT_ID 
		{
			get
			{
				return this._HT_ID;
			}

			set
			{
				_HT_ID = value;
			}
		}
		
		[Attributes.PropertyDetails("Descrição", Attributes.VarType.String,25)]		
		[Attributes.Required]
		public String HT_DESC 
		{
			get
			{
				return this._HT_DESC;
			}

			set
			{
				_HT_DESC = value;
			}
		}
		
		/// <summary>
		/// The one-character status is chosen from a combo box filled by BaseStatusCollection, with
		/// DESC and CODE passed as its two column names.
		/// </summary>
		[Attributes.PropertyDetails("Status",Attributes.VarType.String, 1,Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]		
		[Attributes.Required]
		public String HT_STATUS 
		{
			get
			{
				return this._HT_STATUS;
			}

			set
			{
				_HT_STATUS = value;
			}
		}
		
		
		
		/// <summary>
		/// The default is the token "REGDATE", not a date value; HT_REGUSER below uses "REGUSER"
		/// the same way.
		/// </summary>
		[Attributes.Hidden(false, true, true)]
		[Attributes.PropertyDetails("Data Registro", Attributes.VarType.DateTime, 0, Attributes.InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		public DateTime HT_REGDATE 
		{
			get
			{
				return this._HT_REGDATE;
			}

			set
			{
				_HT_REGDATE = value;
			}
		}
		
		[DefaultValue("REGUSER")]
		[Attributes.Hidden(false, true, true)]
		[Attributes.PropertyDetails("Usuário Registro", Attributes.VarType.String,15)]
		public String HT_REGUSER 
		{
			get
			{
				return this._HT_REGUSER;
			}

			set
			{
				_HT_REGUSER = value;
			}
		}
		
		
		
		#endregion
	}
}	
