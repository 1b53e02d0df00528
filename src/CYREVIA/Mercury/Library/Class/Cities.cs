/*
 * Maps one row of the CITIES table onto a serializable object and writes it back. The selection
 * constructor loads a row by CIT_ID, while Build fills the fields from values supplied by the
 * caller. Add and Update send the current property values to the database through the framework's
 * insert and update commands. For the region and subregion columns, -1 stands for a database null:
 * reading a null gives -1, and a -1 keeps that column out of the command. CIT_EXTERNALCODE is
 * filled only by the selection constructor and is never written back.
 */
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
	/// Classe de Cidades
	/// Data de Criação : 16/07/2013
	/// </summary>
	[Serializable]
	[ClassDetails("Cidades")]
	public sealed class Cities : CYREVIA.Mercury.Library.Base.Object
	{
		/// <summary>
		/// Query Standard da classe Cidades
		/// </summary>
		private const string QUERYCITIES = @"SELECT CIT_ID,CIT_DESC,ST_CODE,REG_ID,SUBREG_ID,CIT_EXTERNALCODE FROM CITIES WHERE CIT_ID = >>CIT_ID "; 
		#region Atributos

		private decimal _CIT_ID;
		private string _CIT_DESC;
		private string _ST_CODE;
		/// <summary>
		/// Region, subregion and external code hold -1 when the database value is DBNull, so
		/// callers test for -1 rather than for null.
		/// </summary>
		private decimal _REG_ID;
		private decimal _SUBREG_ID;
		private decimal _CIT_EXTERNALCODE;
		#endregion
	
		#region Métodos Construtores
		/// <summary>
		/// Construtor para seleção de dados
		/// Data de Criação : 16/07/2013
		/// </summary>
		/// <param name="pCit_id">Código da Cidade</param>
		public Cities(decimal pCit_id)
		{
			SelectCommand query = new SelectCommand(QUERYCITIES);
			query.Fields.Add("CIT_ID", pCit_id);
			
			// The query is run a second time and its result kept in Row, and the fields below are
			// read from that stored row.
			this.ReflectRow(query.ReturnDataRow(Library.DataBase.Instance.CreateDatabase()));
			this.Row = query.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
			
			this._CIT_ID = Convert.ToDecimal(this.Row["CIT_ID"]);
			this._CIT_DESC = this.Row["CIT_DESC"].ToString();
			this._ST_CODE = this.Row["ST_CODE"].ToString();
			// A null region, for example, becomes -1, which Add and Update later read as "leave
			// this column out".
			this._REG_ID = this.Row["REG_ID"] == System.DBNull.Value ? -1 : Convert.ToDecimal(this.Row["REG_ID"]);
			this._SUBREG_ID = this.Row["SUBREG_ID"] == System.DBNull.Value ? -1 : Convert.ToDecimal(this.Row["SUBREG_ID"]);
			this.CIT_EXTERNALCODE = this.Row["CIT_EXTERNALCODE"] == System.DBNull.Value ? -1 : Convert.ToDecimal(this.Row["CIT_EXTERNALCODE"]);
		}
		/// <summary>
		///  Construtor para instanciação de dados
		/// Data de Criação : 16/07/2013
		/// </summary>
		/// <param name="pCit_id">Código da Cidade</param>
		/// <param name="pCit_desc">Descrição da Cidade</param>
		/// <param name="pSt_code">Estado</param>
		/// <param name="pReg_id">Região</param>
		/// <param name="pSubreg_id">SubRegião</param>
		public Cities(decimal pCit_id, object pCit_desc, object pSt_code, object pReg_id, object pSubreg_id)
		{
			// The external code is not a parameter here, so it keeps its default of 0.
			this.Build(pCit_id,pCit_desc,pSt_code,pReg_id,pSubreg_id);
		}
		/// <summary>
		/// Construtor para instanciação vazia de classe
		/// Data de Criação : 16/07/2013
		/// </summary>
		public Cities()
		{
		}

		/// <summary>
		/// Método para instanciação de dados
		/// Data de Criação : 16/07/2013
		/// </summary>
		/// <param name="pCit_id">Código da Cidade</param>
		/// <param name="pCit_desc">Descrição da Cidade</param>
		/// <param name="pSt_code">Estado</param>
		/// <param name="pReg_id">Região</param>
		/// <param name="pSubreg_id">SubRegião</param>
		public void Build(decimal pCit_id, object pCit_desc, object pSt_code, object pReg_id, object pSubreg_id)
		{
			this.CIT_ID = pCit_id;
			// DBNull descriptions and states become empty strings, and null region ids become -1.
			// Other values are cast directly, so a region passed as a boxed int instead of a
			// decimal throws InvalidCastException.
			this.CIT_DESC  = pCit_desc == System.DBNull.Value ? "" : (string)pCit_desc;
			this.ST_CODE  = pSt_code == System.DBNull.Value ? "" : (string)pSt_code;
			this.REG_ID = pReg_id == System.DBNull.Value ? -1 : (decimal)pReg_id;
			this.SUBREG_ID = pSubreg_id == System.DBNull.Value ? -1 : (decimal)pSubreg_id;
			// BuildRow gets the raw arguments, DBNull included, not the normalised values set on
			// the properties above.
			this.BuildRow(this.Row, new object[] {pCit_id,pCit_desc,pSt_code,pReg_id,pSubreg_id});
		}
		#endregion
		#region Métodos CUD
		/// <summary>
		/// Inclusão de Cidades
		/// Data de Criação : 16/07/2013
		/// </summary>
		public void Add()
		{
			try
			{
				// The new key comes from Max.NextValue and is stored on the object before the
				// insert, so after Add returns, CIT_ID holds the id that was used.
				this.CIT_ID = Library.DataBase.Max.NextValue("CITIES", "CIT_ID");
				InsertCommand insert = new InsertCommand("CITIES");
				insert.Fields.Add("CIT_ID", this.CIT_ID);
				insert.Fields.Add("CIT_DESC", this.CIT_DESC, ItemType.String);
				insert.Fields.Add("ST_CODE", this.ST_CODE, ItemType.String);
				// A -1 region or subregion is left out of the insert, so the column is never given
				// -1.
				if(this.REG_ID != -1) insert.Fields.Add("REG_ID", this.REG_ID);
				if(this.SUBREG_ID != -1) insert.Fields.Add("SUBREG_ID", this.SUBREG_ID);
				
				insert.Execute(Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				// Any failure, including one from key generation, is wrapped with the original
				// exception kept as the inner exception.
				throw new CYREVIAException("Erro ao inserir uma cidade", ex);
			}
		}
		
		/// <summary>
		/// Alteração de Cidades
		/// Data de Criação : 16/07/2013
		/// </summary>
		public void Update()
		{
			try
			{
				UpdateCommand update = new UpdateCommand("CITIES");
				update.Fields.Add("CIT_DESC", this.CIT_DESC, ItemType.String);
				update.Fields.Add("ST_CODE", this.ST_CODE, ItemType.String);
				// Skipping a -1 here leaves the stored region unchanged, so an update cannot set a
				// region back to null.
				if(this.REG_ID != -1) update.Fields.Add("REG_ID", this.REG_ID);
				if(this.SUBREG_ID != -1) update.Fields.Add("SUBREG_ID", this.SUBREG_ID);

				// Only the row whose CIT_ID equals the current property is updated.
				update.Condition = "WHERE CIT_ID = <<CIT_ID";
				update.Conditions.Add("CIT_ID", this.CIT_ID);

				update.Execute(Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				throw new CYREVIAException("Erro ao atualizar uma cidade", ex);
			}
		}
		#endregion

		#region Mapeamento de Atributos


		[ReadOnly]
		[Hidden(false, true, true)]
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey]
		[Required]
		public decimal CIT_ID
		{
			get { return _CIT_ID; }
			set { _CIT_ID = value; }
		}
		[PropertyDetails("Descrição", VarType.String, 30)]
		[Required]
		public string CIT_DESC
		{
			get { return _CIT_DESC; }
			set { _CIT_DESC = value; }
		}
		/// <summary>
		/// The "-1" given here is the same value that Build, Add and Update use to mean no region.
		/// </summary>
		[PropertyDetails("Região", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.RegionCollection", "REG_DESC", "REG_ID", true, "-1")]
		[UniLine]
		public decimal REG_ID
		{
			get { return _REG_ID; }
			set { _REG_ID = value; }
		}
		[UniLine]
		[PropertyDetails("SubRegião", VarType.Decimal, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.SubRegionCollection", "SUBREG_DESC", "SUBREG_ID", true, "-1")]
		public decimal SUBREG_ID
		{
			get { return _SUBREG_ID; }
			set { _SUBREG_ID = value; }
		}
		[Required]
		[PropertyDetails("Estado", VarType.String, 30, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.StateCollection", "ST_DESC", "ST_CODE")]
		public string ST_CODE
		{
			get { return _ST_CODE; }
			set { _ST_CODE = value; }
		}
		///<summary>
		/// Mapeamento do atributo CIT_EXTERNALCODE
		///</summary>
		public decimal CIT_EXTERNALCODE
		{
			get { return _CIT_EXTERNALCODE; }
			set { _CIT_EXTERNALCODE = value; }
		}
		
		#endregion
	}
}
