#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System.Web;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe de TimeTableDTxPersonnel
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Timetabledtxpersonnel ")]
    public sealed class TimeTableDTxPersonnel : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constants

        /// <summary>
        /// Query Construtor para TimeTableDTxPersonnel
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT TTBDT_ID,PRS_ID,TTBDTPRS_SEQNBR,TTBDTPRS_EFFECTSTART,TTBDTPRS_EFFECTEND,TTBDTPRS_STATUS FROM TIMETABLEDTXPERSONNEL WHERE TTBDT_ID = >>TTBDT_ID";
        
        #endregion
        
        #region Atributos

        /// <summary>
        /// Descrição do campo TTBDT_ID.
        /// </summary>
        private decimal _TTBDT_ID;
        /// <summary>
        /// Descrição do campo PRS_ID.
        /// </summary>
        private decimal _PRS_ID;
        /// <summary>
        /// Descrição do campo TTBDTPRS_SEQNBR.
        /// </summary>
        private decimal _TTBDTPRS_SEQNBR;
        /// <summary>
        /// Descrição do campo TTBDTPRS_EFFECTSTART.
        /// </summary>
        private DateTime _TTBDTPRS_EFFECTSTART;
        /// <summary>
        /// Descrição do campo TTBDTPRS_EFFECTEND.
        /// </summary>
        private DateTime _TTBDTPRS_EFFECTEND;
        /// <summary>
        /// Descrição do campo TTBDTPRS_STATUS.
        /// </summary>
        private string _TTBDTPRS_STATUS;
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor padrão 
        /// </summary>
        public TimeTableDTxPersonnel() { }

    
        /// <summary>
        /// Construtor que inicializar a classe TimeTableDTxPersonnel pelo Ttbdt_id
        /// </summary>
        /// <param name="pTtbdt_id">Valor do campo Ttbdt_id</param>
        public TimeTableDTxPersonnel(decimal pTtbdt_id)
        {
            // The query filters only on TTBDT_ID, so when several staff rows share that id the row
            // loaded depends on what ReturnDataRow picks from the result.
            SelectCommand lCommand = new SelectCommand(QUERYCONSTRUCTOR);
            lCommand.Fields.Add("TTBDT_ID", pTtbdt_id, ItemType.Decimal);
            DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Fields are filled from the row through ReflectRow; any column missing from the query
            // above stays at its type default.
            this.ReflectRow(lRow);
        }
        
        /// <summary>
        /// Construtor que inicializar todos os campos
        /// </summary>
        /// <param name="pTtbdt_id">Valor do campo Ttbdt_id</param>
        /// <param name="pPrs_id">Valor do campo Prs_id</param>
        /// <param name="pTtbdtprs_seqnbr">Valor do campo Ttbdtprs_seqnbr</param>
        /// <param name="pTtbdtprs_effectstart">Valor do campo Ttbdtprs_effectstart</param>
        /// <param name="pTtbdtprs_effectend">Valor do campo Ttbdtprs_effectend</param>
        /// <param name="pTtbdtprs_status">Valor do campo Ttbdtprs_status</param>
        public TimeTableDTxPersonnel(decimal pTtbdt_id,decimal pPrs_id,decimal pTtbdtprs_seqnbr,object pTtbdtprs_effectstart,object pTtbdtprs_effectend,string pTtbdtprs_status)
        {
            // All field setting goes through Build so the constructor and later refills keep
            // fields and Row in step.
            this.Build(pTtbdt_id, pPrs_id, pTtbdtprs_seqnbr, pTtbdtprs_effectstart, pTtbdtprs_effectend, pTtbdtprs_status);
        }
        
        /// <summary>
        /// Construtor que inicializar todos os campos de acordo com a linha passada como parametro
        /// </summary>
        /// <param name="pTtbdt_id">Valor do campo Ttbdt_id</param>
        /// <param name="pPrs_id">Valor do campo Prs_id</param>
        /// <param name="pTtbdtprs_seqnbr">Valor do campo Ttbdtprs_seqnbr</param>
        /// <param name="pTtbdtprs_effectstart">Valor do campo Ttbdtprs_effectstart</param>
        /// <param name="pTtbdtprs_effectend">Valor do campo Ttbdtprs_effectend</param>
        /// <param name="pTtbdtprs_status">Valor do campo Ttbdtprs_status</param>
        public void Build(decimal pTtbdt_id,decimal pPrs_id,decimal pTtbdtprs_seqnbr,object pTtbdtprs_effectstart,object pTtbdtprs_effectend,string pTtbdtprs_status)
        {
            this.TTBDT_ID = pTtbdt_id;
            this.PRS_ID = pPrs_id;
            this.TTBDTPRS_SEQNBR = pTtbdtprs_seqnbr;
            // A DBNull start date leaves the field at DateTime.MinValue, which Add later treats as
            // "no date" and leaves out of the insert.
            if (pTtbdtprs_effectstart != System.DBNull.Value)
            {
                // Convert.ToDateTime throws on a value it cannot parse, so the caller must pass a
                // date, a date string or DBNull.
                this.TTBDTPRS_EFFECTSTART = Convert.ToDateTime(pTtbdtprs_effectstart);
            }
            // Same rule as the start date: DBNull keeps DateTime.MinValue.
            if (pTtbdtprs_effectend != System.DBNull.Value)
            {
                this.TTBDTPRS_EFFECTEND = Convert.ToDateTime(pTtbdtprs_effectend);
            }
            this.TTBDTPRS_STATUS = pTtbdtprs_status;
            
            // The raw arguments, DBNull included, are copied to Row, so Row can hold DBNull where
            // the typed field holds MinValue.
            this.BuildRow(this.Row, pTtbdt_id, pPrs_id, pTtbdtprs_seqnbr, pTtbdtprs_effectstart, pTtbdtprs_effectend, pTtbdtprs_status );

        }

        #endregion

        #region Métodos

        /// <summary>
        /// Insere objeto em TIMETABLEDTXPERSONNEL
        /// </summary>
        public void Add(Transaction pTransaction)
        {
            List<DBItem> lParams = new List<DBItem>();
            lParams.Add(new DBItem("TTBDT_ID",TTBDT_ID,ItemType.Decimal));
            // When no transaction is passed the method owns one, commits it itself and the caller
            // never sees it.
            bool localTransaction = pTransaction == null;
            if(localTransaction)
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {

                // The sequence number is computed per TTBDT_ID inside the same transaction as the
                // insert; any value set before Add is overwritten.
                this._TTBDTPRS_SEQNBR = DataBase.Max.NextValue("TIMETABLEDTXPERSONNEL", "TTBDTPRS_SEQNBR", pTransaction, lParams);

                var lCommand = new InsertCommand("TIMETABLEDTXPERSONNEL");
                    lCommand.Fields.Add("TTBDT_ID", this.TTBDT_ID, ItemType.Decimal);
                    lCommand.Fields.Add("PRS_ID", this.PRS_ID, ItemType.Decimal);
                    lCommand.Fields.Add("TTBDTPRS_SEQNBR", this.TTBDTPRS_SEQNBR, ItemType.Decimal);
                    // MinValue stands for an absent date here, so the column is left out and takes
                    // whatever the database gives it.
                    if(this.TTBDTPRS_EFFECTSTART != DateTime.MinValue)
                         lCommand.Fields.Add("TTBDTPRS_EFFECTSTART", this.TTBDTPRS_EFFECTSTART, ItemType.Date);
                    if(this.TTBDTPRS_EFFECTEND != DateTime.MinValue)
                         lCommand.Fields.Add("TTBDTPRS_EFFECTEND", this.TTBDTPRS_EFFECTEND, ItemType.Date);
                    lCommand.Fields.Add("TTBDTPRS_STATUS", this.TTBDTPRS_STATUS, ItemType.String);
                lCommand.Execute(pTransaction);
                // A caller's transaction is not committed here; the caller decides when the whole
                // unit is saved.
                if(localTransaction)
                    pTransaction.Commit();
            }
            catch(Exception ex)
            {
                // Rollback runs even on a caller's transaction, so a failure here undoes the
                // caller's earlier work in that transaction too.
                pTransaction.Rollback();
                throw new Exception("Erro ao incluir TIMETABLEDT", ex);
            }
        }

        public void Update(Transaction transaction)
        {
            // Same ownership rule as Add: a null transaction is created, committed and rolled back
            // locally.
            bool localTransaction = transaction == null;
            if (localTransaction)
                transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand LCommand = new UpdateCommand("TIMETABLEDTXPERSONNEL");
                // Both dates are always written, so an unset date is sent as DateTime.MinValue
                // rather than skipped as in Add.
                LCommand.Fields.Add("TTBDTPRS_EFFECTSTART", TTBDTPRS_EFFECTSTART, ItemType.Date);
                LCommand.Fields.Add("TTBDTPRS_EFFECTEND", TTBDTPRS_EFFECTEND, ItemType.Date);
                // Only the dates change; rows are matched by TTBDT_ID and PRS_ID, so every
                // sequence of that pair is updated together.
                LCommand.Condition = "WHERE TTBDT_ID = <<TTBDT_ID AND PRS_ID = <<PRS_ID";
                LCommand.Conditions.Add("TTBDT_ID", TTBDT_ID, ItemType.Decimal);
                LCommand.Conditions.Add("PRS_ID", PRS_ID, ItemType.Decimal);
                LCommand.Execute(transaction);

                if (localTransaction)
                    transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back a caller's transaction as well as a local one.
                transaction.Rollback();
                throw new Exception("Erro ao incluir TIMETABLEDT", ex);
            }
        }

        #endregion

        #region Propriedades
        
        /// <summary>
        /// Descrição do campo TTBDT_ID.
        /// </summary>
        
        [PrimaryKey()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [ReadOnly()]
        [Hidden(false, false, true)]
        public decimal TTBDT_ID
        {
            get { return this._TTBDT_ID;}
            set { this._TTBDT_ID = value; }
        }
        
        /// <summary>
        /// Descrição do campo PRS_ID.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRS_ID
        {
            get { return this._PRS_ID;}
            set { this._PRS_ID = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTBDTPRS_SEQNBR.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal TTBDTPRS_SEQNBR
        {
            get { return this._TTBDTPRS_SEQNBR;}
            set { this._TTBDTPRS_SEQNBR = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTBDTPRS_EFFECTSTART.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime TTBDTPRS_EFFECTSTART
        {
            get { return this._TTBDTPRS_EFFECTSTART;}
            set { this._TTBDTPRS_EFFECTSTART = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTBDTPRS_EFFECTEND.
        /// </summary>
        
        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime TTBDTPRS_EFFECTEND
        {
            get { return this._TTBDTPRS_EFFECTEND;}
            set { this._TTBDTPRS_EFFECTEND = value; }
        }
        
        /// <summary>
        /// Descrição do campo TTBDTPRS_STATUS.
        /// </summary>
        
        [PropertyDetails("Status", VarType.String, 01, InterfaceType.ComboBox, typeof(BaseStatusCollection), "DESC", "CODE")]
        public string TTBDTPRS_STATUS
        {
            get { return this._TTBDTPRS_STATUS;}
            set { this._TTBDTPRS_STATUS = value; }
        }
        #endregion
    }
}
