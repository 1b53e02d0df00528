/*
 * Maps a DATATYPES row to an object keyed on DT_ID, following the same load, build, insert and
 * update cycle as the course class. The key constructor reads the row with a parameterized select
 * and hands it to ReflectRow. Build fills the properties and passes the same values to BuildRow
 * with the inherited Row. Add draws the next key from Max.NextValue before inserting all five
 * columns, and Update rewrites the other four for the matching DT_ID. Failures in both commands
 * are rethrown as CYREVIAException with the cause attached.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class {
	/// <summary>
	/// Tipo de Dados
	/// </summary>
	[Serializable]
	[ClassDetails("Tipo de Dados")]
	public sealed class DataTypes : Base.Object {
		
		private const System.String QUERYCONSTRUCTOR = "SELECT DT_ID,DT_DESC,DT_STATUS,DT_REGDATE,DT_REGUSER FROM DATATYPES WHERE DT_ID = >>DT_ID";
		
		#region Attributes | Atributos
		
		private Decimal _DT_ID;
		private String _DT_DESC;
		private String _DT_STATUS;
		private DateTime _DT_REGDATE;
		private String _DT_REGUSER;
		
		#endregion
		
		#region Construtores | Constructors
		public DataTypes(System.Decimal pDt_id) : base() {
			SelectCommand _Select = new SelectCommand(QUERYCONSTRUCTOR);
			// The key is added without an ItemType, unlike the numeric key in Courses and
			// DiscountTypes.
			_Select.Fields.Add("DT_ID", pDt_id);
			DataRow _Row = _Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
			// No null check comes before this call, unlike in Courses, so whatever ReturnDataRow
			// yields for an unmatched DT_ID goes straight to ReflectRow.
			ReflectRow(_Row);
		}
		
		/// <summary>
		/// Builds the object from values already at hand, with no select issued.
		/// </summary>
		public DataTypes(Decimal pDt_id, String pDt_desc, String pDt_status, DateTime pDt_regdate, String pDt_reguser) {
			Build(pDt_id, pDt_desc, pDt_status, pDt_regdate, pDt_reguser);
		}
		
		public DataTypes() : base() { }
		#endregion
		
		#region Métodos | Methods
		
		public void Build(Decimal pDt_id, String pDt_desc, String pDt_status, DateTime pDt_regdate, String pDt_reguser) {
			DT_ID = pDt_id;
			DT_DESC = pDt_desc; 
			DT_STATUS = pDt_status; 
			DT_REGDATE = pDt_regdate; 
			DT_REGUSER = pDt_reguser; 

			// BuildRow receives the raw arguments after the properties are set, so both hold the
			// values passed in. For example, pDt_id 5 leaves DT_ID at 5.
			BuildRow(Row, pDt_id, pDt_desc, pDt_status, pDt_regdate, pDt_reguser);
		}
		
		public void Add() {
			try {
				// Writing the backing field has the same effect as assigning DT_ID, because the
				// setter does nothing more. Any key set earlier is replaced, and the new one stays
				// on the object for later Update calls.
				_DT_ID = Library.DataBase.Max.NextValue("DATATYPES", "DT_ID");

				InsertCommand _Insert = new InsertCommand("DATATYPES");
				// Every column here is added without an ItemType, leaving typing to the
				// two-argument Fields.Add overload.
				_Insert.Fields.Add("DT_ID", DT_ID);
				_Insert.Fields.Add("DT_DESC", DT_DESC); 
				_Insert.Fields.Add("DT_STATUS", DT_STATUS);
				_Insert.Fields.Add("DT_REGDATE", DT_REGDATE);
				_Insert.Fields.Add("DT_REGUSER", DT_REGUSER);
				_Insert.Execute(Library.DataBase.Instance.CreateDatabase());
			} catch (Exception _Exception) {
				// Failures are wrapped in CYREVIAException, while Courses uses a plain Exception.
				throw new CYREVIAException("Erro ao Inserir", _Exception);
			}
		}
		
		public void Update() {
			try {
				UpdateCommand _Update = new UpdateCommand("DATATYPES");
				_Update.Fields.Add("DT_DESC", DT_DESC);
				_Update.Fields.Add("DT_STATUS", DT_STATUS);
				_Update.Fields.Add("DT_REGDATE", DT_REGDATE);
				_Update.Fields.Add("DT_REGUSER", DT_REGUSER);
				// DT_ID only selects the row through the <<DT_ID marker and is not among the
				// updated fields.
				_Update.Condition = "WHERE DT_ID = <<DT_ID";
				_Update.Conditions.Add("DT_ID", DT_ID);
				_Update.Execute(DataBase.Instance.CreateDatabase());
			} catch (Exception _Exception) {
				// The original error stays reachable as the inner exception.
				throw new CYREVIAException("Erro ao atualizar", _Exception);
			}
		}
		
		#endregion
		
		#region Propriedades | Properties
		
		/// <summary> 
		/// Id
		/// </summary>
		[Hidden(false, false, true)]
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey()]
		[Required()]
		[ReadOnly()]

		public Decimal DT_ID {
			get { return this._DT_ID; }
			// Add assigns the generated key straight to _DT_ID and does not go through this
			// setter.
			set { this._DT_ID = value; }
		}
		
		/// <summary> 
		/// Descrição
		/// </summary>
		[PropertyDetails("Descrição", VarType.String, 30)]
		[Required()]

		public String DT_DESC {
			get { return this._DT_DESC; }
			set { this._DT_DESC = value; }
		}
		
		/// <summary> 
		/// Status
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]

		public String DT_STATUS {
			get { return this._DT_STATUS; }
			set { this._DT_STATUS = value; }
		}
		
		/// <summary> 
		/// Data Registro
		/// </summary>
		[PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
		[Hidden(false, true, true)]
		[System.ComponentModel.DefaultValue("REGDATE")]

		public DateTime DT_REGDATE {
			get { return this._DT_REGDATE; }
			set { this._DT_REGDATE = value; }
		}
		
		/// <summary> 
		/// Usuário Registro
		/// </summary>
		[PropertyDetails("Usuário Registro", VarType.String, 20)]
		[Hidden(false, true, true)]
		[System.ComponentModel.DefaultValue("REGUSER")]

		public String DT_REGUSER {
			get { return this._DT_REGUSER; }
			set { this._DT_REGUSER = value; }
		}

		#endregion
	}
}
