//CYREVIA.Framework
using CYREVIA.Framework.Exceptions;

using CYREVIA.Mercury.Library.Attributes;
using DATA = CYREVIA.Mercury.Library.DataBase;


using CYREVIA.Framework.DataBase;
using BASECOLLECTIONS = CYREVIA.Mercury.Library.Collections;
using System;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Collections;
namespace CYREVIA.Mercury.Library.Class
{
	#region PDK
	/// <summary>
	/// Entity for one CLEARINGADMINTAX row: an administrative tax value for a TP_ID, valid from
	/// CATX_START to CATX_END. It can be loaded by id, built from values, and written back with Add
	/// or Update; both writers wrap failures in CYREVIAException.
	/// </summary>
	[Serializable()]
	[ClassDetails("Descrição para Clearingadmintax ")]
	// Código Gerado pelo PDK em: 19/02/2012 14:30:52
	// Versão da ferramenta: CYREVIA Framework PDK 13.2.26.3
	public sealed class ClearingAdminTax : Base.Object
	{

		/// <summary>
		/// The single member pairs with CONST_Reduced_Info and QUERY_Reduced_Info.
		/// </summary>
		public enum SelectType { Reduced_Info }

		#region CAMPOS A TABELA -----------------------------------
		//Campos atualizados com o <Table> na Configuração do PDK em Propriedades do artefato
		//1-id
		//2-Nullable
		//3-tipo de instrução sql para obter o valor previamente à inserçao do registro
		//4-Nome da classe do artefato com esta propriedade
		//5-Nome da propriedade da classe que recebe valor inicial
		//<Table Name="CLEARINGADMINTAX" PrimaryKey="" Nullable="" Type="" TypeOfBuild="" TypeOfBuildObject="" Property="">

		//<Table Name="CLEARINGADMINTAX" PrimaryKey="CATX_ID" Nullable="CATX_REGDATE" Type="System.DateTime" TypeOfBuild="FieldValueNow" TypeOfBuildObject="" Property="">
		//<Table Name="CLEARINGADMINTAX" PrimaryKey="CATX_ID" Nullable="CATX_REGUSER" Type="System.String" TypeOfBuild="Empty" TypeOfBuildObject="" Property="">
		//<Table Name="CLEARINGADMINTAX" PrimaryKey="CATX_ID" Nullable="CATX_START" Type="System.DateTime" TypeOfBuild="NullFuture" TypeOfBuildObject="" Property="">
		//<Table Name="CLEARINGADMINTAX" PrimaryKey="CATX_ID" Nullable="CATX_END" Type="System.DateTime" TypeOfBuild="NullFuture" TypeOfBuildObject="" Property="">
		private decimal _CATX_ID;
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey()]
		[Attributes.ReadOnly()]
		[Hidden(false, false, true)]
		public decimal CATX_ID { get { return _CATX_ID; } set { _CATX_ID = value; } }
		private decimal _CATX_VALUE;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal CATX_VALUE { get { return _CATX_VALUE; } set { _CATX_VALUE = value; } }
		private decimal _TP_ID;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal TP_ID { get { return _TP_ID; } set { _TP_ID = value; } }
		private System.DateTime _CATX_REGDATE;
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		[Hidden(false, true, true)]
		public System.DateTime CATX_REGDATE { get { return _CATX_REGDATE; } set { _CATX_REGDATE = value; } }
		private string _CATX_STATUS;
		/// <summary>
		/// One-character code whose choices come from BaseStatusCollection, shown by DESC and
		/// stored by CODE. ClearingAdminTaxView.SetAdminTax writes "A" here for rows it inserts.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string CATX_STATUS { get { return _CATX_STATUS; } set { _CATX_STATUS = value; } }
		private string _CATX_REGUSER;
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário", VarType.String, 60)]
		[Hidden(false, true, true)]
		public string CATX_REGUSER { get { return _CATX_REGUSER; } set { _CATX_REGUSER = value; } }
		private System.DateTime _CATX_START;
		[DefaultValue("CATX_START")]
		[PropertyDetails("Data Inicial", VarType.DateTime, -1, InterfaceType.Date)]
		[Hidden(false, true, true)]
		public System.DateTime CATX_START { get { return _CATX_START; } set { _CATX_START = value; } }
		private System.DateTime _CATX_END;
		[DefaultValue("CATX_END")]
		[PropertyDetails("Data Final", VarType.DateTime, -1, InterfaceType.Date)]
		[Hidden(false, true, true)]
		public System.DateTime CATX_END { get { return _CATX_END; } set { _CATX_END = value; } }
		#endregion

		#region ASYNC EXECUTE ------------------------------------
		/// <summary>
		/// The lowercase &gt;&gt;catx_id token matches the name the id constructor uses when it
		/// adds the id field.
		/// </summary>
		private const string QUERYCONSTRUCTOR = "SELECT CATX_ID,CATX_VALUE,TP_ID,CATX_REGDATE,CATX_STATUS,CATX_REGUSER,CATX_START, CATX_END FROM CLEARINGADMINTAX WHERE catx_id = >>catx_id ";
		/// <summary>
		/// Fetches the row with this id and fills the properties from it through ReflectRow.
		/// </summary>
		public ClearingAdminTax(decimal pCatx_id)
		{

			var cmd = new SelectCommand(QUERYCONSTRUCTOR);
			cmd.Fields.Add("catx_id", pCatx_id, ItemType.Number);

			var dr = cmd.ReturnDataRow(DATA.Instance.CreateDatabase());

			this.ReflectRow(dr);
		}
		#endregion

