/*
 * Maps one row of the POS_PRODUCTS table onto a serializable object and writes it back. An
 * instance is filled in one of three ways: from the database by product code, from a full set of
 * column values through Build, or left empty for the caller to set property by property. Add and
 * Update read only the public properties, so whatever those hold at call time is what gets
 * written. Every database call asks DataBase.Instance.CreateDatabase() for the database object it
 * runs against.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
	[ClassDetails("Descrição para Pos_products ")]
	public sealed class Pos_Products : Base.Object
	{
		#region Construtores

        public enum SelectType
        {
            PopulateCombo
        }

        /// <summary>
        /// Public, so code outside the class can use the same two-column query that
        /// QUERY_PopulateCombo holds privately: product code and short description, sorted by the
        /// description.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT PP_CODE, PP_SHORTDESC FROM POS_PRODUCTS ORDER BY PP_SHORTDESC";

		private const string QUERY_PopulateCombo          =  @"SELECT PP_CODE, PP_SHORTDESC FROM POS_PRODUCTS ORDER BY PP_SHORTDESC";
        /// <summary>
        /// The column list is in the same order as the Build parameters, and the name after the
        /// &gt;&gt; marker is the one the code-lookup constructor registers with Fields.Add.
        /// </summary>
        private const string QUERYSELECTPOS_PRODUCTS      =  @"SELECT PP_CODE,PVC_CODE,PPG_CODE,PMG_CODE,PP_SHORTDESC,PP_LONGDESC,PP_OPENPRESET,PP_PRICE,PP_DISCOUNT,PP_MINSELLQTY,PP_MAXSELLQTY,PP_MINSTOCKQTY,PP_MAXSTOCKQTY,PP_CURRSTOCKQTY,PP_CERTIFICATE,PP_STATUS,PP_REGUSER,PP_REGDATE FROM POS_PRODUCTS WHERE PP_CODE = >>PP_CODE";

		/// <summary>
		/// Loads one product by its code by running the select with PP_CODE bound as a number, then
		/// hands the returned row to the inherited ReflectRow to fill this object.
		/// </summary>
		public Pos_Products(decimal pPp_code)
		{
            SelectCommand comm = new SelectCommand(QUERYSELECTPOS_PRODUCTS);
			comm.Fields.Add("PP_CODE", pPp_code, ItemType.Number);
			
			DataRow gRow = comm.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(gRow);
		}
		
		/// <summary>
		/// Exists only to forward every value to Build, so any column added to the table needs a
		/// parameter in both signatures and in the BuildRow call.
		/// </summary>
		public Pos_Products(decimal pPp_code, decimal pPvc_code, decimal pPpg_code, decimal pPmg_code, string pPp_shortdesc, string pPp_longdesc, object pPp_openpreset, decimal pPp_price, object pPp_discount, decimal pPp_minsellqty, decimal pPp_maxsellqty, decimal pPp_minstockqty, decimal pPp_maxstockqty, decimal pPp_currstockqty, decimal pPp_certificate, string pPp_status, string pPp_reguser, DateTime pPp_regdate)
		{
			Build(pPp_code, pPvc_code, pPpg_code, pPmg_code, pPp_shortdesc, pPp_longdesc, pPp_openpreset, pPp_price, pPp_discount, pPp_minsellqty, pPp_maxsellqty, pPp_minstockqty, pPp_maxstockqty, pPp_currstockqty, pPp_certificate, pPp_status, pPp_reguser, pPp_regdate);
		}

		/// <summary>
		/// Leaves every field at its default until Build or the setters are used: 0 for decimals,
		/// null for strings and DateTime.MinValue for PP_REGDATE. Calling Add straight away writes
		/// those defaults.
		/// </summary>
		public Pos_Products()
		{
		}
		#endregion

		#region Métodos Públicos
		/// <summary>
		/// Sets the typed properties first and then passes the raw arguments to the inherited
		/// BuildRow with this.Row. For the two object parameters, the row therefore gets the
		/// caller's original value, not the converted decimal.
		/// </summary>
		public void Build(decimal pPp_code, decimal pPvc_code, decimal pPpg_code, decimal pPmg_code, string pPp_shortdesc, string pPp_longdesc, object pPp_openpreset, decimal pPp_price, object pPp_discount, decimal pPp_minsellqty, decimal pPp_maxsellqty, decimal pPp_minstockqty, decimal pPp_maxstockqty, decimal pPp_currstockqty, decimal pPp_certificate, string pPp_status, string pPp_reguser, DateTime pPp_regdate)
		{
			this.PP_CODE = pPp_code;
			this.PVC_CODE = pPvc_code;
			this.PPG_CODE = pPpg_code;
			this.PMG_CODE = pPmg_code;
			this.PP_SHORTDESC = pPp_shortdesc;
			this.PP_LONGDESC = pPp_longdesc;
			// Convert.ToDecimal(object) turns null into 0, parses a string with the current
			// culture and throws InvalidCastException for DBNull.Value. With pPp_openpreset =
			// null, PP_OPENPRESET becomes 0 while BuildRow still receives null. The same applies
			// to pPp_discount below.
			this.PP_OPENPRESET = Convert.ToDecimal(pPp_openpreset);
			this.PP_PRICE = pPp_price;
			this.PP_DISCOUNT = Convert.ToDecimal(pPp_discount);
			this.PP_MINSELLQTY = pPp_minsellqty;
			this.PP_MAXSELLQTY = pPp_maxsellqty;
			this.PP_MINSTOCKQTY = pPp_minstockqty;
			this.PP_MAXSTOCKQTY = pPp_maxstockqty;
			this.PP_CURRSTOCKQTY = pPp_currstockqty;
			this.PP_CERTIFICATE = pPp_certificate;
			this.PP_STATUS = pPp_status;
			this.PP_REGUSER = pPp_reguser;
			this.PP_REGDATE = pPp_regdate;
			BuildRow(this.Row, pPp_code, pPvc_code, pPpg_code, pPmg_code, pPp_shortdesc, pPp_longdesc, pPp_openpreset, pPp_price, pPp_discount, pPp_minsellqty, pPp_maxsellqty, pPp_minstockqty, pPp_maxstockqty, pPp_currstockqty, pPp_certificate, pPp_status, pPp_reguser, pPp_regdate);
		}

		/// <summary>
		/// Inserts all 18 columns, including the caller-supplied PP_CODE, so the code must be set
		/// before the call. Strings go in without an ItemType, while numbers and the date are
		/// tagged explicitly.
		/// </summary>
		public void Add()
		{
			try
			{
				InsertCommand comm = new InsertCommand("POS_PRODUCTS");
				comm.Fields.Add("PP_CODE", this.PP_CODE, ItemType.Number);
				comm.Fields.Add("PVC_CODE", this.PVC_CODE, ItemType.Number);
				comm.Fields.Add("PPG_CODE", this.PPG_CODE, ItemType.Number);
				comm.Fields.Add("PMG_CODE", this.PMG_CODE, ItemType.Number);
				comm.Fields.Add("PP_SHORTDESC", this.PP_SHORTDESC);
				comm.Fields.Add("PP_LONGDESC", this.PP_LONGDESC);
				comm.Fields.Add("PP_OPENPRESET", this.PP_OPENPRESET, ItemType.Number);
				comm.Fields.Add("PP_PRICE", this.PP_PRICE, ItemType.Number);
				comm.Fields.Add("PP_DISCOUNT", this.PP_DISCOUNT, ItemType.Number);
				comm.Fields.Add("PP_MINSELLQTY", this.PP_MINSELLQTY, ItemType.Number);
				comm.Fields.Add("PP_MAXSELLQTY", this.PP_MAXSELLQTY, ItemType.Number);
				comm.Fields.Add("PP_MINSTOCKQTY", this.PP_MINSTOCKQTY, ItemType.Number);
				comm.Fields.Add("PP_MAXSTOCKQTY", this.PP_MAXSTOCKQTY, ItemType.Number);
				comm.Fields.Add("PP_CURRSTOCKQTY", this.PP_CURRSTOCKQTY, ItemType.Number);
				comm.Fields.Add("PP_CERTIFICATE", this.PP_CERTIFICATE, ItemType.Number);
				comm.Fields.Add("PP_STATUS", this.PP_STATUS);
				comm.Fields.Add("PP_REGUSER", this.PP_REGUSER);
				comm.Fields.Add("PP_REGDATE", this.PP_REGDATE, ItemType.Date);
				comm.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				 // Wraps any failure in a plain System.Exception. Callers that need the database's
				 // own error type must read InnerException.
				 throw new Exception("Erro ao atualizar", ex); // Inclua esta linha em todos os catch. Ela chama a exceção padrão
			}
		}

		/// <summary>
		/// Writes every column except PP_CODE. The key appears only in the condition, so Update
		/// cannot change a product's code. If the code is changed in the object, the statement is
		/// aimed at whichever row carries the new code.
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand comm = new UpdateCommand("POS_PRODUCTS");
				comm.Fields.Add("PVC_CODE", this.PVC_CODE, ItemType.Number);
				comm.Fields.Add("PPG_CODE", this.PPG_CODE, ItemType.Number);
				comm.Fields.Add("PMG_CODE", this.PMG_CODE, ItemType.Number);
				comm.Fields.Add("PP_SHORTDESC", this.PP_SHORTDESC);
				comm.Fields.Add("PP_LONGDESC", this.PP_LONGDESC);
				comm.Fields.Add("PP_OPENPRESET", this.PP_OPENPRESET, ItemType.Number);
				comm.Fields.Add("PP_PRICE", this.PP_PRICE, ItemType.Number);
				comm.Fields.Add("PP_DISCOUNT", this.PP_DISCOUNT, ItemType.Number);
				comm.Fields.Add("PP_MINSELLQTY", this.PP_MINSELLQTY, ItemType.Number);
				comm.Fields.Add("PP_MAXSELLQTY", this.PP_MAXSELLQTY, ItemType.Number);
				comm.Fields.Add("PP_MINSTOCKQTY", this.PP_MINSTOCKQTY, ItemType.Number);
				comm.Fields.Add("PP_MAXSTOCKQTY", this.PP_MAXSTOCKQTY, ItemType.Number);
				comm.Fields.Add("PP_CURRSTOCKQTY", this.PP_CURRSTOCKQTY, ItemType.Number);
				comm.Fields.Add("PP_CERTIFICATE", this.PP_CERTIFICATE, ItemType.Number);
				comm.Fields.Add("PP_STATUS", this.PP_STATUS);
				comm.Fields.Add("PP_REGUSER", this.PP_REGUSER);
				comm.Fields.Add("PP_REGDATE", this.PP_REGDATE, ItemType.Date);
				// The << marker names the value added to Conditions on the next line under the
				// same name.
				comm.Condition= "WHERE PP_CODE = <<PP_CODE";
				comm.Conditions.Add("PP_CODE", this.PP_CODE, ItemType.Number);
				comm.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao inserir", ex); // Inclua esta linha em todos os catch. Ela chama a exceção padrão
			}
		}
		#endregion
		#region Propriedades
		/// <summary>
		/// Attributes.ReadOnly is qualified because System.ComponentModel, which is also imported,
		/// has its own ReadOnlyAttribute, and the bare name would be ambiguous.
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal)]
		[PrimaryKey]
		[Attributes.ReadOnly]
		[Hidden(false, false, true)]
		public decimal PP_CODE
		{
			get
			{
				return _PP_CODE;
			}
			set
			{
				_PP_CODE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PVC_CODE
		{
			get
			{
				return _PVC_CODE;
			}
			set
			{
				_PVC_CODE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PPG_CODE
		{
			get
			{
				return _PPG_CODE;
			}
			set
			{
				_PPG_CODE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PMG_CODE
		{
			get
			{
				return _PMG_CODE;
			}
			set
			{
				_PMG_CODE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.String, 10)]

		public string PP_SHORTDESC
		{
			get
			{
				return _PP_SHORTDESC;
			}
			set
			{
				_PP_SHORTDESC = value ;
			}
		}//string
		[PropertyDetails("DESCRICAODOCAMPO", VarType.String, 50)]

		public string PP_LONGDESC
		{
			get
			{
				return _PP_LONGDESC;
			}
			set
			{
				_PP_LONGDESC = value ;
			}
		}//string
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_OPENPRESET
		{
			get
			{
				return _PP_OPENPRESET;
			}
			set
			{
				_PP_OPENPRESET = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_PRICE
		{
			get
			{
				return _PP_PRICE;
			}
			set
			{
				_PP_PRICE = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_DISCOUNT
		{
			get
			{
				return _PP_DISCOUNT;
			}
			set
			{
				_PP_DISCOUNT = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_MINSELLQTY
		{
			get
			{
				return _PP_MINSELLQTY;
			}
			set
			{
				_PP_MINSELLQTY = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_MAXSELLQTY
		{
			get
			{
				return _PP_MAXSELLQTY;
			}
			set
			{
				_PP_MAXSELLQTY = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_MINSTOCKQTY
		{
			get
			{
				return _PP_MINSTOCKQTY;
			}
			set
			{
				_PP_MINSTOCKQTY = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_MAXSTOCKQTY
		{
			get
			{
				return _PP_MAXSTOCKQTY;
			}
			set
			{
				_PP_MAXSTOCKQTY = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_CURRSTOCKQTY
		{
			get
			{
				return _PP_CURRSTOCKQTY;
			}
			set
			{
				_PP_CURRSTOCKQTY = value ;
			}
		}//decimal
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]

		public decimal PP_CERTIFICATE
		{
			get
			{
				return _PP_CERTIFICATE;
			}
			set
			{
				_PP_CERTIFICATE = value ;
			}
		}//decimal
		/// <summary>
		/// The collection type is named by a string, so the compiler does not check it. Renaming or
		/// moving BaseStatusCollection, or its DESC and CODE members, breaks this only at run time.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]

		public string PP_STATUS
		{
			get
			{
				return _PP_STATUS;
			}
			set
			{
				_PP_STATUS = value ;
			}
		}//string
		[PropertyDetails("Usuário", VarType.String, 20)]
		[DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
		public string PP_REGUSER
		{
			get
			{
				return _PP_REGUSER;
			}
			set
			{
				_PP_REGUSER = value ;
			}
		}//string
		/// <summary>
		/// If it is never assigned, this holds DateTime.MinValue, and Add and Update still send it
		/// tagged as ItemType.Date.
		/// </summary>
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		[Hidden(false, true, true)]
		public DateTime PP_REGDATE
		{
			get
			{
				return _PP_REGDATE;
			}
			set
			{
				_PP_REGDATE = value ;
			}
		}//DateTime
		#endregion

		#region Variáveis Privadas
		/// <summary>
		/// These are plain backing fields with no validation. Nothing here checks that minimum
		/// quantities stay below maximums or that the stock count is in range.
		/// </summary>
		private decimal _PP_CODE;
		private decimal _PVC_CODE;
		private decimal _PPG_CODE;
		private decimal _PMG_CODE;
		private string _PP_SHORTDESC;
		private string _PP_LONGDESC;
		private decimal _PP_OPENPRESET;
		private decimal _PP_PRICE;
		private decimal _PP_DISCOUNT;
		private decimal _PP_MINSELLQTY;
		private decimal _PP_MAXSELLQTY;
		private decimal _PP_MINSTOCKQTY;
		private decimal _PP_MAXSTOCKQTY;
		private decimal _PP_CURRSTOCKQTY;
		private decimal _PP_CERTIFICATE;
		private string _PP_STATUS;
		private string _PP_REGUSER;
		private DateTime _PP_REGDATE;
		#endregion
	}
}
