/*
 * Maps one row of CARDLEVELPRICESVALIDITY, keyed by CLP_ID and CLPVAL_SEQNBR, and is the type
 * named in the ClassDetails attribute of CardLevelPrices. An existing row is loaded through the
 * two-key constructor, and values are set through Build or the properties. Add or Update then
 * writes them back through a database obtained from DataBase.Instance.CreateDatabase(). Add
 * assigns the sequence number itself, so callers set CLP_ID and the data columns beforehand.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Summary description for CardLevelPricesValidity.
	/// </summary>
	[Serializable()]
	[ClassDetails("Validade dos Preços por Nível de Cartão")]
	public sealed class CardLevelPricesValidity : CYREVIA.Mercury.Library.Base.Object
	{
		/// <summary>
		/// Both key parts must match, so one call targets a single key pair.
		/// </summary>
		const string QUERYCARDLEVELPRICESVALIDITY = @"SELECT CLP_ID,CLPVAL_SEQNBR,CLPVAL_STARTDATE,CLPVAL_ENDDATE,CLPVAL_PRICE,CLPVAL_STATUS,CLPVAL_REGDATE,CLPVAL_REGUSER FROM CARDLEVELPRICESVALIDITY WHERE CLP_ID = >>CLP_ID AND CLPVAL_SEQNBR = >>CLPVAL_SEQNBR";

		#region PrivateVars
		decimal _CLP_ID;
		decimal _CLPVAL_SEQNBR;
		DateTime _CLPVAL_STARTDATE;
		DateTime _CLPVAL_ENDDATE;
		decimal _CLPVAL_PRICE;
		string _CLPVAL_STATUS;
		DateTime _CLPVAL_REGDATE;
		string _CLPVAL_REGUSER;
		#endregion

		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="pClp_id">Clp_id</param>
		/// <param name="pClpval_seqnbr">Clpval_seqnbr</param>
		public CardLevelPricesValidity(decimal pClp_id, decimal pClpval_seqnbr)
		{
			// Loads one row: both placeholders are filled from the fields added below before
			// ReturnDataRow runs, and the row is then passed to ReflectRow.
			SelectCommand objCom = new SelectCommand(QUERYCARDLEVELPRICESVALIDITY);
			objCom.Fields.Add("CLP_ID",pClp_id,ItemType.Integer);
			objCom.Fields.Add("CLPVAL_SEQNBR",pClpval_seqnbr,ItemType.Integer);
			DataRow row = objCom.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(row);
		}

		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="pClp_id">Clp_id</param>
		/// <param name="pClpval_seqnbr">Clpval_seqnbr</param>
		/// <param name="pClpval_startdate">Clpval_startdate</param>
		/// <param name="pClpval_enddate">Clpval_enddate</param>
		/// <param name="pClpval_price">Clpval_price</param>
		/// <param name="pClpval_status">Clpval_status</param>
		/// <param name="pClpval_regdate">Clpval_regdate</param>
		/// <param name="pClpval_reguser">Clpval_reguser</param>
		public CardLevelPricesValidity(decimal pClp_id,decimal pClpval_seqnbr,DateTime pClpval_startdate,DateTime pClpval_enddate,decimal pClpval_price,string pClpval_status,DateTime pClpval_regdate,string pClpval_reguser)
		{
			//Chama a procedure de build
			Build(pClp_id,pClpval_seqnbr,pClpval_startdate,pClpval_enddate,pClpval_price,pClpval_status,pClpval_regdate,pClpval_reguser);
		}

		/// <summary>
		/// Leaves every field at its default, for callers that fill the properties before Add.
		/// </summary>
		public CardLevelPricesValidity()
		{}

		#region Methods

		/// <summary>
		/// Passa os valores
		/// </summary>
		public void Build(decimal pClp_id,decimal pClpval_seqnbr,DateTime pClpval_startdate,DateTime pClpval_enddate,decimal pClpval_price,string pClpval_status,DateTime pClpval_regdate,string pClpval_reguser)
		{
			//passa os valores para as variaveis globais
			this.CLP_ID = pClp_id;
			// Build copies the same eight values to the properties and to the base Row. The array
			// order follows the column order of QUERYCARDLEVELPRICESVALIDITY, so changing one
			// without the other misaligns the row.
			this.CLPVAL_SEQNBR = pClpval_seqnbr;
			this.CLPVAL_STARTDATE = pClpval_startdate;
			this.CLPVAL_ENDDATE = pClpval_enddate;
			this.CLPVAL_PRICE = pClpval_price;
			this.CLPVAL_STATUS = pClpval_status;
			this.CLPVAL_REGDATE = pClpval_regdate;
			this.CLPVAL_REGUSER = pClpval_reguser;

			//passa os valores para a row
			BuildRow(this.Row,new object[]{pClp_id,pClpval_seqnbr,pClpval_startdate,pClpval_enddate,pClpval_price,pClpval_status,pClpval_regdate,pClpval_reguser});
		}

		/// <summary>
		/// Atualiza o registro
		/// </summary>
		public void Update()
		{
			// Both key columns go only into Conditions, so Update never changes CLP_ID or
			// CLPVAL_SEQNBR; every other column is overwritten with the current property values.
			try
			{
				//Monta UpdateCommand
				UpdateCommand com = new UpdateCommand("CARDLEVELPRICESVALIDITY");

				//Passa os campos como parametro
				com.Fields.Add("CLPVAL_STARTDATE",this.CLPVAL_STARTDATE,ItemType.Date);
				com.Fields.Add("CLPVAL_ENDDATE",this.CLPVAL_ENDDATE,ItemType.Date);
				com.Fields.Add("CLPVAL_PRICE",this.CLPVAL_PRICE,ItemType.Integer);
				com.Fields.Add("CLPVAL_STATUS",this.CLPVAL_STATUS,ItemType.Character);
				com.Fields.Add("CLPVAL_REGDATE",this.CLPVAL_REGDATE,ItemType.Date);
				com.Fields.Add("CLPVAL_REGUSER",this.CLPVAL_REGUSER,ItemType.Character);

				com.Conditions.Add("CLP_ID",this.CLP_ID,ItemType.Integer);
				com.Conditions.Add("CLPVAL_SEQNBR",this.CLPVAL_SEQNBR,ItemType.Integer);

				// The <<CLP_ID and <<CLPVAL_SEQNBR tokens name the two values added to Conditions
				// just above.
				com.Condition = "WHERE CLP_ID = <<CLP_ID AND CLPVAL_SEQNBR = <<CLPVAL_SEQNBR";
				//Executar esse comando
				com.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar",ex);
			}
		}

		/// <summary>
		/// Cria um novo registro de CardLevelPricesValidity
		/// </summary>
		public void Add()
		{
			// Max.NextValue gets only the table and column names, not CLP_ID, and its result
			// replaces any CLPVAL_SEQNBR set earlier. CLP_ID is inserted as it stands, so set it
			// to the parent's key first.
			try
			{
				//Pega o proximo número sequencial
				this.CLPVAL_SEQNBR = Mercury.Library.DataBase.Max.NextValue("CARDLEVELPRICESVALIDITY","CLPVAL_SEQNBR");

				//Monta InsertCommand
				InsertCommand com = new InsertCommand("CARDLEVELPRICESVALIDITY");

				//Passa os campos como parametro
				com.Fields.Add("CLPVAL_STARTDATE",this.CLPVAL_STARTDATE,ItemType.Date);
				com.Fields.Add("CLPVAL_ENDDATE",this.CLPVAL_ENDDATE,ItemType.Date);
				com.Fields.Add("CLPVAL_SEQNBR",this.CLPVAL_SEQNBR,ItemType.Integer);
				com.Fields.Add("CLPVAL_PRICE",this.CLPVAL_PRICE,ItemType.Integer);
				com.Fields.Add("CLPVAL_STATUS",this.CLPVAL_STATUS,ItemType.Character);
				com.Fields.Add("CLPVAL_REGDATE",this.CLPVAL_REGDATE,ItemType.Date);
				com.Fields.Add("CLPVAL_REGUSER",this.CLPVAL_REGUSER,ItemType.Character);
				com.Fields.Add("CLP_ID",this.CLP_ID,ItemType.Integer);

				//Executar esse comando
				com.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch(Exception ex)
			{
				// A failure of either the number lookup or the insert is rethrown as
				// CYREVIAException, keeping the inner exception.
				throw new CYREVIA.Framework.Exceptions.CYREVIAException("Erro ao atualizar",ex);
			}
		}

		#endregion

		#region Attributes
		/// <summary>
		/// First half of the composite key; Add inserts it unchanged.
		/// </summary>
		[PrimaryKey()]
		[PropertyDetails("Id",VarType.Decimal,-1)]
		[ReadOnly()]
		[Required()]
		[Hidden(false,false,true)]
		[HiddenDataGrid(false)]
		[System.ComponentModel.DefaultValue("PARENT")]
		public decimal CLP_ID
		{
			get{return _CLP_ID;}
			set{_CLP_ID = value;}
		}

		/// <summary>
		/// Second half of the key; Add overwrites it before inserting.
		/// </summary>
		[PrimaryKey()]
		[PropertyDetails("Sequencial",VarType.Decimal,-1)]
		[Hidden(false,false,true)]
		[HiddenDataGrid(false)]
		public decimal CLPVAL_SEQNBR
		{
			get{return _CLPVAL_SEQNBR;}
			set{_CLPVAL_SEQNBR = value;}
		}

		/// <summary>
		/// No code in this class relates this date to CLPVAL_ENDDATE.
		/// </summary>
		[PropertyDetails("Data Inicial",VarType.DateTime,-1,InterfaceType.Date)]
		[Required()]
		public DateTime CLPVAL_STARTDATE
		{
			get{return _CLPVAL_STARTDATE;}
			set{_CLPVAL_STARTDATE = value;}
		}

		[PropertyDetails("Data Final",VarType.DateTime,-1,InterfaceType.Date)]
		[Required()]
		public DateTime CLPVAL_ENDDATE
		{
			get{return _CLPVAL_ENDDATE;}
			set{_CLPVAL_ENDDATE = value;}
		}

		/// <summary>
		/// Declared as Currency and, unlike the dates and status, not marked Required.
		/// </summary>
		[PropertyDetails("Preço",VarType.Currency,-1)]
		public decimal CLPVAL_PRICE
		{
			get{return _CLPVAL_PRICE;}
			set{_CLPVAL_PRICE = value;}
		}

		[Required()]
		[PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string CLPVAL_STATUS
		{
			get{return _CLPVAL_STATUS;}
			set{_CLPVAL_STATUS = value;}
		}

		[PropertyDetails("Data Registro",VarType.DateTime,0,InterfaceType.Date)]
		[Hidden(false,true,true)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Required()]
		public DateTime CLPVAL_REGDATE
		{
			get{return _CLPVAL_REGDATE;}
			set{_CLPVAL_REGDATE = value;}
		}

		/// <summary>
		/// Declared with length 20.
		/// </summary>
		[PropertyDetails("Usuário Registro",VarType.String,20)]
		[Hidden(false,true,true)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Required()]
		public string CLPVAL_REGUSER
		{
			get{return _CLPVAL_REGUSER;}
			set{_CLPVAL_REGUSER = value;}
		}

		#endregion
	}
}
