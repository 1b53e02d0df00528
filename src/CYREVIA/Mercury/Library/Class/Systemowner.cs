/*
 * Holds one SYSTEMOWNER row as typed fields and also as the base class's Row. Either constructor
 * runs each argument through Convert into its property, then hands the raw arguments to BuildRow.
 * The five-argument constructor fills every field, and the two-argument one fills only the id and
 * description.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// System owner company, a row of SYSTEMOWNER as SystemownerCollection lists it (combo: SYO_DESC / SYO_ID).
    /// </summary>
    [Serializable]
    public sealed class Systemowner : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _SYO_ID;
        private string _SYO_DESC;
        private System.DateTime _SYO_REGDATE;
        private string _SYO_REGUSER;
        private string _SYO_STATUS;

        /// <summary>
        /// Values in the order of the paged list's SELECT columns.
        /// </summary>
        public Systemowner(object pSyo_id, object pSyo_desc, object pSyo_regdate, object pSyo_reguser, object pSyo_status)
        {
            // A null argument turns into 0, an empty string or DateTime.MinValue, while
            // DBNull.Value makes Convert.ToDecimal and Convert.ToDateTime throw
            // InvalidCastException.
            this.SYO_ID = Convert.ToDecimal(pSyo_id);
            this.SYO_DESC = Convert.ToString(pSyo_desc);
            this.SYO_REGDATE = Convert.ToDateTime(pSyo_regdate);
            this.SYO_REGUSER = Convert.ToString(pSyo_reguser);
            this.SYO_STATUS = Convert.ToString(pSyo_status);

            // BuildRow gets the raw arguments, not the converted values, in parameter order.
            this.BuildRow(this.Row, new object[] { pSyo_id, pSyo_desc, pSyo_regdate, pSyo_reguser, pSyo_status });
        }

        /// <summary>
        /// SYO_ID and SYO_DESC only, as the combo lists select them.
        /// </summary>
        public Systemowner(object pSyo_id, object pSyo_desc)
        {
            this.SYO_ID = Convert.ToDecimal(pSyo_id);
            this.SYO_DESC = Convert.ToString(pSyo_desc);

            // Only two values go into Row here, so SYO_REGDATE keeps DateTime.MinValue and
            // SYO_REGUSER and SYO_STATUS stay null.
            this.BuildRow(this.Row, new object[] { pSyo_id, pSyo_desc });
        }

        public decimal SYO_ID
        {
            get { return this._SYO_ID; }
            set { this._SYO_ID = value; }
        }

        public string SYO_DESC
        {
            get { return this._SYO_DESC; }
            set { this._SYO_DESC = value; }
        }

        public System.DateTime SYO_REGDATE
        {
            get { return this._SYO_REGDATE; }
            set { this._SYO_REGDATE = value; }
        }

        public string SYO_REGUSER
        {
            get { return this._SYO_REGUSER; }
            set { this._SYO_REGUSER = value; }
        }

        public string SYO_STATUS
        {
            get { return this._SYO_STATUS; }
            set { this._SYO_STATUS = value; }
        }
    }
}
