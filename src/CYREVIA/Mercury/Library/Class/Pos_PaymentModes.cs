using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// POS payment mode, a row of POS_PAYMENTMODES as Pos_PaymentModesCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class Pos_PaymentModes : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _PPM_CODE;
        private string _PPM_SHORTDESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public Pos_PaymentModes(object pPpm_code, object pPpm_shortdesc)
        {
            this.PPM_CODE = Convert.ToDecimal(pPpm_code);
            this.PPM_SHORTDESC = Convert.ToString(pPpm_shortdesc);

            this.BuildRow(this.Row, new object[] { pPpm_code, pPpm_shortdesc });
        }

        public decimal PPM_CODE
        {
            get { return this._PPM_CODE; }
            set { this._PPM_CODE = value; }
        }

        public string PPM_SHORTDESC
        {
            get { return this._PPM_SHORTDESC; }
            set { this._PPM_SHORTDESC = value; }
        }
    }
}
