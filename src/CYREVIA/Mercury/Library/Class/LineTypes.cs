/*
 * Maps one row of the LINETYPES table onto an object with six typed properties: a code,
 * description, decimal value, status, registration date and registering user. An instance is
 * filled either by loading the row whose LT_CODE matches a given code, or through Build from
 * caller values, which also fills the base class Row. Add then inserts the property values as a
 * new row, and Update rewrites the row whose LT_CODE equals the current code. Each database call
 * gets its own database object from DataBase.Instance.CreateDatabase().
 */
#region Usings
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
#endregion

namespace CYREVIA.Mercury.Library.Class
{
	[ClassDetails("Tipos de Linha")]
	[Serializable()]
	public sealed class LineTypes : Base.Object
	{
		#region Fields

		#region Constructor Query

		/// <summary>
		/// The &gt;&gt;LT_CODE marker is bound as a text value.
		/// </summary>
		private const string gConstructorQuery = "SELECT LT_CODE,LT_DESC,LT_VALCODE,LT_STATUS,LT_REGDATE,LT_REGUSER FROM LINETYPES WHERE LT_CODE = >>LT_CODE";

		#endregion

		private string _LT_CODE;
		private string _LT_DESC;
		private decimal _LT_VALCODE;
		private string _LT_STATUS;
		private DateTime _LT_REGDATE;
		private string _LT_REGUSER;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Construtor de LineTypes
		/// </summary>
		public LineTypes(System.String pLT_CODE) : base()
		{
			// Only the row matching the given code is requested; the marker in the query text is
			// filled from the LT_CODE field added below.
			SelectCommand gComm = new SelectCommand(gConstructorQuery);

			// The code is bound here as ItemType.String, as Add, Update and the LT_CODE
			// property treat it as a string.
			gComm.Fields.Add("LT_CODE", pLT_CODE, ItemType.String);

			// A fresh database object is created for this single read, and the returned row is
			// handed to ReflectRow from the base class.
			DataRow gDataRow = gComm.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(gDataRow);
		}

		public LineTypes(System.String pLt_code, System.String pLt_desc, System.Decimal pLt_valcode, object pLt_status, System.DateTime pLt_regdate, System.String pLt_reguser)
		{
			Build(pLt_code, pLt_desc, pLt_valcode, pLt_status, pLt_regdate, pLt_reguser);
		}

		/// <summary>
		/// Leaves every field at its default (strings null, LT_VALCODE 0, LT_REGDATE
		/// DateTime.MinValue), so values should be set before calling Add or Update.
		/// </summary>
		public LineTypes()
		{
		}
		#endregion

		#region Methods
		public void Build(System.String pLt_code, System.String pLt_desc, System.Decimal pLt_valcode, object pLt_status, System.DateTime pLt_regdate, System.String pLt_reguser)
		{
			this.LT_CODE = pLt_code;
			this.LT_DESC = pLt_desc;
			this.LT_VALCODE = pLt_valcode;
			// DBNull becomes an empty string; a null stays null, and any other non-string object
			// makes the cast throw InvalidCastException.
			this.LT_STATUS = pLt_status == DBNull.Value ? "" : (string)pLt_status;
			this.LT_REGDATE = pLt_regdate;
			this.LT_REGUSER = pLt_reguser;

			// The same six values are also written into the base class Row, in the column order
			// used by the constructor query.
			this.BuildRow(Row, new System.Object[]{
				pLt_code, 
				pLt_desc, 
				pLt_valcode, 
				pLt_status, 
				this.LT_REGDATE, 
				this.LT_REGUSER
			});
		}

		/// <summary>
		/// Adiciona um novo registro na tabela LINETYPES
		/// </summary>
		public void Add()
		{
			// Any failure while building or executing the insert is rethrown as a general
			// Exception with a Portuguese message, keeping the original as InnerException.
			try {
				InsertCommand gComm = new InsertCommand("LINETYPES");

				gComm.Fields.Add("LT_CODE", LT_CODE, ItemType.String);
				gComm.Fields.Add("LT_DESC", LT_DESC, ItemType.String);
				gComm.Fields.Add("LT_VALCODE", LT_VALCODE, ItemType.Decimal);
				gComm.Fields.Add("LT_STATUS", LT_STATUS, ItemType.String);
				gComm.Fields.Add("LT_REGDATE", LT_REGDATE, ItemType.Date);
				gComm.Fields.Add("LT_REGUSER", LT_REGUSER, ItemType.String);

				gComm.Execute(DataBase.Instance.CreateDatabase());
			} catch(Exception ex) {
				throw(new Exception("Erro ao inserir um Tipo de Linha",ex));
			}
		}

		/// <summary>
		/// Atualiza um registro na tabela LINETYPES
		/// </summary>
		public void Update()
		{
			try {
				UpdateCommand gComm = new UpdateCommand("LINETYPES");

				gComm.Fields.Add("LT_CODE", LT_CODE, ItemType.String);
				gComm.Fields.Add("LT_DESC", LT_DESC, ItemType.String);
				gComm.Fields.Add("LT_VALCODE", LT_VALCODE, ItemType.Decimal);
				gComm.Fields.Add("LT_STATUS", LT_STATUS, ItemType.String);
				gComm.Fields.Add("LT_REGDATE", LT_REGDATE, ItemType.Date);
				gComm.Fields.Add("LT_REGUSER", LT_REGUSER, ItemType.String);

				// Both the SET value and the WHERE value for LT_CODE come from the current
				// property, so the code itself is never changed. If LT_CODE was altered after
				// loading, the update targets the row with the new code instead.
				gComm.Condition = "LT_CODE = <<LT_CODE";
				gComm.Conditions.Add("LT_CODE", LT_CODE);
				
				gComm.Execute(DataBase.Instance.CreateDatabase());
			} catch(Exception ex) {
				throw(new Exception("Erro ao atualizar um Tipo de Linha",ex));
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Marked as the key with a length of 3; Update finds its row by this value, and the code
		/// constructor loads by it.
		/// </summary>
		[PrimaryKey()]
		[PropertyDetails("Codigo", VarType.String, 3)]
		public System.String LT_CODE 
		{
			get { return this._LT_CODE; }
			set { this._LT_CODE = value; }
		}
	
		[PropertyDetails("Descrição", VarType.String, 50)]
		[Required()]
		public System.String LT_DESC 
		{
			get { return this._LT_DESC; }
			set { this._LT_DESC = value; }
		}
	
		[PropertyDetails("Valor", VarType.Decimal, -1)]
		[Required()]
		public System.Decimal LT_VALCODE 
		{
			get { return this._LT_VALCODE; }
			set { this._LT_VALCODE = value; }
		}
	
		[PropertyDetails("Status", VarType.String, 1,InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC", "CODE")]
		[Attributes.ReadOnly()]
		public System.String LT_STATUS 
		{
			get { return this._LT_STATUS; }
			set { this._LT_STATUS = value; }
		}
	
		[PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
		[Hidden(false, true, true)]
		[DefaultValue("REGDATE")]
		public System.DateTime LT_REGDATE 
		{
			get { return this._LT_REGDATE; }
			set { this._LT_REGDATE = value; }
		}
	
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário Registro", VarType.String, 20)]
		[Hidden(false, true, true)]
		public System.String LT_REGUSER 
		{
			get { return this._LT_REGUSER; }
			set { this._LT_REGUSER = value; }
		}
	
		#endregion
	}
}
