namespace CYREVIA.Mercury.Library.Class
{
	using	System;
	using	CYREVIA.Framework.DataBase;
	using	CYREVIA.Framework.Exceptions;
	using	CYREVIA.Mercury.Library.Collections;
	using	CYREVIA.Mercury.Library.Attributes;
	using	CYREVIA.Mercury.Library.Base;
	using ItemType = CYREVIA.Framework.DataBase.ItemType;

	/// <summary>
	/// Classe de Versão da Função da Aplicação
	/// Data de Criação : 13/01/2014
	/// </summary>
	[Serializable]
	[ClassDetails("Versão da Função de Aplicação")]
	public sealed class ApplicationFunctionVersions : CYREVIA.Mercury.Library.Base.Object
	{
		/// <summary>
		/// Query Standard da classe Versão da Função da Aplicação
		/// </summary>
		private const string QUERYAPPLICATIONFUNCTIONVERSIONS = @"SELECT AF_ID,AFV_VERSIONNBR,AFV_VALIDITY,AFV_SAMMIRROR,AFV_STATUS,AFV_REGDATE,AFV_REGUSER FROM APPLICATIONFUNCTIONVERSIONS WHERE AF_ID = >>AF_ID  and AFV_VERSIONNBR = >>AFV_VERSIONNBR ";
		#region Atributos
		private decimal _AF_ID;
		private decimal _AFV_VERSIONNBR;
		private DateTime _AFV_VALIDITY;
		private decimal _AFV_SAMMIRROR;
		private string _AFV_STATUS;
		private DateTime _AFV_REGDATE;
		private string _AFV_REGUSER;
		#endregion
	
		#region Métodos Construtores
		/// <summary>
		/// Construtor para seleção de dados
		/// Data de Criação : 13/01/2014
		/// </summary>
		/// <param name="pAf_id">Código da Aplicação</param>
		/// <param name="pAfv_versionnbr">Número da versão</param>
		public ApplicationFunctionVersions(decimal pAf_id, decimal pAfv_versionnbr)
		{
			SelectCommand query = new SelectCommand(QUERYAPPLICATIONFUNCTIONVERSIONS);
			query.Fields.Add("AF_ID", pAf_id);
			query.Fields.Add("AFV_VERSIONNBR", pAfv_versionnbr);
			// Loads the single version identified by function id and version number. The >>
			// placeholders in the query are bound by the field names added above.
			this.ReflectRow(query.ReturnDataRow(Library.DataBase.Instance.CreateDatabase()));
		}
		/// <summary>
		///  Construtor para instanciação de dados
		/// Data de Criação : 13/01/2014
		/// </summary>
		/// <param name="pAf_id">Código da Aplicação</param>
		/// <param name="pAfv_versionnbr">Número da versão</param>
		/// <param name="pAfv_validity">Data da Validade</param>
		/// <param name="pAfv_sammirror">Mirror SAM</param>
		/// <param name="pAfv_status">Status</param>
		/// <param name="pAfv_regdate">Data Registro</param>
		/// <param name="pAfv_reguser">Usuário Registro</param>
		public ApplicationFunctionVersions(decimal pAf_id, decimal pAfv_versionnbr, DateTime pAfv_validity, object pAfv_sammirror, string pAfv_status, DateTime pAfv_regdate, string pAfv_reguser)
		{
			// Fills the object from the arguments without touching the database.
			this.Build(pAf_id,pAfv_versionnbr,pAfv_validity,pAfv_sammirror,pAfv_status,pAfv_regdate,pAfv_reguser);
		}
		/// <summary>
		/// Construtor para instanciação vazia de classe
		/// Data de Criação : 13/01/2014
		/// </summary>
		public ApplicationFunctionVersions()
		{
		}

