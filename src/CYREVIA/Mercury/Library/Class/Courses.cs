/*
 * Maps one row of the COURSES table to an object and back. A course can be loaded by key through
 * the parameterized select, filled in memory through Build, or left empty. Build sets the
 * properties and also passes the same values, with the inherited Row, to BuildRow. Add takes a
 * fresh key from Max.NextValue, keeps it on the object and inserts all five columns. Update
 * rewrites the four non-key columns of the row whose COU_ID matches the object's. Both commands
 * open their connection through DataBase.Instance.CreateDatabase() on each call and rethrow any
 * failure wrapped with a message.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using System.Data;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class {

	/// <summary>
	/// Descrição para Cursos 
	/// </summary>
	[Serializable]
	[ClassDetails("Descrição para Cursos ")]

	public sealed class Courses : Base.Object {
		#region Constants | Constantes

		/// <summary>
		/// The &gt;&gt;COU_ID marker pairs by name with the COU_ID entry that the key constructor
		/// adds to Fields.
		/// </summary>
		private const string queryCourses = "SELECT COU_ID,COU_DESC,COU_STATUS,COU_REGDATE,COU_REGUSER FROM COURSES WHERE cou_id = >>COU_ID";

		#endregion

		#region Attributes | Atributos

		private Decimal _COU_ID;
		private String _COU_DESC;
		private String _COU_STATUS;
		private DateTime _COU_REGDATE;
		private String _COU_REGUSER;

		#endregion
		
		#region Construtores | Constructors
		public Courses() : base() { }

		/// <summary>
		/// Loads a course by key. When no row comes back, the object keeps its defaults instead of
		/// failing: COU_ID is 0, the strings are null and COU_REGDATE is DateTime.MinValue.
		/// </summary>
		public Courses(Decimal pcou_id) {
			SelectCommand _Select = new SelectCommand(Courses.queryCourses);
			_Select.Fields.Add("COU_ID", pcou_id, ItemType.Numeric);
			DataRow _Row = _Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
			if (_Row != null) ReflectRow(_Row);
		}
		
		/// <summary>
		/// Construtor que preenche o objeto de negócio com os valores informados
		/// </summary>
		public Courses(Decimal cou_id, String cou_desc, String cou_status, DateTime cou_regdate, String cou_reguser) {
			Build(cou_id, cou_desc, cou_status, cou_regdate, cou_reguser);
		}
		#endregion
		
		#region Métodos | Methods
		
		/// <summary>
		/// Processo que preenche o objeto de negócio com os valores passados como parametro(Void)
		/// </summary>
		public void Build(Decimal cou_id, String cou_desc, String cou_status, DateTime cou_regdate, String cou_reguser) {
			// The properties are set first, and then BuildRow receives the same raw arguments, so
			// the object and the call to BuildRow see identical values.
			COU_ID = cou_id;
			COU_DESC = cou_desc;
			COU_STATUS = cou_status;
			COU_REGDATE = cou_regdate;
			COU_REGUSER = cou_reguser;
			BuildRow(Row,cou_id, cou_desc, cou_status, cou_regdate, cou_reguser);
		}
		
		/// <summary>
		/// Método que efetua a inserção de dados (Void)
		/// </summary>
		public void Add() {
			try {
				// Any COU_ID set before Add is replaced by the generated key, which stays on the
				// object so that a later Update targets the new row. The key is assigned before
				// Execute runs, so if the insert fails, COU_ID still holds the new value.
				COU_ID = Library.DataBase.Max.NextValue("COURSES", "COU_ID");
				InsertCommand _Insert = new InsertCommand("COURSES");
				_Insert.Fields.Add("COU_ID", COU_ID, ItemType.Numeric);
				_Insert.Fields.Add("COU_DESC", COU_DESC,ItemType.String);
				_Insert.Fields.Add("COU_STATUS", COU_STATUS, ItemType.String );
				_Insert.Fields.Add("COU_REGDATE", COU_REGDATE, ItemType.Date);
				// COU_REGUSER is added without an ItemType, unlike the other columns, so its
				// typing is left to the two-argument Fields.Add overload.
				_Insert.Fields.Add("COU_REGUSER", COU_REGUSER);
				_Insert.Execute(DataBase.Instance.CreateDatabase());
			} catch (Exception ex) {
				// Any failure here, including one from NextValue, is rethrown with the original
				// kept as InnerException.
				throw new Exception("Erro ao inserir um Curso Profissionalizante", ex);
			}
		}
		
		/// <summary>
		/// Método que efetua a atualização de dados (Void)
		/// </summary>
		public void Update() {
			try {
				UpdateCommand _Update = new UpdateCommand("COURSES");
				_Update.Fields.Add("COU_DESC", COU_DESC, ItemType.String);
				_Update.Fields.Add("COU_STATUS", COU_STATUS, ItemType.String);
				_Update.Fields.Add("COU_REGDATE", COU_REGDATE, ItemType.Date);
				_Update.Fields.Add("COU_REGUSER", COU_REGUSER);
				// COU_ID is not among the updated fields. It only selects the row, through the
				// <<COU_ID marker and the Conditions entry of the same name.
				_Update.Condition = " where COU_ID = <<COU_ID";
				_Update.Conditions.Add("COU_ID", COU_ID, ItemType.Numeric);
				_Update.Execute(DataBase.Instance.CreateDatabase());
			} catch (Exception ex) {
				throw new Exception("Erro ao atualizar um Curso", ex);
			}
		}
		#endregion

		#region Propriedades | Properties

		/// <summary>
		/// Id
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey()]
		[Hidden(false, false, true)]
		[ReadOnly()]
		public Decimal COU_ID {
			get {
				return this._COU_ID;
			}
			// Add writes the generated key through this public setter, whatever the ReadOnly
			// attribute marks.
			set {
				this._COU_ID = value;
			}
		}
		
		/// <summary>
		/// Descrição
		/// </summary>
		[PropertyDetails("Descrição", VarType.String, 100)]		
		[Required()]
		public String COU_DESC {
			get {
				return this._COU_DESC;
			}
			set {
				this._COU_DESC = value;
			}
		}
		
		/// <summary>
		/// Status
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]

		public String COU_STATUS {
			get {
				return this._COU_STATUS;
			}
			set {
				this._COU_STATUS = value;
			}
		}
		
		/// <summary>
		/// Data Registro
		/// </summary>
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[Hidden(false, true, true)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		public DateTime COU_REGDATE {
			get {
				return this._COU_REGDATE;
			}
			set {
				this._COU_REGDATE = value;
			}
		}
		
		/// <summary>
		/// Usuário
		/// </summary>
		[PropertyDetails("Usuário", VarType.String, 20)]
		[Hidden(false, true, true)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		public String COU_REGUSER {
			get {
				return this._COU_REGUSER;
			}
			set {
				this._COU_REGUSER = value;
			}
		}

		#endregion
	}
}
