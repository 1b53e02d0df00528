using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Bank sequence-number range, a row of NOSSONUMERO as NossoNumeroCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class NossoNumero : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _BK_ID;
        private decimal _NN_ID;
        private decimal _NN_SEQINI;
        private decimal _NN_SEQEND;
        private decimal _NN_SEQVALUE;
        private string _NN_STATUS;
        private System.DateTime _NN_REGDATE;
        private string _NN_REGUSER;
        private string _CED_CARTEIRA;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public NossoNumero(object pBk_id, object pNn_id, object pNn_seqini, object pNn_seqend, object pNn_seqvalue, object pNn_status, object pNn_regdate, object pNn_reguser, object pCed_carteira)
        {
            this.BK_ID = Convert.ToDecimal(pBk_id);
            this.NN_ID = Convert.ToDecimal(pNn_id);
            this.NN_SEQINI = Convert.ToDecimal(pNn_seqini);
            this.NN_SEQEND = Convert.ToDecimal(pNn_seqend);
            this.NN_SEQVALUE = Convert.ToDecimal(pNn_seqvalue);
            this.NN_STATUS = Convert.ToString(pNn_status);
            this.NN_REGDATE = Convert.ToDateTime(pNn_regdate);
            this.NN_REGUSER = Convert.ToString(pNn_reguser);
            this.CED_CARTEIRA = Convert.ToString(pCed_carteira);

            this.BuildRow(this.Row, new object[] { pBk_id, pNn_id, pNn_seqini, pNn_seqend, pNn_seqvalue, pNn_status, pNn_regdate, pNn_reguser, pCed_carteira });
        }

        public decimal BK_ID
        {
            get { return this._BK_ID; }
            set { this._BK_ID = value; }
        }

        public decimal NN_ID
        {
            get { return this._NN_ID; }
            set { this._NN_ID = value; }
        }

        public decimal NN_SEQINI
        {
            get { return this._NN_SEQINI; }
            set { this._NN_SEQINI = value; }
        }

        public decimal NN_SEQEND
        {
            get { return this._NN_SEQEND; }
            set { this._NN_SEQEND = value; }
        }

        public decimal NN_SEQVALUE
        {
            get { return this._NN_SEQVALUE; }
            set { this._NN_SEQVALUE = value; }
        }

        public string NN_STATUS
        {
            get { return this._NN_STATUS; }
            set { this._NN_STATUS = value; }
        }

        public System.DateTime NN_REGDATE
        {
            get { return this._NN_REGDATE; }
            set { this._NN_REGDATE = value; }
        }

        public string NN_REGUSER
        {
            get { return this._NN_REGUSER; }
            set { this._NN_REGUSER = value; }
        }

        public string CED_CARTEIRA
        {
            get { return this._CED_CARTEIRA; }
            set { this._CED_CARTEIRA = value; }
        }
    }
}