		#region BUILD OBJECT ------------------------------------
		public ClearingAdminTax(decimal catx_id, decimal catx_value, decimal tp_id, System.DateTime catx_regdate, string catx_status, string catx_reguser, object catx_start, object catx_end)
		{
			this.Build(catx_id, catx_value, tp_id, catx_regdate, catx_status, catx_reguser, catx_start, catx_end);
		}
		/// <summary>
		/// CATX_START and CATX_END are typed as object so that DBNull or null can stand for an
		/// open-ended period. In that case the property keeps its current value, which is
		/// DateTime.MinValue on a new object. Other values are unboxed with a direct cast, so they
		/// must already be DateTime or an InvalidCastException follows. Row still receives the raw
		/// arguments through BuildRow.
		/// </summary>
		public void Build(decimal catx_id, decimal catx_value, decimal tp_id, System.DateTime catx_regdate, string catx_status, string catx_reguser, object catx_start, object catx_end)
		{
			this.CATX_ID = catx_id;
			this.CATX_VALUE = catx_value;
			this.TP_ID = tp_id;
			this.CATX_REGDATE = catx_regdate;
			this.CATX_STATUS = catx_status;
			this.CATX_REGUSER = catx_reguser;
			if (catx_start != DBNull.Value && catx_start != null)
				this.CATX_START = (DateTime)catx_start;
			if (catx_end != DBNull.Value && catx_end != null)
				this.CATX_END = (DateTime)catx_end;
			BuildRow(Row, catx_id, catx_value, tp_id, catx_regdate, catx_status, catx_reguser, catx_start, catx_end);
		}
		#endregion

		#region CRUD DE ADMINTAX --------------------------------

		#region Constantes ----------------------------
		/// <summary>
		/// Both constants hold the same query: each period and its value for the TP_ID passed as
		/// parameter.
		/// </summary>
		public const string CONST_Reduced_Info = @"SELECT CATX_START,CATX_END, CATX_VALUE
                                        FROM CLEARINGADMINTAX 
                                        WHERE TP_ID = >>TP_ID";

		private const string QUERY_Reduced_Info = @"SELECT CATX_START,CATX_END, CATX_VALUE
                                        FROM CLEARINGADMINTAX 
                                        WHERE TP_ID = >>TP_ID";

		#endregion

		#region Add
		/// <summary>
		/// Inserts the current property values as a new row. CATX_ID is used as set, so the caller
		/// must have assigned a key not yet in the table.
		/// </summary>
		public void Add()
		{
			try
			{
				var cmd = new CYREVIA.Framework.DataBase.InsertCommand("CLEARINGADMINTAX");

				cmd.Fields.Add("CATX_ID", CATX_ID, ItemType.Number);
				cmd.Fields.Add("CATX_VALUE", CATX_VALUE, ItemType.Number);
				cmd.Fields.Add("TP_ID", TP_ID, ItemType.Number);
				cmd.Fields.Add("CATX_REGDATE", CATX_REGDATE, ItemType.Date);
				cmd.Fields.Add("CATX_STATUS", CATX_STATUS, ItemType.String);
				cmd.Fields.Add("CATX_REGUSER", CATX_REGUSER, ItemType.String);


				cmd.Execute(DATA.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as a CYREVIAException, with the original kept as the
				// inner exception.
				throw new CYREVIAException("Erro ao inserir", ex);
			}

		}
		#endregion

		#region Update
		/// <summary>
		/// Rewrites the value, TP_ID, registration data and status of the row matched by CATX_ID.
		/// The period dates are not in this field list; ClearingAdminTaxView.SetAdminTax is where
		/// they are written.
		/// </summary>
		public void Update()
		{
			try
			{
				var cmd = new CYREVIA.Framework.DataBase.UpdateCommand("CLEARINGADMINTAX");

				cmd.Fields.Add("CATX_VALUE", CATX_VALUE, ItemType.Number);
				cmd.Fields.Add("TP_ID", TP_ID, ItemType.Number);
				cmd.Fields.Add("CATX_REGDATE", CATX_REGDATE, ItemType.Date);
				cmd.Fields.Add("CATX_STATUS", CATX_STATUS, ItemType.String);
				cmd.Fields.Add("CATX_REGUSER", CATX_REGUSER, ItemType.String);

				// CATX_ID goes into Conditions rather than Fields, so the key is used only in the
				// <<CATX_ID filter and is never itself changed.
				cmd.Conditions.Add("CATX_ID", CATX_ID, ItemType.Number);
				cmd.Condition = "WHERE CATX_ID = <<CATX_ID";

				cmd.Execute(DATA.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				// Same wrapping as in Add, with a message specific to updates.
				throw new CYREVIAException("Erro ao atualizar", ex);
			}
		}
		#endregion

		#endregion

	}
}
#endregion
