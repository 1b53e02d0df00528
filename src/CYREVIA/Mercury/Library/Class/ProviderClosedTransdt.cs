/*
 * Represents one row of PROVIDERCLOSEDTRANSDT, which is one priced transaction line belonging to a
 * provider closing record. ProcessBillets builds these with the parameterless constructor and sets
 * each property. It assigns PCTM_ID only after the closing record's own Add, then calls Add once
 * per line. Add inserts all ten columns. Update rewrites only the descriptive columns and finds
 * the row by the pair of sequence number and closing id. The select-based constructor and Build
 * are the other ways to fill the object.
 */
using System.Data;
using System;
using CYREVIA.Mercury.Library.Attributes;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe para a tabela PROVIDERCLOSEDTRANSDT.
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Providerclosedtransdt ")]
    public sealed class ProviderClosedTransdt : CYREVIA.Mercury.Library.Base.Object
    {
        #region "CONST"
		/// <summary>
		/// Reads only the core columns; PCTD_ADMINTAX, PCTD_AMOUNT and PCTD_COMISSION are not
		/// loaded here.
		/// </summary>
		private const string QUERYPROVIDERCLOSEDTRANSDT  =  @"SELECT PCTD_SEQNBR,PTM_TRANNBR,PD_CODE,PCTD_REGDATE,PCTD_REGUSER,PCTD_STATUS, PCTM_ID FROM PROVIDERCLOSEDTRANSDT WHERE pctd_seqnbr = >>PCTD_SEQNBR";

		#endregion

		#region "VARIABLES"
		
		private decimal _PCTD_SEQNBR;
		private decimal _PTM_TRANNBR;
		private decimal _PD_CODE;
		private DateTime _PCTD_REGDATE;
		private string _PCTD_REGUSER;
		private string _PCTD_STATUS;

        /// <summary>
        /// Links the line to its ProviderClosedTransmt record. It stays at zero until
        /// ProcessBillets copies pctm.PCTM_ID into it.
        /// </summary>
        private decimal _PCTM_ID;
        /// <summary>
        /// ProcessBillets fills these three from one transaction row. AMOUNT is the summed sale,
        /// COMISSION is AMOUNT × rate / 100, and ADMINTAX is the flat fee. For example, 80 at a
        /// rate of 1.5 gives 80 × 0.015 = 1.2.
        /// </summary>
        private decimal _PCTD_ADMINTAX;
        private decimal _PCTD_AMOUNT;
        private decimal _PCTD_COMISSION;

		#endregion


		#region "CONSTRUCTOR"
		
		/// <summary>
		/// Loads a single row by PCTD_SEQNBR. Sequence numbers restart at 1 for each closing, so
		/// this key alone can match more than one row.
		/// </summary>
		public ProviderClosedTransdt(decimal pctd_seqnbr)
        {
            SelectCommand sc = new SelectCommand(QUERYPROVIDERCLOSEDTRANSDT);
            sc.Fields.Add("PCTD_SEQNBR", pctd_seqnbr);
            DataRow dr = sc.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(dr);
        }

        /// <summary>
        /// Used by ProcessBillets, which assigns every property, including the amounts, before
        /// calling Add.
        /// </summary>
        public ProviderClosedTransdt()
        {
        }

		
		/// <summary>
		/// The amount columns are not parameters, so a line built this way keeps them at the
		/// decimal default of zero unless they are set afterwards.
		/// </summary>
		public ProviderClosedTransdt(decimal pctd_seqnbr,decimal ptm_trannbr,decimal pd_code,DateTime pctd_regdate,string pctd_reguser,string pctd_status, decimal pctm_id)
        {
            Build(pctd_seqnbr, ptm_trannbr, pd_code, pctd_regdate, pctd_reguser, pctd_status, pctm_id);
        }

        public void Build(decimal pctd_seqnbr, decimal ptm_trannbr, decimal pd_code, DateTime pctd_regdate, string pctd_reguser, string pctd_status, decimal pctm_id)
		{
            this.PCTD_SEQNBR = pctd_seqnbr;
            this.PTM_TRANNBR = ptm_trannbr;
            this.PD_CODE = pd_code;
            this.PCTD_REGDATE = pctd_regdate;
            this.PCTD_REGUSER = pctd_reguser;
            this.PCTD_STATUS = pctd_status;
            // The backing field is set directly here, while the other values go through their
            // properties.
            _PCTM_ID = pctm_id;
            // The array lists the values in the same order as the columns in
            // QUERYPROVIDERCLOSEDTRANSDT's select list.
            BuildRow(this.Row, new object[]{pctd_seqnbr, ptm_trannbr, pd_code, pctd_regdate, pctd_reguser, pctd_status, pctm_id});
		}

		#endregion

		#region "METHODS"

		/// <summary>
		/// Writes every column, including PCTM_ID, which must be set beforehand to link the line to
		/// its closing record.
		/// </summary>
		public void Add()
        {
            try
            {
                InsertCommand ic = new InsertCommand("PROVIDERCLOSEDTRANSDT");
                ic.Fields.Add("PCTD_SEQNBR", this.PCTD_SEQNBR);
                ic.Fields.Add("PTM_TRANNBR", this.PTM_TRANNBR);
                ic.Fields.Add("PD_CODE", this.PD_CODE);
                // Only the date and the two strings are given an explicit ItemType; the decimal
                // columns use the default overload.
                ic.Fields.Add("PCTD_REGDATE", this.PCTD_REGDATE, ItemType.Date);
                ic.Fields.Add("PCTD_REGUSER", this.PCTD_REGUSER, ItemType.String);
                ic.Fields.Add("PCTD_STATUS", this.PCTD_STATUS, ItemType.String);
                ic.Fields.Add("PCTM_ID", this.PCTM_ID);
                ic.Fields.Add("PCTD_ADMINTAX",this.PCTD_ADMINTAX);
                ic.Fields.Add("PCTD_AMOUNT", this.PCTD_AMOUNT);
                ic.Fields.Add("PCTD_COMISSION", this.PCTD_COMISSION );
                // ProcessBillets calls Add line by line in a loop, so an exception here stops that
                // loop after the earlier lines' inserts have already run.
                ic.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception ex)
            {
                // Any database error is wrapped, with the original as the inner exception.
                throw new CYREVIAException("Erro ao inserir", ex);
            }

        }

        /// <summary>
        /// Updates the line PCTD_SEQNBR of the closing PCTM_ID and leaves PCTM_ID and the amount
        /// columns unchanged.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand uc = new UpdateCommand("PROVIDERCLOSEDTRANSDT");
                uc.Fields.Add("PTM_TRANNBR", this.PTM_TRANNBR);
                uc.Fields.Add("PD_CODE", this.PD_CODE);
                uc.Fields.Add("PCTD_REGDATE", this.PCTD_REGDATE, ItemType.Date);
                uc.Fields.Add("PCTD_REGUSER", this.PCTD_REGUSER, ItemType.String);
                uc.Fields.Add("PCTD_STATUS", this.PCTD_STATUS, ItemType.String);
                // Both key columns are needed because sequence numbers restart at 1 in every
                // closing. If PCTM_ID was never set, it is zero and the condition matches only
                // lines whose closing id is zero.
                uc.Conditions.Add("PCTD_SEQNBR", this.PCTD_SEQNBR);
                uc.Conditions.Add("PCTM_ID", this.PCTM_ID);
                uc.Condition = "WHERE PCTD_SEQNBR = <<PCTD_SEQNBR AND PCTM_ID = <<PCTM_ID ";
                uc.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures are wrapped the same way as in Add, keeping the original exception as
                // the inner one.
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }


        #endregion


		/// <summary>
		/// Marked as the primary key but read-only in the interface; the caller assigns it.
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal, -1), PrimaryKey, Hidden(false, false, true), Attributes.ReadOnly]
		public decimal PCTD_SEQNBR
		{
			// ProcessBillets numbers the lines of each closing 1, 2, 3 and so on, in the order the
			// transaction rows were returned.
			get { return _PCTD_SEQNBR; } set { _PCTD_SEQNBR = value; }
		}

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]		
		public decimal PTM_TRANNBR
		{
			get { return _PTM_TRANNBR; } set { _PTM_TRANNBR = value; }		
		}


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PCTM_ID
        {
            get { return _PCTM_ID; }
            set { _PCTM_ID = value; }
        }

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]		
		public decimal PD_CODE
		{
			get { return _PD_CODE; } set { _PD_CODE = value; }		
		}

		[DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), Hidden(false, true, true)]
		public DateTime PCTD_REGDATE
		{
			get { return _PCTD_REGDATE; } set { _PCTD_REGDATE = value; }		
		}

		[DefaultValue("REGUSER")]
		[PropertyDetails("Usuário", VarType.String, 20), Hidden(false, true, true)]
		public string PCTD_REGUSER
		{
			// Lines written by ProcessBillets carry "SEND_BILLETS" here.
			get { return _PCTD_REGUSER; } set { _PCTD_REGUSER = value; }
		}

		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string PCTD_STATUS
		{
			// Lines written by ProcessBillets are stored with status "A".
			get { return _PCTD_STATUS; } set { _PCTD_STATUS = value; }
		}

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PCTD_ADMINTAX
        {
            get { return _PCTD_ADMINTAX; }
            set { _PCTD_ADMINTAX = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PCTD_AMOUNT
        {
            get { return _PCTD_AMOUNT; }
            set { _PCTD_AMOUNT = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PCTD_COMISSION
        {
            get { return _PCTD_COMISSION; }
            set { _PCTD_COMISSION = value; }
        }





    }
}
