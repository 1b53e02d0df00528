/*
 * Maps rows of the LINEDETAILS table to objects. Three constructors fetch a row with a
 * parameterized SELECT and pass it to ReflectRow: by LD_ID, by LD_ID plus LM_ID, or by
 * LD_DESCSHORT. A two-value constructor and List serve lightweight id/description lists. Build
 * turns DBNull into 0 or an empty string for nullable columns. Add derives the next LD_ID from MAX
 * plus one and inserts all twelve columns. Update rewrites everything but LD_ID. Add, Update and
 * List rethrow any failure as an Exception with a Portuguese message, keeping the original as the
 * inner exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.Library.Interface;
using System.Collections.Generic;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Classe do Cadastro de Detalhes das Linhas LM
	/// </summary>
	/// <remarks>
	/// This class was created using CYREVIA Class Generator v1.1
	/// </remarks>
	[Serializable]
	[ClassDetails("Descrição para Detalhes da Linha", "Lineprices", "LineDiscounts", "LineZonePrices", "LineDetailsXControlPoint", "GpsBarriersXLineDetails", "PassengersPerLinePct")]
	public sealed class LineDetailsLM : Base.Object
	{
		#region Queries
		
		/// <summary>
		/// All three queries share one column list, in the same order as the array Build passes to
		/// BuildRow; keep them in step when adding a column.
		/// </summary>
		private const string QUERYCONSTRUCTOR_LD_ID = "SELECT LD_ID,LM_ID,LDT_CODE,LD_DESC,LD_DESCSHORT,LD_TPINTCODE,LD_SECTIONSQTY,LD_STATUS,LD_REGDATE,LD_REGUSER,LD_PBMULTFACT,LD_EXTCODE FROM LINEDETAILS WHERE LD_ID = >>LD_ID";
		private const string QUERYCONSTRUCTOR_LM_ID_LD_ID = "SELECT LD_ID,LM_ID,LDT_CODE,LD_DESC,LD_DESCSHORT,LD_TPINTCODE,LD_SECTIONSQTY,LD_STATUS,LD_REGDATE,LD_REGUSER,LD_PBMULTFACT,LD_EXTCODE FROM LINEDETAILS WHERE LD_ID = >>LD_ID AND LM_ID = >>LM_ID";
		/// <summary>
		/// Nothing in this query limits the match to one row, so which row ReturnDataRow yields for
		/// a repeated short description is up to that method.
		/// </summary>
		private const string QUERYCONSTRUCTOR_LD_DESCSHORT = "SELECT LD_ID,LM_ID,LDT_CODE,LD_DESC,LD_DESCSHORT,LD_TPINTCODE,LD_SECTIONSQTY,LD_STATUS,LD_REGDATE,LD_REGUSER,LD_PBMULTFACT,LD_EXTCODE FROM LINEDETAILS WHERE LD_DESCSHORT = >>LD_DESCSHORT";
		#endregion	

		#region Private Properties

		private decimal _LD_ID;
		private decimal _LM_ID;
		private decimal _LDT_CODE;
		private string _LD_DESC;
		private string _LD_DESCSHORT;
		private decimal _LD_TPINTCODE;
		private decimal _LD_SECTIONSQTY;
		private string _LD_STATUS;
		private DateTime _LD_REGDATE;
		private string _LD_REGUSER;
		private decimal _LD_PBMULTFACT;
		private string _LD_EXTCODE;
		#endregion
		
		#region Constructors

		/// <summary>
		/// Cadastro de Detalhes das Linhas LM
		/// </summary>
		public LineDetailsLM(decimal pLd_id)
		{
			SelectCommand selUser = new SelectCommand(QUERYCONSTRUCTOR_LD_ID);
			selUser.Fields.Add("LD_ID", pLd_id, ItemType.Decimal);

			DataRow row = selUser.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(row);
		}

		/// <summary>
		/// Cadastro de Detalhes das Linhas LM
		/// </summary>

		public LineDetailsLM(decimal pLm_id, decimal pLd_id)
		{
			// Both keys must match, so an LD_ID that belongs to a different LM_ID yields no row
			// here.
			SelectCommand selUser = new SelectCommand(QUERYCONSTRUCTOR_LM_ID_LD_ID);
			selUser.Fields.Add("LM_ID", pLm_id, ItemType.Decimal);
			selUser.Fields.Add("LD_ID", pLd_id, ItemType.Decimal);

			DataRow row = selUser.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(row);
		}

		/// <summary>
		/// Cadastro de Detalhes das Linhas LM
		/// </summary>
		public LineDetailsLM(string pLd_descshort)
		{
			SelectCommand selUser = new SelectCommand(QUERYCONSTRUCTOR_LD_DESCSHORT);
			selUser.Fields.Add("LD_DESCSHORT", pLd_descshort, ItemType.String);

			DataRow row = selUser.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(row);
		}
        /// <summary>
        /// Construtor único para criar combo
        /// </summary>
        /// <param name="pLd_id"></param>
        /// <param name="pLd_desc"></param>
        public LineDetailsLM(decimal pLd_id, string pLd_desc)
        {
            //Cadastro de Detalhes das Linhas LM
            this._LD_ID = pLd_id;
            // Only the id and description are set, straight into the backing fields, and BuildRow
            // is not called; these are the two columns List selects.
            this._LD_DESC = pLd_desc;
        }
		public LineDetailsLM()
		{

		}
		/// <summary>
		/// Most parameters are typed object so raw data-row values, including DBNull, can be passed
		/// straight through to Build.
		/// </summary>
		public LineDetailsLM(decimal pLd_id, decimal pLm_id, object pLdt_code, object pLd_desc, object pLd_descshort, object pLd_tpintcode, object pLd_sectionsqty, string pLd_status, DateTime pLd_regdate, string pLd_reguser, object pLd_pbmultfact, object pLd_extcode)
		{
			Build(pLd_id, pLm_id, pLdt_code, pLd_desc, pLd_descshort, pLd_tpintcode, pLd_sectionsqty, pLd_status, pLd_regdate, pLd_reguser, pLd_pbmultfact, pLd_extcode);
		}

		#endregion
		#region Functions and Methods

		/// <summary>
		/// Carrega uma nova instância do Cadastro de Detalhes das Linhas LM
		/// </summary>
		public void Build(decimal pLd_id, decimal pLm_id, object pLdt_code, object pLd_desc, object pLd_descshort, object pLd_tpintcode, object pLd_sectionsqty, string pLd_status, DateTime pLd_regdate, string pLd_reguser, object pLd_pbmultfact, object pLd_extcode)
		{
			LD_ID = pLd_id;
			LM_ID = pLm_id;
			// DBNull becomes 0, otherwise the value is unboxed as decimal: 7m gives 7, but a boxed
			// int throws InvalidCastException and a plain null throws NullReferenceException.
			LDT_CODE = pLdt_code == DBNull.Value ? 0 : (decimal)pLdt_code;
			// For strings DBNull becomes "", while a plain null cast to string stays null.
			LD_DESC = pLd_desc == DBNull.Value ? "" : (string)pLd_desc;
			LD_DESCSHORT = pLd_descshort == DBNull.Value ? "" : (string)pLd_descshort;
			LD_TPINTCODE = pLd_tpintcode == DBNull.Value ? 0 : (decimal)pLd_tpintcode;
			LD_SECTIONSQTY = pLd_sectionsqty == DBNull.Value ? 0 : (decimal)pLd_sectionsqty;
			// Status, registration date and user are not object-typed, so they are stored as given
			// with no DBNull handling.
			LD_STATUS = pLd_status;
			LD_REGDATE = pLd_regdate;
			LD_REGUSER = pLd_reguser;
			LD_PBMULTFACT = pLd_pbmultfact == DBNull.Value ? 0 : (decimal)pLd_pbmultfact;
			// ToString accepts any non-DBNull type, so a numeric 123 becomes "123"; a plain null
			// would throw.
			LD_EXTCODE = pLd_extcode == DBNull.Value ? "" : pLd_extcode.ToString();

			// BuildRow gets the raw arguments, so the base row keeps DBNull where the properties
			// now hold 0 or "".
			this.BuildRow(base.Row, new object[] { pLd_id, pLm_id, pLdt_code, pLd_desc, pLd_descshort, pLd_tpintcode, pLd_sectionsqty, pLd_status, pLd_regdate, pLd_reguser, pLd_pbmultfact, pLd_extcode });
		}

		/// <summary>
		/// Insere uma nova instância do Cadastro de Detalhes das Linhas LM no Banco de Dados
		/// </summary>
		public void Add()
		{
			// The try covers both the MAX lookup and the insert, so a failure in either surfaces
			// as the same wrapped exception.
			try
			{
				// The next id is derived from the largest LD_ID among all rows;
				// for example, with a highest LD_ID of 41 the new row gets 42.
				string sSQL = "SELECT MAX(LD_ID) FROM LINEDETAILS";
				SqlQuery fObject = new SqlQuery(DataBase.Instance.CreateDatabase(), sSQL);

				object Maxld_id = fObject.ExecuteScalar();

				// MAX over an empty table yields NULL, read back as DBNull, so the first row gets
				// LD_ID 1; Convert.ToDecimal accepts whatever numeric type the provider returns.
				if (Maxld_id == DBNull.Value)
					LD_ID = 1;
				else
					LD_ID = Convert.ToDecimal(Maxld_id) + 1;

                // Inserts the freshly computed LD_ID, replacing any value the caller set, so the
                // instance keeps the stored id after Add.
                InsertCommand INSERT = new InsertCommand("LINEDETAILS");
                INSERT.Fields.Add("LD_ID", LD_ID, ItemType.Decimal);
                INSERT.Fields.Add("LM_ID", LM_ID, ItemType.Decimal);
                INSERT.Fields.Add("LDT_CODE", LDT_CODE, ItemType.Decimal);
                INSERT.Fields.Add("LD_DESC", LD_DESC, ItemType.String);
                INSERT.Fields.Add("LD_DESCSHORT", LD_DESCSHORT, ItemType.String);
                INSERT.Fields.Add("LD_TPINTCODE", LD_TPINTCODE, ItemType.Decimal);
                INSERT.Fields.Add("LD_SECTIONSQTY", LD_SECTIONSQTY, ItemType.Decimal);
                INSERT.Fields.Add("LD_STATUS", LD_STATUS, ItemType.String);
                INSERT.Fields.Add("LD_REGDATE", LD_REGDATE, ItemType.Date);
                INSERT.Fields.Add("LD_REGUSER", LD_REGUSER, ItemType.String);
                INSERT.Fields.Add("LD_PBMULTFACT", LD_PBMULTFACT, ItemType.Decimal);
                INSERT.Fields.Add("LD_EXTCODE", LD_EXTCODE, ItemType.String);

                INSERT.Execute(DataBase.Instance.CreateDatabase());
			}
            catch (Exception e)
			{
				throw new Exception("Erro ao inserir Detalhes da Linha", e);
			}
		}
		/// <summary>
		/// Atualiza uma instância do Cadastro de Detalhes das Linhas LM no Banco de Dados
		/// </summary>
		public void Update()
		{
			try
			{
                UpdateCommand UPDATE = new UpdateCommand("LINEDETAILS");
                // LM_ID is among the updated columns, so a detail can be moved under another LM
                // while keeping its LD_ID.
                UPDATE.Fields.Add("LM_ID", LM_ID, ItemType.Decimal);
                UPDATE.Fields.Add("LDT_CODE", LDT_CODE, ItemType.Decimal);
                UPDATE.Fields.Add("LD_DESC", LD_DESC, ItemType.String);
                UPDATE.Fields.Add("LD_DESCSHORT", LD_DESCSHORT, ItemType.String);
                UPDATE.Fields.Add("LD_TPINTCODE", LD_TPINTCODE, ItemType.Decimal);
                UPDATE.Fields.Add("LD_SECTIONSQTY", LD_SECTIONSQTY, ItemType.Decimal);
                UPDATE.Fields.Add("LD_STATUS", LD_STATUS, ItemType.String);
                UPDATE.Fields.Add("LD_REGDATE", LD_REGDATE, ItemType.Date);
                UPDATE.Fields.Add("LD_REGUSER", LD_REGUSER, ItemType.String);
                UPDATE.Fields.Add("LD_PBMULTFACT", LD_PBMULTFACT, ItemType.Decimal);
                UPDATE.Fields.Add("LD_EXTCODE", LD_EXTCODE, ItemType.String);

                // The condition uses LD_ID alone, unlike the two-key constructor, so the row is
                // found whatever LM_ID it had before.
                UPDATE.Condition = "WHERE LD_ID = <<LD_ID";
                UPDATE.Conditions.Add("LD_ID", LD_ID, ItemType.Decimal);

                UPDATE.Execute(DataBase.Instance.CreateDatabase());
             }
             catch (Exception e)
             {
                 throw new Exception("Erro ao atualizar um Detalhe de Linha", e);
             }
		}
        public static IObject[] List()
        {
            try
            {
                // Selects only LD_ID and LD_DESC, sorted by description; these two columns match
                // the (decimal, string) constructor.
                return List(typeof(LineDetailsLM), new object[] { "SELECT LD_ID, LD_DESC FROM LINEDETAILS ORDER BY LD_DESC" });
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao carregar a lista de Linhas", e);
            }
        }	

		#endregion		

		#region Public Properties

		/// <summary>
		/// Both LM_ID and LD_ID carry PrimaryKey, matching the two-key constructor.
		/// </summary>
		[Attributes.ReadOnly]
		[PrimaryKey]
		[DefaultValue("PARENT")]
		[Hidden(true, false, true)]
		[PropertyDetails("LM_ID", VarType.Decimal, -1)]
		public decimal LM_ID
		{
			get { return _LM_ID; }
			set { _LM_ID = value;}
		}

		[Required]
		[PropertyDetails("Linha", VarType.String, 20)]
		public string LD_DESCSHORT
		{
			get { return _LD_DESCSHORT; }
			set { _LD_DESCSHORT = value;}
		}

		[Attributes.ReadOnly]
		[PrimaryKey]
		[Hidden(true, false, true)]
		[PropertyDetails("ID", VarType.Decimal, -1)]
		public decimal LD_ID
		{
			get { return _LD_ID; }
			set { _LD_ID = value;}
		}

        /// <summary>
        /// The line type is required and picked from LineDetailTypesCollection via its LDT_DESC and
        /// LDT_CODE members; Build stores 0 when the column is DBNull.
        /// </summary>
        [UniLine]
		[Required]
		[HiddenDataGrid(true)]
		[PropertyDetails("Tipo de Linha", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineDetailTypesCollection", "LDT_DESC", "LDT_CODE")]
		public decimal LDT_CODE
		{
			get { return _LDT_CODE; }
			set { _LDT_CODE = value;}
		}

		[Required]
		[UniLine]
		[PropertyDetails("Descrição", VarType.String, 50)]
		public string LD_DESC
		{
			get { return _LD_DESC; }
			set { _LD_DESC = value;}
		}

		[PropertyDetails("TPIntCode", VarType.Decimal, -1)]
		public decimal LD_TPINTCODE
		{
			get { return _LD_TPINTCODE; }
			set { _LD_TPINTCODE = value;}
		}

		/// <summary>
		/// Required and limited to length 3; Build turns a DBNull section count into 0.
		/// </summary>
		[Required]
		[PropertyDetails("Qtd da Seção", VarType.Decimal, 3)]
		public decimal LD_SECTIONSQTY
		{
			get { return _LD_SECTIONSQTY; }
			set { _LD_SECTIONSQTY = value;}
		}

		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string LD_STATUS
		{
			get { return _LD_STATUS; }
			set { _LD_STATUS = value;}
		}

		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[Hidden(false, true, true)]
		[HiddenDataGrid(true)]
		[DefaultValue("REGDATE")]
		public DateTime LD_REGDATE
		{
			get { return _LD_REGDATE; }
			set { _LD_REGDATE = value;}
		}

		[Hidden(false, true, true)]
		[HiddenDataGrid(true)]
		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário", VarType.String, 20)]
		public string LD_REGUSER
		{
			get { return _LD_REGUSER; }
			set { _LD_REGUSER = value;}
		}

		/// <summary>
		/// Also length 3; a DBNull factor arrives here as 0 through Build.
		/// </summary>
		[PropertyDetails("Fator Mult.PassBack", VarType.Decimal, 3)]
		public decimal LD_PBMULTFACT
		{
			get { return _LD_PBMULTFACT; }
			set { _LD_PBMULTFACT = value;}
		}

		/// <summary>
		/// Up to 10 characters; Build turns any non-DBNull value to its string form.
		/// </summary>
		[PropertyDetails("Código Externo", VarType.String, 10)]
		public string LD_EXTCODE
		{
			get { return _LD_EXTCODE; }
			set { _LD_EXTCODE = value;}
		}
        #endregion
    }
}
