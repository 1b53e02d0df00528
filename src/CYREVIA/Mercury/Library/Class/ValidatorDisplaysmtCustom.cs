/*
 * Holds one validator-display row built by either of two constructors. Each constructor matches
 * one SELECT column order and passes its raw values to the base class's BuildRow in that order.
 * Most values arrive already typed, so only the description and VLS_ID go through Convert. The
 * setters change only the fields.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Validator display, a row of VALIDATORDISPLAYSMT with the code, options and LED settings read
    /// as numbers, as ValidatordisplaysmtCustomCollection lists it. The paged list selects VLS_ID
    /// last, the full list VDM_LEDSETTINGS third: one constructor for each column order.
    /// </summary>
    [Serializable]
    public sealed class ValidatorDisplaysmtCustom : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _VDM_CODE;
        private string _VDM_DESC;
        /// <summary>
        /// Stays 0 when the first constructor is used, since that column order has no LED settings.
        /// </summary>
        private decimal _VDM_LEDSETTINGS;
        private decimal _VDM_OPTIONS;
        private string _VDM_STATUS;
        private System.DateTime _VDM_REGDATE;
        private string _VDM_REGUSER;
        /// <summary>
        /// Stays 0 when the second constructor is used, since that column order has no VLS_ID.
        /// </summary>
        private decimal _VLS_ID;

        /// <summary>
        /// VDM_CODE, VDM_DESC, VDM_OPTIONS, VDM_STATUS, VDM_REGDATE, VDM_REGUSER, VLS_ID.
        /// </summary>
        public ValidatorDisplaysmtCustom(decimal pVdm_code, object pVdm_desc, decimal pVdm_options, string pVdm_status, System.DateTime pVdm_regdate, string pVdm_reguser, object pVls_id)
        {
            this.VDM_CODE = pVdm_code;
            // The description comes untyped: null or DBNull.Value becomes an empty string.
            this.VDM_DESC = Convert.ToString(pVdm_desc);
            this.VDM_OPTIONS = pVdm_options;
            // Status and user are stored as given, so a null argument stays null.
            this.VDM_STATUS = pVdm_status;
            this.VDM_REGDATE = pVdm_regdate;
            this.VDM_REGUSER = pVdm_reguser;
            // null gives 0, while DBNull.Value throws InvalidCastException.
            this.VLS_ID = Convert.ToDecimal(pVls_id);

            // Row receives the seven values in the first column order, ending in VLS_ID.
            this.BuildRow(this.Row, new object[] { pVdm_code, pVdm_desc, pVdm_options, pVdm_status, pVdm_regdate, pVdm_reguser, pVls_id });
        }

        /// <summary>
        /// VDM_CODE, VDM_DESC, VDM_LEDSETTINGS, VDM_OPTIONS, VDM_STATUS, VDM_REGDATE, VDM_REGUSER.
        /// </summary>
        public ValidatorDisplaysmtCustom(decimal pVdm_code, object pVdm_desc, decimal pVdm_ledsettings, decimal pVdm_options, string pVdm_status, System.DateTime pVdm_regdate, string pVdm_reguser)
        {
            // Told apart from the first overload by the fourth parameter, a decimal here and a
            // string there.
            this.VDM_CODE = pVdm_code;
            this.VDM_DESC = Convert.ToString(pVdm_desc);
            this.VDM_LEDSETTINGS = pVdm_ledsettings;
            this.VDM_OPTIONS = pVdm_options;
            this.VDM_STATUS = pVdm_status;
            this.VDM_REGDATE = pVdm_regdate;
            this.VDM_REGUSER = pVdm_reguser;

            // Row receives LED settings third and no VLS_ID, so Row's layout depends on which
            // constructor built the object.
            this.BuildRow(this.Row, new object[] { pVdm_code, pVdm_desc, pVdm_ledsettings, pVdm_options, pVdm_status, pVdm_regdate, pVdm_reguser });
        }

        public decimal VDM_CODE
        {
            get { return this._VDM_CODE; }
            set { this._VDM_CODE = value; }
        }

        public string VDM_DESC
        {
            get { return this._VDM_DESC; }
            set { this._VDM_DESC = value; }
        }

        public decimal VDM_LEDSETTINGS
        {
            get { return this._VDM_LEDSETTINGS; }
            set { this._VDM_LEDSETTINGS = value; }
        }

        public decimal VDM_OPTIONS
        {
            get { return this._VDM_OPTIONS; }
            set { this._VDM_OPTIONS = value; }
        }

        public string VDM_STATUS
        {
            get { return this._VDM_STATUS; }
            set { this._VDM_STATUS = value; }
        }

        public System.DateTime VDM_REGDATE
        {
            get { return this._VDM_REGDATE; }
            set { this._VDM_REGDATE = value; }
        }

        public string VDM_REGUSER
        {
            get { return this._VDM_REGUSER; }
            set { this._VDM_REGUSER = value; }
        }

        public decimal VLS_ID
        {
            get { return this._VLS_ID; }
            set { this._VLS_ID = value; }
        }
    }
}