		/// <summary>
		/// Método para instanciação de dados
		/// Data de Criação : 13/01/2014
		/// </summary>
		/// <param name="pAf_id">Código da Aplicação</param>
		/// <param name="pAfv_versionnbr">Número da versão</param>
		/// <param name="pAfv_validity">Data da Validade</param>
		/// <param name="pAfv_sammirror">Mirror SAM</param>
		/// <param name="pAfv_status">Status</param>
		/// <param name="pAfv_regdate">Data Registro</param>
		/// <param name="pAfv_reguser">Usuário Registro</param>
		public void Build(decimal pAf_id, decimal pAfv_versionnbr, DateTime pAfv_validity, object pAfv_sammirror, string pAfv_status, DateTime pAfv_regdate, string pAfv_reguser)
		{
			this.AF_ID = pAf_id;
			this.AFV_VERSIONNBR = pAfv_versionnbr;
			this.AFV_VALIDITY  = pAfv_validity;
			// A DBNull mirror becomes 0 in the property. Any other value is unboxed straight to
			// decimal, so it must already be a boxed decimal. A boxed int or double throws
			// InvalidCastException here.
			this.AFV_SAMMIRROR = pAfv_sammirror == System.DBNull.Value ? 0 : (decimal)pAfv_sammirror;
			this.AFV_STATUS  = pAfv_status;
			this.AFV_REGDATE  = pAfv_regdate;
			this.AFV_REGUSER  = pAfv_reguser;
			
			// The row receives the raw arguments, not the property values. A DBNull mirror
			// therefore stays DBNull in the row while AFV_SAMMIRROR holds 0. The array order
			// matches the column order of the standard query.
			this.BuildRow(this.Row, new object[] {pAf_id,pAfv_versionnbr,pAfv_validity,pAfv_sammirror,pAfv_status,pAfv_regdate,pAfv_reguser});
		}
		#endregion
		#region Métodos CUD
		/// <summary>
		/// Inclusão de Versão da Função da Aplicação
		/// Data de Criação : 13/01/2014
		/// </summary>
		public void Add()
		{
			try
			{
				InsertCommand insert = new InsertCommand("APPLICATIONFUNCTIONVERSIONS");
				insert.Fields.Add("AF_ID", this.AF_ID);
				insert.Fields.Add("AFV_VERSIONNBR", this.AFV_VERSIONNBR);
				insert.Fields.Add("AFV_VALIDITY", this.AFV_VALIDITY, ItemType.Date);
				insert.Fields.Add("AFV_SAMMIRROR", this.AFV_SAMMIRROR);
				// Status is always written as "A" on insert, whatever AFV_STATUS holds. Only
				// Update writes the property value.
				insert.Fields.Add("AFV_STATUS", "A", ItemType.String);
				insert.Fields.Add("AFV_REGDATE", this.AFV_REGDATE, ItemType.Date);
				insert.Fields.Add("AFV_REGUSER", this.AFV_REGUSER, ItemType.String);
				
				insert.Execute(Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				// Any failure, including creating the database access, reaches the caller as a
				// CYREVIAException with the original as its inner exception.
				throw new CYREVIAException("Erro ao Inserir", ex);
			}
		}
		
		/// <summary>
		/// Alteração da Versão da Função da Aplicação
		/// Data de Criação : 13/01/2014
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand update = new UpdateCommand("APPLICATIONFUNCTIONVERSIONS");
				update.Fields.Add("AFV_VALIDITY", this.AFV_VALIDITY, ItemType.Date);
				update.Fields.Add("AFV_SAMMIRROR", this.AFV_SAMMIRROR);
				update.Fields.Add("AFV_STATUS", this.AFV_STATUS, ItemType.String);
				update.Fields.Add("AFV_REGDATE", this.AFV_REGDATE, ItemType.Date);
				update.Fields.Add("AFV_REGUSER", this.AFV_REGUSER, ItemType.String);

				// The two key columns appear only in the condition and never in the SET list, so
				// Update cannot move a version to another function or number. The << names are the
				// ones added to Conditions below.
				update.Condition = "WHERE AF_ID = <<AF_ID AND AFV_VERSIONNBR =<<AFV_VERSIONNBR";
				update.Conditions.Add("AF_ID", this.AF_ID);
				update.Conditions.Add("AFV_VERSIONNBR", this.AFV_VERSIONNBR);

				update.Execute(Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				throw new CYREVIAException("Erro ao atualizar", ex);
			}
		}

		#endregion
	
		#region Mapeamento de Atributos

		[PropertyDetails("Id", VarType.Decimal, -1)]
		[ReadOnly]
		[Hidden(false, false, true)]
		[System.ComponentModel.DefaultValue("PARENT")]
		[PrimaryKey]
		public decimal AF_ID
		{
			get { return _AF_ID; }
			set { _AF_ID = value; }
		}

		/// <summary>
		/// Function id and version number together form the key. The validator limits entered
		/// versions to 1 through 99.
		/// </summary>
		[PrimaryKey]
		[PropertyDetails("Versão", VarType.Decimal, 2)]
		[Required]
		[RangesValidator("Apenas Número", System.Web.UI.WebControls.ValidationDataType.Double, "1", "99")]
		[Hidden(false, true, false)]
		public decimal AFV_VERSIONNBR
		{
			get { return _AFV_VERSIONNBR; }
			set { _AFV_VERSIONNBR = value; }
		}
		
		[Required]
		[PropertyDetails("Validade", VarType.DateTime, -1, InterfaceType.Date)]
		public DateTime AFV_VALIDITY
		{
			get { return _AFV_VALIDITY; }
			set { _AFV_VALIDITY = value; }
		}

		[PropertyDetails("Mirror", VarType.Decimal, -1)]
		[RangesValidator("Apenas Número", System.Web.UI.WebControls.ValidationDataType.Double, "1", "9999999")]
		public decimal AFV_SAMMIRROR
		{
			get { return _AFV_SAMMIRROR; }
			set { _AFV_SAMMIRROR = value; }
		}
		
		[Required]
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC", "CODE")]
		public string AFV_STATUS
		{
			get { return _AFV_STATUS; }
			set { _AFV_STATUS = value; }
		}
		
		[Hidden(false, true, true)]
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		public DateTime AFV_REGDATE
		{
			get { return _AFV_REGDATE; }
			set { _AFV_REGDATE = value; }
		}
		
		[PropertyDetails("Usuário Registro", VarType.String, 20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
		public string AFV_REGUSER
		{
			get { return _AFV_REGUSER; }
			set { _AFV_REGUSER = value; }
		}

		#endregion
	}
}
