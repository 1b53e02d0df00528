/*
 * Maps rows of two tables, CARDSTOCK and CARDSXRECHARGEINFO, to objects that the framework's
 * Base.Object machinery can describe through attributes. Values come in through the parameter
 * constructor or Build, which set both the properties and the base Row, or through a lookup
 * constructor that fills the object from a database row via ReflectRow. Add, Update and the static
 * UpdateLastRegistry build framework commands from the current property values and run them
 * against a fresh object from DataBase.Instance.CreateDatabase(). Before inserting,
 * Cardsxrechargeinfo.Add takes its CRI_SEQ from DataBase.Max.NextValue, scoped to one card's key.
 * UpdateLastRegistry stamps an end date on that card's rows whose end date is still null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    #region Card Stock

    /// <summary>
    /// Descrição para Cardstock 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Cardstock ")]
    public sealed class CardStock : Base.Object
    {
   	 #region querys

     /// <summary>
     /// Used by CheckCardStock; it filters on design and series only, so ISS_ID plays no part in
     /// the match. The &gt;&gt; placeholders are bound by the names passed to Command.Fields.Add.
     /// </summary>
     private const string QUERYCHECKCARDSTOK = @"SELECT ISS_ID, CD_ID, CRD_SNR, CRD_INTSNR FROM CARDSTOCK
     WHERE CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

     /// <summary>
     /// Used by the CRD_INTSNR constructor to read the full row; the column order here matches the
     /// value order that Build passes to BuildRow.
     /// </summary>
     private const string QUERYCARDSTOCK = @"SELECT ISS_ID, CD_ID, CRD_SNR, CRD_INTSNR, CRDSTK_STATUS, CRDSTK_REGDATE, CRDSTK_REGUSER FROM CARDSTOCK
     WHERE CRD_INTSNR = >>CRD_INTSNR";


   	 #endregion


	 #region Campos Privados da Tabela 

     /// <summary>
     /// Backing fields, one per CARDSTOCK column; unset decimals stay 0, strings null and the
     /// DateTime DateTime.MinValue.
     /// </summary>
     decimal _ISS_ID;
     decimal _CD_ID;
     decimal _CRD_SNR;
     decimal _CRD_INTSNR;
     string  _CRDSTK_STATUS;
     DateTime  _CRDSTK_REGDATE;
     string  _CRDSTK_REGUSER;

	 #endregion

       
	#region Campos Publicos da Tabela 
     /// <summary>
     /// Filled only when CD_DESC or ISS_DESC is read; each read overwrites the stored value.
     /// </summary>
     string _CD_DESC;
     string _ISS_DESC;
	 #endregion
             
        #region BUILD
		/// <summary>
		/// Construtor da Tabela com parametro
		/// </summary>
        public CardStock(decimal pIss_id,decimal pCd_id,decimal pCrd_snr,decimal pCrd_intsnr,string pCrdstk_status,DateTime pCrdstk_regdate,string pCrdstk_reguser)
        {
            // Going through Build fills both the properties and the base Row, so the two stay in
            // step.
            Build(pIss_id,pCd_id,pCrd_snr,pCrd_intsnr,pCrdstk_status,pCrdstk_regdate,pCrdstk_reguser);               
        }


		/// <summary>
		/// Construtor da Tabela
		/// </summary>
		public CardStock()
		{
		}

        /// <summary>
        /// Looks the card up by internal serial; when no row matches, the object keeps its default
        /// values instead of throwing.
        /// </summary>
        public CardStock(decimal pCrd_intsnr)
        {
            CYREVIA.Framework.DataBase.SelectCommand Command = new CYREVIA.Framework.DataBase.SelectCommand(QUERYCARDSTOCK);
            // The key "CRD_INTSNR" must equal the >>CRD_INTSNR placeholder in QUERYCARDSTOCK.
            Command.Fields.Add("CRD_INTSNR", pCrd_intsnr);

            // Only a non-null row is reflected into the properties; if several rows match, the
            // framework's ReturnDataRow decides which one is used.
            DataRow row = Command.ReturnDataRow(DataBase.Instance.CreateDatabase());
            if (row != null)
                ReflectRow(row);

        }
        /// <summary>
		/// Construtor da base 
		/// </summary>
		public void Build(decimal pIss_id,decimal pCd_id,decimal pCrd_snr,decimal pCrd_intsnr,string pCrdstk_status,DateTime pCrdstk_regdate,string pCrdstk_reguser)
		{
			        // Properties are set first, then BuildRow receives the same seven values in
			        // the same order, so a new column must be added in both places.
			        ISS_ID = pIss_id;
			        CD_ID = pCd_id;
		            CRD_SNR = pCrd_snr;
		            CRD_INTSNR = pCrd_intsnr;
		            CRDSTK_STATUS = pCrdstk_status;
		            CRDSTK_REGDATE = pCrdstk_regdate;
		            CRDSTK_REGUSER = pCrdstk_reguser;
            BuildRow(Row,new object[]{ pIss_id,pCd_id,pCrd_snr,pCrd_intsnr,pCrdstk_status,pCrdstk_regdate,pCrdstk_reguser});
		}

		/// <summary>
		/// Persiste os dados da tabela CARDSTOCK
		/// </summary>
		public  void Add()
		{
            try
            {

                // Every column is written from the current properties, so they must be set
                // beforehand; an untouched CRDSTK_REGDATE would be inserted as DateTime.MinValue.
                InsertCommand Command = new InsertCommand("CARDSTOCK");
                Command.Fields.Add("ISS_ID", this.ISS_ID,ItemType.Number);
				Command.Fields.Add("CD_ID", this.CD_ID, ItemType.Number);
				Command.Fields.Add("CRD_SNR", this.CRD_SNR, ItemType.Number);
				Command.Fields.Add("CRD_INTSNR", this.CRD_INTSNR, ItemType.Number);
				Command.Fields.Add("CRDSTK_STATUS", this.CRDSTK_STATUS, ItemType.String);
				Command.Fields.Add("CRDSTK_REGDATE", this.CRDSTK_REGDATE, ItemType.Date);
				Command.Fields.Add("CRDSTK_REGUSER", this.CRDSTK_REGUSER, ItemType.String);
				// Runs the insert on a newly created database object, not on a connection shared
				// with other calls.
				Command.Execute(DataBase.Instance.CreateDatabase ());
			}
			catch (Exception ex)
			{
				// Any failure, including connection and constraint errors, is wrapped so callers
				// only need to catch CYREVIAException; the original error stays available as the
				// inner exception.
				throw new CYREVIAException("Erro ao inserir", ex);
			}
		}

        /// <summary>
        /// Atualiza o status do registro (CRDSTK_STATUS) para 'V'
        /// </summary>
        public void Update()
        {

            try
            {
                // Changes nothing but CRDSTK_STATUS; all other properties are ignored. Every row
                // whose CRD_INTSNR equals this object's value is affected.
                UpdateCommand Command = new UpdateCommand("CARDSTOCK");

                // The value is the char 'V', passed with ItemType.String.
                Command.Fields.Add("CRDSTK_STATUS", 'V', ItemType.String);

                // Update conditions use the << placeholder form, bound through Command.Conditions
                // by the same name.
                Command.Condition = " where CRD_INTSNR = <<CRD_INTSNR";
                Command.Conditions.Add("CRD_INTSNR", CRD_INTSNR, ItemType.Number);

                Command.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao Atualizar", ex);
            }

        }

        /// <summary>
        /// Verifica se um registro de um determinado tipo(CD_ID) com uma determinada serie (CRD_SNR) já existe
        /// </summary>
        /// <param name="pCd_Id">Tipo</param>
        /// <param name="pCrd_Snr">Serie</param>
        public bool CheckCardStock(decimal pCd_Id, decimal pCrd_Snr)
        {

            // Returns true when a row exists for that design and series. For example, design 3
            // with series 100 already stored under issuer 1 also gives true when checking for
            // issuer 2.
            SelectCommand Command = new SelectCommand(QUERYCHECKCARDSTOK);
            Command.Fields.Add("CD_ID", pCd_Id);
            Command.Fields.Add("CRD_SNR", pCrd_Snr);
            DataRow row = Command.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Only whether a row came back counts; its column values are not read.
            if (row == null)
                return false;
            else
                return true;

        }

            #endregion
           
        #region SETTERS & GETTERS

        /// <summary>
        /// The properties below are plain wrappers over the backing fields; the attributes carry
        /// metadata for the framework's descriptive layer.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal ISS_ID
		{
			get
			{
				return _ISS_ID;
			}
			set
			{
				_ISS_ID = value;
			}
		}


		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal CD_ID
		{
			get
			{
				return _CD_ID;
			}
			set
			{
				_CD_ID = value;
			}
		}


		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal CRD_SNR
		{
			get
			{
				return _CRD_SNR;
			}
			set
			{
				_CRD_SNR = value;
			}
		}


		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal CRD_INTSNR
		{
			get
			{
				return _CRD_INTSNR;
			}
			set
			{
				_CRD_INTSNR = value;
			}
		}


        /// <summary>
        /// Status has length 1 and is shown as a combo box sourced from the named collection class,
        /// with its DESC and CODE members passed along.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1,InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string CRDSTK_STATUS
		{
			get
			{
				return _CRDSTK_STATUS;
			}
			set
			{
				_CRDSTK_STATUS = value;
			}
		}


        /// <summary>
        /// Registration date and user carry DefaultValue tokens and Hidden flags that the framework
        /// interprets.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime CRDSTK_REGDATE
		{
			get
			{
				return _CRDSTK_REGDATE;
			}
			set
			{
				_CRDSTK_REGDATE = value;
			}
		}
        
        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string CRDSTK_REGUSER
		{
			get
			{
				return _CRDSTK_REGUSER;
			}
			set
			{
				_CRDSTK_REGUSER = value;
			}
		}

        /// <summary>
        /// Read-only; each read builds a CardDesign from the current CD_ID, so it reflects CD_ID at
        /// read time and repeats the lookup on every access.
        /// </summary>
        public string CD_DESC
        {   
            get
            {
                CardDesign card = new CardDesign(CD_ID);
                _CD_DESC = card.CD_DESC;
                return _CD_DESC;
            }

        }

        /// <summary>
        /// Same pattern as CD_DESC: a new Issuer is built from ISS_ID on every read, and
        /// ISS_DESCSHORT is returned.
        /// </summary>
        public string ISS_DESC
        {
            get
            {
                Issuer issuer = new Issuer(ISS_ID);
                _ISS_DESC = issuer.ISS_DESCSHORT;
                return _ISS_DESC;
            }

        }

		#endregion
    }

    #endregion

     #region Cardsxrechargeinfo

    /// <summary>
    /// Descrição para Cardsxrechargeinfo 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Cardsxrechargeinfo ")]
    public sealed class Cardsxrechargeinfo : Base.Object
    {
        #region SelectType
        /// <summary>
        /// Card_History is the only member; it pairs with the card history query below.
        /// </summary>
        public enum SelectType
        {
            Card_History
        }
        #endregion


        #region Querys

        /// <summary>
        /// Text identical to QUERY_Card_History; returns one card's begin and end dates and RI_ID,
        /// ordered by CRI_SEQ.
        /// </summary>
        public const string CONST_Card_History = @"SELECT CRI_DT_BEGIN, CRI_DT_END, RI_ID FROM CARDSXRECHARGEINFO
     WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR ORDER BY CRI_SEQ";

        private const string QUERY_Card_History = @"SELECT CRI_DT_BEGIN, CRI_DT_END, RI_ID FROM CARDSXRECHARGEINFO
     WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR ORDER BY CRI_SEQ";

        #endregion

        #region Campos Privados da Tabela

        /// <summary>
        /// Backing fields for CARDSXRECHARGEINFO; CRI_DT_END holds DateTime.MinValue when the
        /// stored end date is DBNull.
        /// </summary>
        decimal _CRI_SEQ;
        decimal _ISS_ID;
        decimal _CD_ID;
        decimal _CRD_SNR;
        decimal _RI_ID;
        DateTime _CRI_DT_BEGIN;
        DateTime _CRI_DT_END;
        DateTime _CRI_REGDATE;
        string _CRI_REGUSER;

        #endregion

        #region BUILD

        /// <summary>
        /// Construtor da Tabela com parametro
        /// </summary>
        public Cardsxrechargeinfo(decimal pCri_seq, decimal pIss_id, decimal pCd_id, decimal pCrd_snr, decimal pRi_id, DateTime pCri_dt_begin, object pCri_dt_end, DateTime pCri_regdate, string pCri_reguser)
        {
            // The end date arrives as object so that a DBNull from a data row can be passed
            // straight through.
            Build(pCri_seq, pIss_id, pCd_id, pCrd_snr, pRi_id, pCri_dt_begin, pCri_dt_end, pCri_regdate, pCri_reguser);
        }


        /// <summary>
        /// Construtor da Tabela
        /// </summary>
        public Cardsxrechargeinfo()
        {
        }

        /// <summary>
        /// Construtor da base 
        /// </summary>
        public void Build(decimal pCri_seq, decimal pIss_id, decimal pCd_id, decimal pCrd_snr, decimal pRi_id, DateTime pCri_dt_begin, object pCri_dt_end, DateTime pCri_regdate, string pCri_reguser)
        {
            CRI_SEQ = pCri_seq;
            ISS_ID = pIss_id;
            CD_ID = pCd_id;
            CRD_SNR = pCrd_snr;
            RI_ID = pRi_id;
            CRI_DT_BEGIN = pCri_dt_begin;
            // DBNull becomes DateTime.MinValue. Any other value goes through Convert.ToDateTime,
            // so a plain null also yields MinValue and a non-date value throws.
            CRI_DT_END = pCri_dt_end == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pCri_dt_end);
            CRI_REGDATE = pCri_regdate;
            CRI_REGUSER = pCri_reguser;

            // Row gets the raw pCri_dt_end, so a DBNull stays DBNull in the row while the property
            // holds DateTime.MinValue.
            BuildRow(Row, new object[] {pCri_seq, pIss_id, pCd_id, pCrd_snr, pRi_id, pCri_dt_begin, pCri_dt_end, pCri_regdate, pCri_reguser});
        }

        /// <summary>
        /// Persiste os dados da tabela CARDSXRECHARGEINFO
        /// </summary>
        public void Add()
        {
            try
            {
                // Scopes the sequence to one card, identified by issuer, design and series.
                List<DBItem> WhereFields = new List<DBItem>();
                WhereFields.Add(new DBItem("ISS_ID", ISS_ID));
                WhereFields.Add(new DBItem("CD_ID", CD_ID));
                WhereFields.Add(new DBItem("CRD_SNR", CRD_SNR));

                // Replaces any CRI_SEQ set through Build, so the stored sequence always comes from
                // NextValue.
                this.CRI_SEQ = DataBase.Max.NextValue("CARDSXRECHARGEINFO", "CRI_SEQ", WhereFields);

                // CRI_DT_END is not among the inserted columns, so a newly added row never
                // receives the property's end date.
                InsertCommand Command = new InsertCommand("CARDSXRECHARGEINFO");
                Command.Fields.Add("CRI_SEQ", this.CRI_SEQ, ItemType.Number);
                Command.Fields.Add("ISS_ID", this.ISS_ID, ItemType.Number);
                Command.Fields.Add("CD_ID", this.CD_ID, ItemType.Number);
                Command.Fields.Add("CRD_SNR", this.CRD_SNR, ItemType.Number);
                Command.Fields.Add("RI_ID", this.RI_ID, ItemType.Number);
                Command.Fields.Add("CRI_DT_BEGIN", this.CRI_DT_BEGIN, ItemType.Date);
                Command.Fields.Add("CRI_REGDATE", this.CRI_REGDATE, ItemType.Date);
                Command.Fields.Add("CRI_REGUSER", this.CRI_REGUSER, ItemType.String);
                Command.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // As in CardStock.Add, any failure surfaces as a CYREVIAException with the
                // original error kept as the inner exception.
                throw new CYREVIAException("Erro ao inserir na tabela de historico do cartão", ex);
            }
        }

        /// <summary>
        /// Encerra o registro em aberto (CRI_DT_END nulo) do cartão, gravando a data e hora atual em CRI_DT_END
        /// </summary>
        public static void UpdateLastRegistry(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
        {
            // Not wrapped in try/catch, so database errors reach the caller unwrapped. Every row
            // of the card whose CRI_DT_END is null gets the same DateTime.Now value, in local
            // time.
            UpdateCommand Command = new UpdateCommand("CARDSXRECHARGEINFO");
            Command.Fields.Add("cri_dt_end", DateTime.Now, ItemType.Date);
            Command.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR  = <<CRD_SNR AND CRI_DT_END IS NULL";
            Command.Conditions.Add("ISS_ID", pISS_ID, ItemType.Number);
            Command.Conditions.Add("CD_ID", pCD_ID, ItemType.Number);
            Command.Conditions.Add("CRD_SNR", pCRD_SNR, ItemType.Number);
            Command.Execute(DataBase.Instance.CreateDatabase());

        }

        #endregion

        #region SETTERS & GETTERS

        /// <summary>
        /// Plain wrappers over the backing fields; CRI_SEQ is overwritten by Add.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CRI_SEQ
        {
            get
            {
                return _CRI_SEQ;
            }
            set
            {
                _CRI_SEQ = value;
            }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal ISS_ID
        {
            get
            {
                return _ISS_ID;
            }
            set
            {
                _ISS_ID = value;
            }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CD_ID
        {
            get
            {
                return _CD_ID;
            }
            set
            {
                _CD_ID = value;
            }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CRD_SNR
        {
            get
            {
                return _CRD_SNR;
            }
            set
            {
                _CRD_SNR = value;
            }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RI_ID
        {
            get
            {
                return _RI_ID;
            }
            set
            {
                _RI_ID = value;
            }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime CRI_DT_BEGIN
        {
            get
            {
                return _CRI_DT_BEGIN;
            }
            set
            {
                _CRI_DT_BEGIN = value;
            }
        }


        /// <summary>
        /// DateTime.MinValue here stands for a null end date in the source row, per Build.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime CRI_DT_END
        {
            get
            {
                return _CRI_DT_END;
            }
            set
            {
                _CRI_DT_END = value;
            }
        }


        /// <summary>
        /// Registration date and user follow the same DefaultValue and Hidden pattern as in
        /// CardStock.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime CRI_REGDATE
        {
            get
            {
                return _CRI_REGDATE;
            }
            set
            {
                _CRI_REGDATE = value;
            }
        }

        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string CRI_REGUSER
        {
            get
            {
                return _CRI_REGUSER;
            }
            set
            {
                _CRI_REGUSER = value;
            }
        }

        #endregion
    }

    #endregion

}
