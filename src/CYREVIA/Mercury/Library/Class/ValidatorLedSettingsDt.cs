/*
 * Holds one LED-setting detail row that points at its setting (VLS_ID) and a display event
 * (VDE_ID). The constructor converts nine loosely typed values, six of them numeric, into typed
 * fields. It also passes the raw values, in the same order, to the base class's BuildRow for Row.
 * The setters later change only the fields.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Validator LED setting detail, a row of VALIDATORLEDSETTINGSDT as ValidatorLedSettingsDtCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class ValidatorLedSettingsDt : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _VLSD_ID;
        private decimal _VLS_ID;
        private decimal _VDE_ID;
        private decimal _VLSD_COUNTER;
        private decimal _VLSD_TIMEON;
        private decimal _VLSD_TIMEOFF;
        private string _VLSD_STATUS;
        private System.DateTime _VLSD_REGDATE;
        private string _VLSD_REGUSER;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public ValidatorLedSettingsDt(object pVlsd_id, object pVls_id, object pVde_id, object pVlsd_counter, object pVlsd_timeon, object pVlsd_timeoff, object pVlsd_status, object pVlsd_regdate, object pVlsd_reguser)
        {
            // Every numeric column takes this path: null gives 0, DBNull.Value throws
            // InvalidCastException, and a string is parsed with the current culture.
            this.VLSD_ID = Convert.ToDecimal(pVlsd_id);
            this.VLS_ID = Convert.ToDecimal(pVls_id);
            this.VDE_ID = Convert.ToDecimal(pVde_id);
            // The counter and the on and off times are kept as decimals exactly as read, with no
            // range check or unit conversion.
            this.VLSD_COUNTER = Convert.ToDecimal(pVlsd_counter);
            this.VLSD_TIMEON = Convert.ToDecimal(pVlsd_timeon);
            this.VLSD_TIMEOFF = Convert.ToDecimal(pVlsd_timeoff);
            this.VLSD_STATUS = Convert.ToString(pVlsd_status);
            // A null date becomes DateTime.MinValue, while DBNull.Value throws.
            this.VLSD_REGDATE = Convert.ToDateTime(pVlsd_regdate);
            // For status and user, null or DBNull.Value becomes an empty string.
            this.VLSD_REGUSER = Convert.ToString(pVlsd_reguser);

            // Raw values go in parameter order, so Row may keep DBNull for a string column whose
            // property is empty.
            this.BuildRow(this.Row, new object[] { pVlsd_id, pVls_id, pVde_id, pVlsd_counter, pVlsd_timeon, pVlsd_timeoff, pVlsd_status, pVlsd_regdate, pVlsd_reguser });
        }

        public decimal VLSD_ID
        {
            get { return this._VLSD_ID; }
            // Writes only the field, not Row.
            set { this._VLSD_ID = value; }
        }

        public decimal VLS_ID
        {
            get { return this._VLS_ID; }
            set { this._VLS_ID = value; }
        }

        public decimal VDE_ID
        {
            get { return this._VDE_ID; }
            set { this._VDE_ID = value; }
        }

        public decimal VLSD_COUNTER
        {
            get { return this._VLSD_COUNTER; }
            set { this._VLSD_COUNTER = value; }
        }

        public decimal VLSD_TIMEON
        {
            get { return this._VLSD_TIMEON; }
            set { this._VLSD_TIMEON = value; }
        }

        public decimal VLSD_TIMEOFF
        {
            get { return this._VLSD_TIMEOFF; }
            set { this._VLSD_TIMEOFF = value; }
        }

        public string VLSD_STATUS
        {
            get { return this._VLSD_STATUS; }
            set { this._VLSD_STATUS = value; }
        }

        public System.DateTime VLSD_REGDATE
        {
            get { return this._VLSD_REGDATE; }
            set { this._VLSD_REGDATE = value; }
        }

        public string VLSD_REGUSER
        {
            get { return this._VLSD_REGUSER; }
            set { this._VLSD_REGUSER = value; }
        }
    }
}
