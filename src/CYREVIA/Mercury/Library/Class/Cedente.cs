/*
 * Maps one row of the CEDENTE table (an issuer of a bank) to a serializable object and reads and
 * writes it. A bank-plus-issuer pair can be loaded three ways: Build(decimal, decimal) reads every
 * CEDENTE column plus the joined NOSSONUMERO sequence, with both required to be active; the
 * (decimal, decimal) and (decimal) constructors read a fixed column list with no status filter and
 * hand the row to ReflectRow; the 34-argument Build copies caller values in directly. Add inserts
 * the current property values under a freshly allocated CED_ID, and Update writes them back keyed
 * on BK_ID and CED_ID. Two static-style helpers return query results wrapped in OperationResult
 * instead of throwing.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.DataObjects;
using System.Runtime;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Summary description for Cedente.
	/// </summary>
	[Serializable]
    [ClassDetails("Cedente")]
	public class Cedente : Base.Object
	{
		
		#region SELECTs
		/// <summary>
		/// Reads one issuer by bank and issuer id, with no status filter. The column order here is
		/// the same order as the parameters of the 34-argument Build and of its BuildRow array.
		/// </summary>
		private const string QUERYCEDENTE = @"SELECT BK_ID,
                     CED_ID,
                     CED_DESC,
                     CED_DESCSHORT,
                     CED_AGENCY,
                     CED_CODCEDENTE,
                     CED_ESPECIE,
                     CED_OBS01,
                     CED_OBS02,
                     CED_OBS03,
                     CED_OBS04,
                     CED_OBS05,
                     CED_LOCALPGTO,
                     CED_ACEITE,
                     CED_USOBANCO,
                     CED_CARTEIRA,
                     CED_QTDE,
                     CED_INSTRUCT1,
                     CED_INSTRUCT2,
                     CED_STATUS,
                     CED_REGDATE,
                     CED_REGUSER,
                     CED_CC,
                     CED_FIMNOSSONUMERO,
                     CED_ARQUIVOLICENCA,
                     CED_REGEXNOSSONUMERO,
                     CED_VALORBOLETO, 
                     CED_LOGOURL,
                     CED_PENALTYTYPE,
                     CED_PENALTYVALUE,
                     CED_INTERESTTYPE,
                     CED_INTERESTVALUE,
                     CED_HASPARTICULARCONTRACT,
                     CED_ADDRESS
                  FROM CEDENTE
               WHERE BK_ID = >>BK_ID 
                 AND CED_ID = >>CED_ID";


        /// <summary>
        /// Same column list as QUERYCEDENTE, but filtered only by bank, so it can match several
        /// issuers. The constructor using it keeps just the row ReturnDataRow hands back.
        /// </summary>
        private const string QUERYCEDENTE2 = @"SELECT BK_ID,
                     CED_ID,
                     CED_DESC,
                     CED_DESCSHORT,
                     CED_AGENCY,
                     CED_CODCEDENTE,
                     CED_ESPECIE,
                     CED_OBS01,
                     CED_OBS02,
                     CED_OBS03,
                     CED_OBS04,
                     CED_OBS05,
                     CED_LOCALPGTO,
                     CED_ACEITE,
                     CED_USOBANCO,
                     CED_CARTEIRA,
                     CED_QTDE,
                     CED_INSTRUCT1,
                     CED_INSTRUCT2,
                     CED_STATUS,
                     CED_REGDATE,
                     CED_REGUSER,
                     CED_CC,
                     CED_FIMNOSSONUMERO,
                     CED_ARQUIVOLICENCA,
                     CED_REGEXNOSSONUMERO,
                     CED_VALORBOLETO, 
                     CED_LOGOURL,
                     CED_PENALTYTYPE,
                     CED_PENALTYVALUE,
                     CED_INTERESTTYPE,
                     CED_INTERESTVALUE,
                     CED_HASPARTICULARCONTRACT,
                     CED_ADDRESS
                FROM CEDENTE 
               WHERE BK_ID = >>BK_ID";


        /// <summary>
        /// Takes every CEDENTE column plus the sequence id and value from NOSSONUMERO. Rows pair on
        /// wallet and bank, and both the issuer and the sequence must have status 'A'.
        /// Build(decimal, decimal) may append an issuer filter to the end of this text, so the
        /// WHERE clause has to stay last.
        /// </summary>
        private const string QUERYBUILD = @"SELECT CEDENTE.*, 
                     NOSSONUMERO.NN_ID, 
                     NOSSONUMERO.NN_SEQVALUE
                FROM CEDENTE 
                JOIN NOSSONUMERO 
                  ON CEDENTE.CED_CARTEIRA = NOSSONUMERO.CED_CARTEIRA 
                 AND CEDENTE.BK_ID = NOSSONUMERO.BK_ID 
               WHERE CED_STATUS = 'A' 
                 AND CEDENTE.BK_ID = >>BK_ID 
                 AND NOSSONUMERO.Nn_Status = 'A'";
		#endregion

	
		#region PRIVATE FIELDS
        /// <summary>
        /// Filled only by Build(decimal, decimal), from CED_DESC. The 34-argument Build leaves it
        /// unset.
        /// </summary>
        private	string _DESCRIPTION;
		private string _CED_DESCSHORT;
		private string _CED_AGENCY;
		private string _CED_CODCEDENTE;
		private string _CED_ESPECIE;
		private string _CED_LOCALPGTO;
		private char _CED_ACEITE;
		private string _CED_USOBANCO;
		private string _CED_CARTEIRA;
		/// <summary>
		/// Decimal because it is converted with Convert.ToDecimal in both Build methods. A missing
		/// value becomes 0.
		/// </summary>
		private decimal _CED_QTDE;
		/// <summary>
		/// NN_ID and NN_SEQVALUE come from the NOSSONUMERO half of QUERYBUILD. Only Build(decimal,
		/// decimal) sets them, and neither Add nor Update writes them.
		/// </summary>
		private decimal _NN_ID;
		private decimal _NN_SEQVALUE;
		private string _CED_CC;
		private string _CED_FIMNOSSONUMERO;
		private string _CED_ARQUIVOLICENCA;
		private string _CED_REGEXNOSSONUMERO;
		private decimal _CED_VALORBOLETO;
		private string _CED_BILLETCOMPONENT;
		private decimal _CED_ID;
        /// <summary>
        /// Set only from the DT_ID column that CEDENTE.* returns in QUERYBUILD. It is 0 when that
        /// column is NULL.
        /// </summary>
        private decimal _DT_ID;
        /// <summary>
        /// Read only by Build(decimal, decimal), with 0 standing for NULL. It is not part of the
        /// column list in QUERYCEDENTE and is never sent by Add or Update.
        /// </summary>
        private decimal _CED_FATORVCTO;
        private string _CED_LOGOURL;
        private decimal _CED_PENALTYTYPE;
        private decimal _CED_PENALTYVALUE;
        private decimal _CED_INTERESTTYPE;
        private decimal _CED_INTERESTVALUE;
        private decimal _CED_HASPARTICULARCONTRACT;
        private string _CED_DOCNUMBER;
        /// <summary>
        /// Four slots, indexes 0 to 3, filled from CED_OBS01 to CED_OBS04 by Build(decimal,
        /// decimal). Until that runs, every slot is null.
        /// </summary>
        private string[] _CED_OBS0 = new string[4]; 
        private string _CED_OBS01;
        private string _CED_OBS02;
        private string _CED_OBS03;
        private string _CED_OBS04;
        private string _CED_OBS05;
        /// <summary>
        /// Two slots, filled from CED_INSTRUCT1 and CED_INSTRUCT2 by Build(decimal, decimal). Until
        /// that runs, both slots are null.
        /// </summary>
        private string[] _INSTRUCTION = new string[2];
        private string _CED_INSTRUCT1;
        private string _CED_INSTRUCT2;
        private string _CED_STATUS;
        private DateTime _CED_REGDATE;
        private string _CED_REGUSER;
        private string _CED_DESC;
        private decimal _BK_ID;
        private string _CED_ADDRESS;
        private decimal _CED_CODPART1;
        private decimal _CED_CODPART2;
        private decimal _CED_CODPART3;
        private decimal _CED_CODPART4;
        private decimal _CED_PERCPART1;
        private decimal _CED_PERCPART2;
        private decimal _CED_PERCPART3;
        private decimal _CED_PERCPART4;
		#endregion
		
		#region AUTOMATIC CONSTRUCTOR METHODS

		/// <summary>
		/// Leaves every field at its type default and runs no query. Callers fill properties
		/// themselves, for example before Add.
		/// </summary>
		public Cedente()
		{
		}

		/// <summary>
		/// Passes 0 as the issuer id, so Build drops the CED_ID filter. The result is whichever
		/// active issuer with an active sequence ReturnDataRow returns first for that bank.
		/// </summary>
		public Cedente(Bank pBank) 
		{
			this.Build(pBank.BK_ID, 0);
		}

		public Cedente(Bank pBank, decimal pCED_ID) 
		{
			this.Build(pBank.BK_ID, pCED_ID);
		}


		/// <summary>
		/// Int arguments choose this overload over (decimal, decimal). So new Cedente(3, 7) goes
		/// through Build and QUERYBUILD, with status filters and sequence columns. new Cedente(3m,
		/// 7m) goes through QUERYCEDENTE instead.
		/// </summary>
		public Cedente(int pBankID,  int pCedenteID) 
		{
			this.Build(pBankID, pCedenteID);
		}
		/// <summary>
		/// Construtor que inicia as propriedades através da coluna passada.
		/// </summary>
        public Cedente(decimal pBk_id, decimal pCed_id)
		{
			// Uses QUERYCEDENTE rather than Build. Inactive issuers are therefore found, and
			// NN_ID, NN_SEQVALUE and the other columns outside that list are not read from this
			// row.
			SelectCommand lCommand = new SelectCommand(QUERYCEDENTE);
			lCommand.Fields.Add("BK_ID",pBk_id);
			lCommand.Fields.Add("CED_ID",pCed_id);			
			// The >>BK_ID and >>CED_ID markers in the query text pair with the two fields added
			// above, by name.
			DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
			// The row is handed straight to ReflectRow, with no null check here. What happens when
			// no issuer matches depends on ReflectRow.
			this.ReflectRow(lRow);
		}

        public Cedente(decimal pBk_id)
        {
            // Any active or inactive issuer of the bank can be the one loaded. Which row comes
            // back when the bank has several is up to ReturnDataRow and the database's row order.
            SelectCommand lCommand = new SelectCommand(QUERYCEDENTE2);
            lCommand.Fields.Add("BK_ID", pBk_id);
            DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(lRow);
        }
		/// <summary>
		/// Construtor que inicia todas as propriedades da classe.
		/// </summary>

		public Cedente(decimal pBk_id, decimal pCed_id, object pCed_desc, object pCed_descshort, object pCed_agency, object pCed_codcedente, object pCed_especie, object pCed_obs01, object pCed_obs02, object pCed_obs03, object pCed_obs04, object pCed_obs05, object pCed_localpgto, object pCed_aceite, object pCed_usobanco, object pCed_carteira, object pCed_qtde, object pCed_instruct1, object pCed_instruct2, object pCed_status, object pCed_regdate, object pCed_reguser, object pCed_cc, object pCed_fimnossonumero, object pCed_arquivolicenca, object pCed_regexnossonumero, object pCed_valorboleto, object pCed_logourl, object pCed_penaltytype, object pCed_penaltyvalue, object pCed_interesttype, object pCed_interestvalue, object pCed_hasparticularcontract, object ced_address)
		{
			// Every value, including nulls, goes through the 34-argument Build, which applies its
			// defaults and also fills Row.
			this.Build(pBk_id, pCed_id, pCed_desc, pCed_descshort, pCed_agency, pCed_codcedente, pCed_especie, pCed_obs01, pCed_obs02, pCed_obs03, pCed_obs04, pCed_obs05, pCed_localpgto, pCed_aceite, pCed_usobanco, pCed_carteira, pCed_qtde, pCed_instruct1, pCed_instruct2, pCed_status, pCed_regdate, pCed_reguser, pCed_cc, pCed_fimnossonumero, pCed_arquivolicenca, pCed_regexnossonumero, pCed_valorboleto, pCed_logourl, pCed_penaltytype, pCed_penaltyvalue, pCed_interesttype, pCed_interestvalue, pCed_hasparticularcontract, ced_address);
		}
		#endregion
		
		#region PROPERTIES GETTERS AND SETTERS
		/// <summary>
		/// Propriedade BK_ID.
		/// </summary>
        /// 
        [HiddenDataGrid(true)]
        [PropertyDetails("Banco", VarType.Decimal, 0)]
        [PrimaryKey]
        [ReadOnly]
        [Hidden(false, false, true)]
        [System.ComponentModel.DefaultValue("PARENT")]
		public decimal BK_ID
		{
			// BK_ID and CED_ID together form the key that Update uses in its WHERE clause.
			get{return this._BK_ID;}
			set{this._BK_ID = value;}
		}

		/// <summary>
		/// Propriedade CED_ID.
		/// </summary>
        /// 
        [Hidden(false, false, true)]
        [PropertyDetails("ID", VarType.Decimal, 0)]
        [HiddenDataGrid(true)]
        [PrimaryKey]
        [ReadOnly]
		public decimal CED_ID
		{
			get{return this._CED_ID;}
			set{this._CED_ID = value;}
		}

		/// <summary>
		/// Propriedade CED_DESC.
		/// </summary>
        /// 
        [UniLine]
        [PropertyDetails("Descrição", VarType.String, 60)]
		public string CED_DESC
		{
			get{return this._CED_DESC;}
			set{this._CED_DESC = value;}
		}

        public string CED_REGEXNOSSONUMERO
        {
            get { return _CED_REGEXNOSSONUMERO; }
            set { _CED_REGEXNOSSONUMERO = value; }
        }

        /// <summary>
        /// Holds the same text as CED_DESC after Build(decimal, decimal). Setting one does not
        /// change the other.
        /// </summary>
        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }

        /// <summary>
        /// Read only from a CEDENTE column returned by QUERYBUILD. A NULL column gives an empty
        /// string through DBNull.ToString().
        /// </summary>
        public string CED_DOCNUMBER
        {
            get { return _CED_DOCNUMBER; }
            set { _CED_DOCNUMBER = value; }
        }

        /// <summary>
        /// Decimal id read by Build(decimal, decimal), with 0 standing for NULL. Add and Update
        /// never write it.
        /// </summary>
        public decimal DT_ID
        {
            get { return _DT_ID; }
            set { _DT_ID = value; }
        }

		/// <summary>
		/// Propriedade CED_DESCSHORT.
		/// </summary>
        /// 
        [PropertyDetails("Descrição Básica", VarType.String, 20)]
        [Hidden(true, false, false)]
        [UniLine]
		public string CED_DESCSHORT
		{
			get{return this._CED_DESCSHORT;}
			set{this._CED_DESCSHORT = value;}
		}

		/// <summary>
		/// Propriedade CED_AGENCY.
		/// </summary>
        [PropertyDetails("Agência", VarType.String, 10)]
		public string CED_AGENCY
		{
			get{return this._CED_AGENCY;}
            set { this._CED_AGENCY = value; }
		}

		/// <summary>
		/// Propriedade CED_CODCEDENTE.
		/// </summary>
        [PropertyDetails("Cód.Cedente", VarType.String, 10)]
		public string CED_CODCEDENTE
		{
			get{return this._CED_CODCEDENTE;}
            set { this._CED_CODCEDENTE = value; }
		}

		/// <summary>
		/// Propriedade CED_ESPECIE.
		/// </summary>
        /// 
        [UniLine]
        [Hidden(true, false, false)]
        [PropertyDetails("Espécie", VarType.String, 2)]
        [HiddenDataGrid(true)]
		public string CED_ESPECIE
		{
			get{return this._CED_ESPECIE;}
			set{this._CED_ESPECIE = value;}
		}

        /// <summary>
        /// Returns the live array, not a copy, so writes through it change this object. The setter
        /// replaces the whole array, and a shorter array would then throw when Build(decimal,
        /// decimal) fills four slots.
        /// </summary>
        public string[] CED_OBS0
        {
            get { return _CED_OBS0; }
            set { _CED_OBS0 = value; }
        }

		/// <summary>
		/// Propriedade CED_OBS01.
		/// </summary>
        /// 
        [PropertyDetails("Obs1", VarType.String, 80)]
        [UniLine]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
		public string CED_OBS01
		{
			get{return this._CED_OBS01;}
			set{this._CED_OBS01 = value;}
		}

		/// <summary>
		/// Propriedade CED_OBS02.
		/// </summary>
        /// 
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [PropertyDetails("Obs2", VarType.String, 80)]
        [UniLine]
		public string CED_OBS02
		{
			get{return this._CED_OBS02;}
			set{this._CED_OBS02 = value;}
		}

		/// <summary>
		/// Propriedade CED_OBS03.
		/// </summary>
        /// 
        [PropertyDetails("Obs3", VarType.String, 80)]
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [UniLine]
		public string CED_OBS03
		{
			get{return this._CED_OBS03;}
			set{this._CED_OBS03 = value;}
		}

		/// <summary>
		/// Propriedade CED_OBS04.
		/// </summary>
        /// 
        [UniLine]
        [PropertyDetails("Obs4", VarType.String, 80)]
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
		public string CED_OBS04
		{
			get{return this._CED_OBS04;}
			set{this._CED_OBS04 = value;}
		}

		/// <summary>
		/// Propriedade CED_OBS05.
		/// </summary>
        /// 
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [UniLine]
        [PropertyDetails("Obs5", VarType.String, 80)]
		public string CED_OBS05
		{
			get{return this._CED_OBS05;}
			set{this._CED_OBS05 = value;}
		}

		/// <summary>
		/// Propriedade CED_LOCALPGTO.
		/// </summary>
        /// 
        [UniLine]
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [PropertyDetails("Local Pagamento", VarType.String, 50)]
		public string CED_LOCALPGTO
		{
			get{return this._CED_LOCALPGTO;}
			set{this._CED_LOCALPGTO = value;}
		}

		/// <summary>
		/// Propriedade CED_ACEITE.
		/// </summary>
        /// 
        [PropertyDetails("Aceite", VarType.String, 1)]
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
		public char CED_ACEITE
		{
			// Stored as a single char. The 34-argument Build uses 'S' when given null or DBNull.
			// Build(decimal, decimal) converts the column with Convert.ToChar, which throws on
			// NULL, on an empty string, or on text longer than one character.
			get{return this._CED_ACEITE;}
			set{this._CED_ACEITE = value;}
		}

		/// <summary>
		/// Propriedade CED_USOBANCO.
		/// </summary>
        /// 
        [Hidden(true, false, false)]
        [PropertyDetails("Uso Banco", VarType.String, 10)]
        [HiddenDataGrid(true)]
		public string CED_USOBANCO
		{
			get{return this._CED_USOBANCO;}
			set{this._CED_USOBANCO = value;}
		}

		/// <summary>
		/// Propriedade CED_CARTEIRA.
		/// </summary>
        [PropertyDetails("Carteira", VarType.String, 30)]
		public string CED_CARTEIRA
		{
			get{return this._CED_CARTEIRA;}
			set{this._CED_CARTEIRA = value;}
		}

		/// <summary>
		/// Propriedade CED_QTDE.
		/// </summary>
        /// 
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Quantidade", VarType.Decimal, -1)]
        [RangesValidator("Apenas número", ValidationDataType.Double, "1", "999999999")]
		public decimal CED_QTDE
		{
			get{return this._CED_QTDE;}
			set{this._CED_QTDE = value;}
		}

        /// <summary>
        /// Returns the live two-slot array. Replacing it with one shorter than two makes the fill
        /// loop in Build(decimal, decimal) throw.
        /// </summary>
        public string [] INSTRUCTION
        {
            get{return _INSTRUCTION;}
            set{_INSTRUCTION = value;}
        }

		/// <summary>
		/// Propriedade CED_INSTRUCT1.
		/// </summary>
        /// 
        [Hidden(true, false, false)]
        [PropertyDetails("1°Instrução", VarType.String, 200)]
        [HiddenDataGrid(true)]
		public string CED_INSTRUCT1
		{
			get{return this._CED_INSTRUCT1;}
			set{this._CED_INSTRUCT1 = value;}
		}

		/// <summary>
		/// Propriedade CED_INSTRUCT2.
		/// </summary>
        /// 
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [PropertyDetails("2°Instrução", VarType.String, 200)]
		public string CED_INSTRUCT2
		{
			get{return this._CED_INSTRUCT2;}
			set{this._CED_INSTRUCT2 = value;}
		}

		/// <summary>
		/// Propriedade NN_ID.
		/// </summary>
		public decimal NN_ID
		{
			// Comes only from the NOSSONUMERO row joined in QUERYBUILD. It is converted without a
			// DBNull check, so a NULL there fails the whole load.
			get{return this._NN_ID;}
			set{this._NN_ID = value;}
		}

		/// <summary>
		/// Propriedade NN_SEQVALUE.
		/// </summary>
		public decimal NN_SEQVALUE
		{
			get{return this._NN_SEQVALUE;}
			set{this._NN_SEQVALUE = value;}
		}

		/// <summary>
		/// Propriedade CED_CC.
		/// </summary>
		public string CED_CC
		{
			get{return this._CED_CC;}
			set{this._CED_CC = value;}
		}

		/// <summary>
		/// Propriedade CED_FIMNOSSONUMERO.
		/// </summary>
		public string CED_FIMNOSSONUMERO
		{
			get{return this._CED_FIMNOSSONUMERO;}
			set{this._CED_FIMNOSSONUMERO = value;}
		}

		/// <summary>
		/// Propriedade CED_ARQUIVOLICENCA.
		/// </summary>
		public string CED_ARQUIVOLICENCA
		{
			get{return this._CED_ARQUIVOLICENCA;}
			set{this._CED_ARQUIVOLICENCA = value;}
		}

		/// <summary>
		/// Propriedade CED_VALORBOLETO.
		/// </summary>
        [PropertyDetails("Valor Taxa Fixa Boleto", VarType.Currency, -1)]
		public decimal CED_VALORBOLETO
		{
			get{return this._CED_VALORBOLETO;}
			set{this._CED_VALORBOLETO = value;}
		}

		/// <summary>
		/// Propriedade CED_BILLETCOMPONENT.
		/// </summary>
		public string CED_BILLETCOMPONENT
		{
			// Read from the CED_BILLETCOMPONENT column of CEDENTE.* in QUERYBUILD. Add and Update
			// never write it.
			get{return this._CED_BILLETCOMPONENT;}
			set{this._CED_BILLETCOMPONENT = value;}
		}

		/// <summary>
		/// Propriedade CED_FATORVCTO.
		/// </summary>
		public decimal CED_FATORVCTO
		{
			// Read-only in practice for the database. Build(decimal, decimal) fills it, but Add
			// and Update do not send it.
			get{return this._CED_FATORVCTO;}
			set{this._CED_FATORVCTO = value;}
		}

        /// <summary>
        /// Propriedade CED_STATUS.
        /// </summary>
        /// 
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string CED_STATUS
        {
            get { return this._CED_STATUS; }
            set { this._CED_STATUS = value; }
        }

        /// <summary>
        /// Propriedade CED_REGDATE.
        /// </summary>
        /// 
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime CED_REGDATE
        {
            get { return this._CED_REGDATE; }
            set { this._CED_REGDATE = value; }
        }

        /// <summary>
        /// Propriedade CED_REGUSER.
        /// </summary>
        /// 
        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 10)]
        public string CED_REGUSER
        {
            get { return this._CED_REGUSER; }
            set { this._CED_REGUSER = value; }
        }

        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [PropertyDetails("URL Logo Boleto", VarType.String, 240)]
        [UniLine]
        public String CED_LOGOURL
        {
            get { return this._CED_LOGOURL; }
            set { this._CED_LOGOURL = value; }
        }

        [Hidden(true, false, false)]
        [RangesValidator("Apenas número", ValidationDataType.Double, "0", "999999999")]
        [PropertyDetails("Multa", VarType.Float, -1)]
        public decimal CED_PENALTYVALUE
        {
            get { return this._CED_PENALTYVALUE; }
            set { this._CED_PENALTYVALUE = value; }
        }

        [Hidden(true, false, false)]
        [PropertyDetails("Tipo de Multa", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.PenaltyTypeCollection", "DESC", "CODE")]
        public decimal CED_PENALTYTYPE
        {
            get { return this._CED_PENALTYTYPE; }
            set { this._CED_PENALTYTYPE = value; }
        }

        [Hidden(true, false, false)]
        [RangesValidator("Apenas número", ValidationDataType.Double, "0", "999999999")]
        [PropertyDetails("Juros", VarType.Float, 5)]
        public decimal CED_INTERESTVALUE
        {
            get { return this._CED_INTERESTVALUE; }
            set { this._CED_INTERESTVALUE = value; }
        }

        [Hidden(true, false, false)]
        [PropertyDetails("Tipo de Juros", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.InterestTypeCollection", "DESC", "CODE")]
        public decimal CED_INTERESTTYPE
        {
            get { return this._CED_INTERESTTYPE; }
            set { this._CED_INTERESTTYPE = value; }
        }

        [Hidden(true, false, false)]
        [PropertyDetails("Contrato - Remessa", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ParticularContractCollection", "DESC", "CODE")]
        [HiddenDataGrid(true)]
        public decimal CED_HASPARTICULARCONTRACT
        {
            get { return this._CED_HASPARTICULARCONTRACT; }
            set { this._CED_HASPARTICULARCONTRACT = value; }
        }

        [HiddenDataGrid(true)]
        [PropertyDetails("Endereço Cedente", VarType.String, 255)]
        [UniLine]
        [Hidden(true, false, false)]
        public string CED_ADDRESS
        {
            get { return this._CED_ADDRESS; }
            set { this._CED_ADDRESS = value; }
        }

        /// <summary>
        /// The four CED_CODPART and CED_PERCPART pairs are loaded by Build(decimal, decimal) and
        /// sent by Add. Update does not send them, so updates leave their stored values unchanged.
        /// </summary>
        public decimal CED_CODPART1
        {
            get { return this._CED_CODPART1; }
            set { this._CED_CODPART1 = value; }
        }

        public decimal CED_CODPART2
        {
            get { return this._CED_CODPART2; }
            set { this._CED_CODPART2 = value; }
        }

        public decimal CED_CODPART3
        {
            get { return this._CED_CODPART3; }
            set { this._CED_CODPART3 = value; }
        }

        public decimal CED_CODPART4
        {
            get { return this._CED_CODPART4; }
            set { this._CED_CODPART4 = value; }
        }

        public decimal CED_PERCPART1
        {
            get { return this._CED_PERCPART1; }
            set { this._CED_PERCPART1 = value; }
        }

        public decimal CED_PERCPART2
        {
            get { return this._CED_PERCPART2; }
            set { this._CED_PERCPART2 = value; }
        }

        public decimal CED_PERCPART3
        {
            get { return this._CED_PERCPART3; }
            set { this._CED_PERCPART3 = value; }
        }

        public decimal CED_PERCPART4
        {
            get { return this._CED_PERCPART4; }
            set { this._CED_PERCPART4 = value; }
        }

		#endregion

		#region HELPER METHODS
		/// <summary>
		/// Métodos que inicia as propriedades da classe.
		/// </summary>
        public void Build(decimal pBk_id, decimal pCed_id, object pCed_desc, object pCed_descshort, object pCed_agency, object pCed_codcedente, object pCed_especie, object pCed_obs01, object pCed_obs02, object pCed_obs03, object pCed_obs04, object pCed_obs05, object pCed_localpgto, object pCed_aceite, object pCed_usobanco, object pCed_carteira, object pCed_qtde, object pCed_instruct1, object pCed_instruct2, object pCed_status, object pCed_regdate, object pCed_reguser, object pCed_cc, object pCed_fimnossonumero, object pCed_arquivolicenca, object pCed_regexnossonumero, object pCed_valorboleto, object pCed_logourl, object pCed_penaltytype, object pCed_penaltyvalue, object pCed_interesttype, object pCed_interestvalue, object pCed_hasparticularcontract, object ced_address)
		{
			// Maps each caller value onto a property. Null or DBNull becomes "" for text, 0 for
			// numbers, 'S' for CED_ACEITE, and the current time for CED_REGDATE. The key values
			// BK_ID and CED_ID are taken as they are.
			this.BK_ID = pBk_id;
			this.CED_ID = pCed_id;
			// Any non-null object is stored as its ToString(). A number passed here becomes its
			// text form, for example 12 becomes "12".
			this.CED_DESC = IsEmptyOrNull(pCed_desc) ? "" : pCed_desc.ToString();
			this.CED_DESCSHORT = IsEmptyOrNull(pCed_descshort) ? "" : pCed_descshort.ToString();
			this.CED_AGENCY = IsEmptyOrNull(pCed_agency) ? "" : pCed_agency.ToString();
			this.CED_CODCEDENTE = IsEmptyOrNull(pCed_codcedente) ? "" : pCed_codcedente.ToString();
			this.CED_ESPECIE = IsEmptyOrNull(pCed_especie) ? "" : pCed_especie.ToString();
			this.CED_OBS01 = IsEmptyOrNull(pCed_obs01) ? "" : pCed_obs01.ToString();
			this.CED_OBS02 = IsEmptyOrNull(pCed_obs02) ? "" : pCed_obs02.ToString();
			this.CED_OBS03 = IsEmptyOrNull(pCed_obs03) ? "" : pCed_obs03.ToString();
			this.CED_OBS04 = IsEmptyOrNull(pCed_obs04) ? "" : pCed_obs04.ToString();
			this.CED_OBS05 = IsEmptyOrNull(pCed_obs05) ? "" : pCed_obs05.ToString();
			this.CED_LOCALPGTO = IsEmptyOrNull(pCed_localpgto) ? "" : pCed_localpgto.ToString();
			// Convert.ToChar accepts a char or a one-character string. A string such as "N" gives
			// 'N', while "" or "NO" throws FormatException, and nothing here catches it.
			this.CED_ACEITE = IsEmptyOrNull(pCed_aceite) ? Convert.ToChar("S") : Convert.ToChar(pCed_aceite);
			this.CED_USOBANCO = IsEmptyOrNull(pCed_usobanco) ? "" : pCed_usobanco.ToString();
			this.CED_CARTEIRA = IsEmptyOrNull(pCed_carteira) ? "" : pCed_carteira.ToString();
			// Convert.ToDecimal accepts numbers and numeric strings. For example, "15" gives 15,
			// and a non-numeric string throws.
			this.CED_QTDE = IsEmptyOrNull(pCed_qtde) ? 0 : Convert.ToDecimal(pCed_qtde);
			this.CED_INSTRUCT1 = IsEmptyOrNull(pCed_instruct1) ? "" : pCed_instruct1.ToString();
			this.CED_INSTRUCT2 = IsEmptyOrNull(pCed_instruct2) ? "" : pCed_instruct2.ToString();
			this.CED_STATUS = IsEmptyOrNull(pCed_status) ? "" : pCed_status.ToString();
			// A missing registration date becomes the moment Build runs, so two builds of the same
			// data can differ in CED_REGDATE.
			this.CED_REGDATE = IsEmptyOrNull(pCed_regdate) ? DateTime.Now : Convert.ToDateTime(pCed_regdate);
			this.CED_REGUSER = IsEmptyOrNull(pCed_reguser) ? "" : pCed_reguser.ToString();
			this.CED_CC = IsEmptyOrNull(pCed_cc) ? "" : pCed_cc.ToString();
			this.CED_FIMNOSSONUMERO = IsEmptyOrNull(pCed_fimnossonumero) ? "" : pCed_fimnossonumero.ToString();
			this.CED_ARQUIVOLICENCA = IsEmptyOrNull(pCed_arquivolicenca) ? "" : pCed_arquivolicenca.ToString();
			this.CED_REGEXNOSSONUMERO = IsEmptyOrNull(pCed_regexnossonumero) ? "" : pCed_regexnossonumero.ToString();
			this.CED_VALORBOLETO = IsEmptyOrNull(pCed_valorboleto) ? 0 : Convert.ToDecimal(pCed_valorboleto);
			this.CED_LOGOURL = IsEmptyOrNull(pCed_logourl) ? "" : pCed_logourl.ToString();
			this.CED_PENALTYTYPE = IsEmptyOrNull(pCed_penaltytype) ? 0 : Convert.ToDecimal(pCed_penaltytype);
            this.CED_PENALTYVALUE = IsEmptyOrNull(pCed_penaltyvalue) ? 0 : Convert.ToDecimal(pCed_penaltyvalue);
            this.CED_INTERESTTYPE = IsEmptyOrNull(pCed_interesttype) ? 0 : Convert.ToDecimal(pCed_interesttype);
            this.CED_INTERESTVALUE = IsEmptyOrNull(pCed_interestvalue) ? 0 : Convert.ToDecimal(pCed_interestvalue);
            this.CED_HASPARTICULARCONTRACT = IsEmptyOrNull(pCed_hasparticularcontract) ? 0 : Convert.ToDecimal(pCed_hasparticularcontract);
            this.CED_ADDRESS = IsEmptyOrNull(ced_address) ? "" : ced_address.ToString();

			// Passes the raw arguments, not the converted property values, so Row receives nulls
			// and DBNull where the properties got defaults. The 34 values follow the QUERYCEDENTE
			// column order, and inserting or reordering an argument must keep the two lists
			// aligned.
			this.BuildRow(this.Row, new object[] {
													 pBk_id,
													 pCed_id,
													 pCed_desc,
													 pCed_descshort,
													 pCed_agency,
													 pCed_codcedente,
													 pCed_especie,
													 pCed_obs01,
													 pCed_obs02,
													 pCed_obs03,
													 pCed_obs04,
													 pCed_obs05,
													 pCed_localpgto,
													 pCed_aceite,
													 pCed_usobanco,
													 pCed_carteira,
													 pCed_qtde,
													 pCed_instruct1,
													 pCed_instruct2,
													 pCed_status,
													 pCed_regdate,
													 pCed_reguser,
													 pCed_cc,
													 pCed_fimnossonumero,
													 pCed_arquivolicenca,
													 pCed_regexnossonumero,
													 pCed_valorboleto,
                                                     pCed_logourl,
                                                     pCed_penaltytype,
                                                     pCed_penaltyvalue,
                                                     pCed_interesttype,
                                                     pCed_interestvalue,
                                                     pCed_hasparticularcontract,
                                                     ced_address
												 });
		}
		
		/// <summary>
		/// Método que verifica se o campo é NULO, no Banco de Dados
		/// </summary>
		/// <param name="pValueToCompare">objeto</param>
		/// <returns>bool</returns>
		private bool IsEmptyOrNull(object pValueToCompare)
		{
			// Compares references to DBNull.Value and null only. An empty string returns false, so
			// callers pass "" through unchanged instead of taking the default.
			return (pValueToCompare == DBNull.Value || pValueToCompare == null);

		}
        /// <summary>
        /// Método que Inicia as propriedades da classe.
        /// </summary>
        protected void Build(decimal pBankID, decimal pCedID)
        {

            // Loads the issuer through QUERYBUILD, which joins CEDENTE to NOSSONUMERO on bank and
            // wallet and keeps only rows where both the issuer and its number sequence have status
            // 'A'. An inactive issuer, or one with no active sequence for its wallet, therefore
            // yields no row, and every property keeps its default. When the query matches more
            // than one row, only the one returned by ReturnDataRow is used. Any failure, including
            // a missing column, is rethrown wrapped in CYREVIAException.
            try
            {
                // Copied so the appended issuer filter does not change the constant.
                string lStrQuery = QUERYBUILD;
                // An issuer id of 0 means "any issuer of this bank". For example, Build(3, 0) runs
                // QUERYBUILD as written, while Build(3, 7) adds the CED_ID condition after the
                // status check on NOSSONUMERO.
                if (pCedID != 0) lStrQuery += " AND CEDENTE.CED_ID = >>CED_ID ";
                SelectCommand lSelCmd = new SelectCommand(lStrQuery);
                lSelCmd.Fields.Add("BK_ID", pBankID);
                // The field is added only in the branch that also adds its >>CED_ID marker, so
                // text and parameters stay matched.
                if (pCedID != 0) lSelCmd.Fields.Add("CED_ID", pCedID, ItemType.String);
                // The row is kept in the inherited Row property, and every later read in this
                // method indexes that stored row.
                Row = lSelCmd.ReturnDataRow(DataBase.Instance.CreateDatabase());

                // With no match, nothing below runs. Properties keep their earlier values, which
                // are defaults on a freshly constructed object.
                if (Row != null)
                {
                    // String columns are read with ToString(), so NULL becomes "" through DBNull.
                    // Numeric columns either check for DBNull first or are converted directly and
                    // then throw on NULL, as BK_ID, CED_ID, NN_ID and NN_SEQVALUE do.
                    this.BK_ID = Convert.ToDecimal(Row["BK_ID"]);
                    this._CED_BILLETCOMPONENT = Row["CED_BILLETCOMPONENT"].ToString();
                    this.CED_ID = Convert.ToDecimal(Row["CED_ID"]);
                    // The description goes into both DESCRIPTION and CED_DESC.
                    this._DESCRIPTION = Row["CED_DESC"].ToString();
                    this._CED_DESC = Row["CED_DESC"].ToString();
                    this._CED_STATUS = Row["CED_STATUS"].ToString();
                    this._CED_REGUSER = Row["CED_REGUSER"].ToString();
                    if (Row["CED_REGDATE"] != DBNull.Value) this._CED_REGDATE = Convert.ToDateTime(Row["CED_REGDATE"]);
                    // Columns such as CED_DOCNUMBER, DT_ID and CED_FATORVCTO are not in
                    // QUERYCEDENTE. They can only be present here because QUERYBUILD selects
                    // CEDENTE.*.
                    this._CED_DOCNUMBER = Row["CED_DOCNUMBER"].ToString();
                    this._DT_ID = Row["DT_ID"] != DBNull.Value ? Convert.ToDecimal(Row["DT_ID"]) : 0;
                    this._CED_DESCSHORT = Row["CED_DESCSHORT"].ToString();
                    this._CED_AGENCY = Row["CED_AGENCY"].ToString();
                    this.CED_BILLETCOMPONENT = Row["CED_BILLETCOMPONENT"].ToString();
                    this._CED_CODCEDENTE = Row["CED_CODCEDENTE"].ToString();
                    this._CED_ESPECIE = Row["CED_ESPECIE"].ToString();
                    this._CED_LOCALPGTO = Row["CED_LOCALPGTO"].ToString();
                    // A NULL CED_ACEITE makes Convert.ToChar throw, and the catch at the end turns
                    // that into the wrapped build error.
                    this._CED_ACEITE = Convert.ToChar(Row["CED_ACEITE"]);
                    this._CED_USOBANCO = Row["CED_USOBANCO"].ToString();
                    this._CED_CARTEIRA = Row["CED_CARTEIRA"].ToString();
                    // These two values come from the joined NOSSONUMERO row, not from CEDENTE.
                    this._NN_ID = Convert.ToDecimal(Row["NN_ID"]);
                    this._NN_SEQVALUE = Convert.ToDecimal(Row["NN_SEQVALUE"]);
                    this._CED_CC = Row["CED_CC"].ToString();
                    this._CED_FIMNOSSONUMERO = Row["CED_FIMNOSSONUMERO"].ToString();
                    this._CED_ARQUIVOLICENCA = Row["CED_ARQUIVOLICENCA"].ToString();
                    this._CED_REGEXNOSSONUMERO = Row["CED_REGEXNOSSONUMERO"].ToString();
                    this._CED_LOGOURL = Row["CED_LOGOURL"].ToString();

                    // Optional numeric columns fall back to 0 when NULL, so 0 cannot be told apart
                    // from a missing value afterward.
                    this._CED_QTDE = Row["CED_QTDE"] != DBNull.Value ? Convert.ToDecimal(Row["CED_QTDE"]) : 0;
                    this._CED_VALORBOLETO = Row["CED_VALORBOLETO"] != DBNull.Value ? Convert.ToDecimal(Row["CED_VALORBOLETO"]) : 0;
                    this._CED_FATORVCTO = Row["CED_FATORVCTO"] != DBNull.Value ? Convert.ToDecimal(Row["CED_FATORVCTO"]) : 0;

                    this._CED_PENALTYTYPE = (Row["CED_PENALTYTYPE"] != DBNull.Value ? Convert.ToDecimal(Row["CED_PENALTYTYPE"]) : 0);
                    this._CED_PENALTYVALUE = (Row["CED_PENALTYVALUE"] != DBNull.Value ? Convert.ToDecimal(Row["CED_PENALTYVALUE"]) : 0);
                    this._CED_INTERESTTYPE = (Row["CED_INTERESTTYPE"] != DBNull.Value ? Convert.ToDecimal(Row["CED_INTERESTTYPE"]) : 0);
                    this._CED_INTERESTVALUE = (Row["CED_INTERESTVALUE"] != DBNull.Value ? Convert.ToDecimal(Row["CED_INTERESTVALUE"]) : 0);
                    this._CED_HASPARTICULARCONTRACT = (Row["CED_HASPARTICULARCONTRACT"] != DBNull.Value ? Convert.ToDecimal(Row["CED_HASPARTICULARCONTRACT"]) : 0);


                    // Fills CED_OBS0 from CED_OBS01 to CED_OBS04, so i = 1 goes to index 0. The
                    // array has four slots, and CED_OBS05 is not copied into it. The separate
                    // CED_OBS01 to CED_OBS05 properties are set just after.
                    for (int i = 1; i < 5; i++)
                        _CED_OBS0[i - 1] = Row["CED_OBS0" + i.ToString()].ToString();
                    this._CED_OBS01 = Row["CED_OBS01"].ToString();
                    this._CED_OBS02 = Row["CED_OBS02"].ToString();
                    this._CED_OBS03 = Row["CED_OBS03"].ToString();
                    this._CED_OBS04 = Row["CED_OBS04"].ToString();
                    this._CED_OBS05 = Row["CED_OBS05"].ToString();

                    // Fills INSTRUCTION from CED_INSTRUCT1 and CED_INSTRUCT2 at indexes 0 and 1.
                    // CED_INSTRUCT1 and CED_INSTRUCT2 themselves are set just after.
                    for (int i = 1; i < 3; i++)
                        _INSTRUCTION[i - 1] = Row["CED_INSTRUCT" + i.ToString()].ToString();
                    this._CED_INSTRUCT1 = Row["CED_INSTRUCT1"].ToString();
                    this._CED_INSTRUCT2 = Row["CED_INSTRUCT2"].ToString();

                    this._CED_ADDRESS = Row["CED_ADDRESS"].ToString();

                    // Participant codes and percentages load as four fixed pairs. A NULL column
                    // gives 0 for that slot.
                    this.CED_CODPART1 = Row["CED_CODPART1"] != DBNull.Value ? Convert.ToDecimal(Row["CED_CODPART1"]) : 0;
                    this.CED_CODPART2 = Row["CED_CODPART2"] != DBNull.Value ? Convert.ToDecimal(Row["CED_CODPART2"]) : 0;
                    this.CED_CODPART3 = Row["CED_CODPART3"] != DBNull.Value ? Convert.ToDecimal(Row["CED_CODPART3"]) : 0;
                    this.CED_CODPART4 = Row["CED_CODPART4"] != DBNull.Value ? Convert.ToDecimal(Row["CED_CODPART4"]) : 0;

                    this.CED_PERCPART1 = Row["CED_PERCPART1"] != DBNull.Value ? Convert.ToDecimal(Row["CED_PERCPART1"]) : 0;
                    this.CED_PERCPART2 = Row["CED_PERCPART2"] != DBNull.Value ? Convert.ToDecimal(Row["CED_PERCPART2"]) : 0;
                    this.CED_PERCPART3 = Row["CED_PERCPART3"] != DBNull.Value ? Convert.ToDecimal(Row["CED_PERCPART3"]) : 0;
                    this.CED_PERCPART4 = Row["CED_PERCPART4"] != DBNull.Value ? Convert.ToDecimal(Row["CED_PERCPART4"]) : 0;                    
                }
            }
            catch (Exception pException) { throw new CYREVIAException("Erro ao construir um Boleto", pException); }
        }

        /// <summary>
		/// Método de inserção de Dados no Banco.
		/// </summary>
		public void Add()
		{
			try
			{
                // Overwrites any CED_ID the caller set with the value from DataBase.Max.NextValue
                // for CEDENTE.CED_ID. After Add, this object holds the new id, which Update then
                // needs.
                this.CED_ID = DataBase.Max.NextValue("CEDENTE", "CED_ID");
                // The field names added below become the inserted columns.
                InsertCommand lCommand = new InsertCommand("CEDENTE");
                lCommand.Fields.Add("BK_ID", BK_ID);
				lCommand.Fields.Add("CED_ID", CED_ID);
				lCommand.Fields.Add("CED_DESC", CED_DESC, ItemType.String);
				lCommand.Fields.Add("CED_DESCSHORT", CED_DESCSHORT , ItemType.String);
                lCommand.Fields.Add("CED_AGENCY", CED_AGENCY, ItemType.String);
                lCommand.Fields.Add("CED_CODCEDENTE", CED_CODCEDENTE, ItemType.String);
                lCommand.Fields.Add("CED_ESPECIE", CED_ESPECIE, ItemType.String);
                lCommand.Fields.Add("CED_OBS01", CED_OBS01, ItemType.String);
                lCommand.Fields.Add("CED_OBS02", CED_OBS02, ItemType.String);
                lCommand.Fields.Add("CED_OBS03", CED_OBS03, ItemType.String);
                lCommand.Fields.Add("CED_OBS04", CED_OBS04, ItemType.String);
                lCommand.Fields.Add("CED_OBS05", CED_OBS05, ItemType.String);
                lCommand.Fields.Add("CED_LOCALPGTO", CED_LOCALPGTO, ItemType.String);
				// CED_ACEITE is a char but is sent as ItemType.String, like the other text
				// columns.
				lCommand.Fields.Add("CED_ACEITE", CED_ACEITE , ItemType.String);
                lCommand.Fields.Add("CED_USOBANCO", CED_USOBANCO, ItemType.String);
                lCommand.Fields.Add("CED_CARTEIRA", CED_CARTEIRA, ItemType.String);
				lCommand.Fields.Add("CED_QTDE", CED_QTDE);
                lCommand.Fields.Add("CED_INSTRUCT1", CED_INSTRUCT1, ItemType.String);
                lCommand.Fields.Add("CED_INSTRUCT2", CED_INSTRUCT2, ItemType.String);
                lCommand.Fields.Add("CED_STATUS", CED_STATUS, ItemType.String);
				lCommand.Fields.Add("CED_REGDATE", CED_REGDATE, ItemType.Date);
                lCommand.Fields.Add("CED_REGUSER", CED_REGUSER, ItemType.String);               
                lCommand.Fields.Add("CED_LOGOURL", CED_LOGOURL, ItemType.String);
                lCommand.Fields.Add("CED_PENALTYTYPE", CED_PENALTYTYPE );
                lCommand.Fields.Add("CED_PENALTYVALUE", CED_PENALTYVALUE );
                lCommand.Fields.Add("CED_INTERESTTYPE", CED_INTERESTTYPE );
                lCommand.Fields.Add("CED_INTERESTVALUE", CED_INTERESTVALUE );
                lCommand.Fields.Add("CED_HASPARTICULARCONTRACT", CED_HASPARTICULARCONTRACT );

                lCommand.Fields.Add("CED_ADDRESS", CED_ADDRESS, ItemType.String);

                // Participant pairs are inserted here but not updated later, so their values are
                // fixed at insert time unless changed elsewhere.
                lCommand.Fields.Add("CED_CODPART1 ", CED_CODPART1);
                lCommand.Fields.Add("CED_CODPART2 ", CED_CODPART2);
                lCommand.Fields.Add("CED_CODPART3 ", CED_CODPART3);
                lCommand.Fields.Add("CED_CODPART4 ", CED_CODPART4);

                lCommand.Fields.Add("CED_PERCPART1 ", CED_PERCPART1);
                lCommand.Fields.Add("CED_PERCPART2 ", CED_PERCPART2);
                lCommand.Fields.Add("CED_PERCPART3 ", CED_PERCPART3);
                lCommand.Fields.Add("CED_PERCPART4 ", CED_PERCPART4);
                // CED_VALORBOLETO is added after the participant fields. Its position in the list
                // does not change which column it fills, since each field is named.
                lCommand.Fields.Add("CED_VALORBOLETO", CED_VALORBOLETO);

                // Any database error, such as a duplicate key, is caught below and rethrown
                // wrapped in CYREVIAException with the original as inner exception.
                lCommand.Execute(DataBase.Instance.CreateDatabase(), false);

            }
			catch (Exception pException) { throw new CYREVIAException("Erro ao inserir um Cedente", pException); }
		}

		/// <summary>
		/// Método de atualização de Dados no Banco.
		/// </summary>
		public void Update()
		{
			try
			{
                // Sets the listed columns only. BK_ID and CED_ID are used as the condition, and
                // the participant columns, CED_CC and the sequence fields are left as stored.
                UpdateCommand lCommand = new UpdateCommand("CEDENTE");
				lCommand.Fields.Add("CED_DESC", CED_DESC, ItemType.String);
				lCommand.Fields.Add("CED_DESCSHORT", CED_DESCSHORT , ItemType.String);
                lCommand.Fields.Add("CED_AGENCY", CED_AGENCY, ItemType.String);
                lCommand.Fields.Add("CED_CODCEDENTE", CED_CODCEDENTE, ItemType.String);
                lCommand.Fields.Add("CED_ESPECIE", CED_ESPECIE, ItemType.String);
                lCommand.Fields.Add("CED_OBS01", CED_OBS01, ItemType.String);
                lCommand.Fields.Add("CED_OBS02", CED_OBS02, ItemType.String);
                lCommand.Fields.Add("CED_OBS03", CED_OBS03, ItemType.String);
                lCommand.Fields.Add("CED_OBS04", CED_OBS04, ItemType.String);
                lCommand.Fields.Add("CED_OBS05", CED_OBS05, ItemType.String);
                lCommand.Fields.Add("CED_LOCALPGTO", CED_LOCALPGTO, ItemType.String);
				lCommand.Fields.Add("CED_ACEITE", CED_ACEITE , ItemType.String);
                lCommand.Fields.Add("CED_USOBANCO", CED_USOBANCO, ItemType.String);
                lCommand.Fields.Add("CED_CARTEIRA", CED_CARTEIRA, ItemType.String);
				lCommand.Fields.Add("CED_QTDE", CED_QTDE);
                lCommand.Fields.Add("CED_INSTRUCT1", CED_INSTRUCT1, ItemType.String);
                lCommand.Fields.Add("CED_INSTRUCT2", CED_INSTRUCT2, ItemType.String);
                lCommand.Fields.Add("CED_STATUS", CED_STATUS, ItemType.String);
				lCommand.Fields.Add("CED_REGDATE", CED_REGDATE, ItemType.Date);
                lCommand.Fields.Add("CED_REGUSER", CED_REGUSER, ItemType.String);
                lCommand.Fields.Add("CED_LOGOURL", CED_LOGOURL, ItemType.String);
                lCommand.Fields.Add("CED_PENALTYTYPE", CED_PENALTYTYPE);
                lCommand.Fields.Add("CED_PENALTYVALUE", CED_PENALTYVALUE);
                lCommand.Fields.Add("CED_INTERESTTYPE", CED_INTERESTTYPE);
                lCommand.Fields.Add("CED_INTERESTVALUE", CED_INTERESTVALUE);
                lCommand.Fields.Add("CED_HASPARTICULARCONTRACT", CED_HASPARTICULARCONTRACT);

                lCommand.Fields.Add("CED_ADDRESS", CED_ADDRESS, ItemType.String);

                // Sent last among the updated columns. Like every field here, it writes the
                // current property value, even when that value is a default 0 or "".
                lCommand.Fields.Add("CED_VALORBOLETO", CED_VALORBOLETO);

                // The key values must already be loaded, by a Build, a constructor or Add. With
                // BK_ID and CED_ID still at 0, the WHERE clause only matches a row stored with
                // those keys.
                lCommand.Conditions.Add("BK_ID", BK_ID);
				lCommand.Conditions.Add("CED_ID", CED_ID);
                
				// The <<BK_ID and <<CED_ID markers pair by name with the two Conditions entries
				// above.
				lCommand.Condition = "WHERE BK_ID = <<BK_ID and CED_ID = <<CED_ID";
				
				lCommand.Execute(DataBase.Instance.CreateDatabase(), false);
			}
			catch (Exception pException) { throw new CYREVIAException("Erro ao atualizar um Cedente", pException); }		
		
		} 

        /// <summary>
        /// Reads issuers through a query dictionary on a connection chosen by pConnInfo, taking the
        /// bank and issuer ids from pFieldCedente. It returns the rows as a DataTable in
        /// ReturnObject.
        /// </summary>
        public static OperationResult ReturnCedente(DataFieldCollection pFieldCedente, ConnectionInfo pConnInfo)
        {
            SqlQuery lSqlQry;
            CYREVIA.Framework.DataBase.DataBase lDatBas;
            OperationResult lOpeRes = new OperationResult();

            try
            {
                // Unlike the other methods, this builds the database from DataObjects.Instance
                // with the caller's connection info rather than DataBase.Instance.
                lDatBas = DataObjects.Instance.CreateDatabase(pConnInfo);
                lSqlQry = new SqlQuery(lDatBas, QueryDictionaries.CedenteQd.qReturnCedente);
                lSqlQry.AddParameter(TableDefinitions.CedenteTd._BK_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._BK_ID]);
                lSqlQry.AddParameter(TableDefinitions.CedenteTd._CED_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._CED_ID]);
                // The success path returns here with ReturnObject set and no exception recorded.
                lOpeRes.ReturnObject = lSqlQry.ExecuteDataTable();
                return lOpeRes;
            }
            catch (Exception pException)
            {
                // Failures are not rethrown. The caller gets an OperationResult whose ReturnObject
                // was never set and whose OperationException wraps the error, and must check it.
                lOpeRes.OperationException = new SerializableException(pException);
            }            
            // Reached only after a caught exception.
            return lOpeRes;
        }

        /// <summary>
        /// Lists active issuers across every bank, since there is no BK_ID filter. Each row carries
        /// only CED_ID and CED_DESCSHORT.
        /// </summary>
        public OperationResult GetListCedentes()
        {
            OperationResult lOpeRes = null;
            try
            {
                lOpeRes = new OperationResult();
                // Rows are ordered by short description so a list built from them reads
                // alphabetically. Issuers with the same short description come back in whatever
                // order the database chooses.
                SelectCommand lComm = new SelectCommand(@"SELECT CED_ID,
                                                               CED_DESCSHORT
                                                          FROM CEDENTE 
                                                         WHERE CED_STATUS = 'A' 
                                                         ORDER BY CED_DESCSHORT");
                // The shape of the returned object is whatever ReturnData produces for this
                // SELECT, and it is stored untyped in ReturnObject.
                lOpeRes.ReturnObject = lComm.ReturnData(DataBase.Instance.CreateDatabase());
                return lOpeRes;
            }
            catch (Exception pException)
            {
                // As in ReturnCedente, errors are captured in OperationException instead of being
                // thrown, so callers must inspect the result.
                lOpeRes.OperationException = new SerializableException(pException);
            }
            return lOpeRes;
        }
		#endregion
	}
}
