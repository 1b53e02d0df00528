/*
 * Holds one temporary-user row. The constructor turns seven loosely typed column values into typed
 * fields and hands the same raw values, in the same order, to the base class's BuildRow for Row.
 * The setters afterwards touch only the fields.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Temporary user, a row of TEMPUSERSMT as TempUsersMtCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class TempUsersMt : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _TUM_CERTIFICATE;
        private string _TUM_TYPE;
        private string _TUM_OPERATION;
        private decimal _USR_ID;
        private string _TUM_STATUS;
        private System.DateTime _TUM_REGDATE;
        private string _TUM_REGUSER;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public TempUsersMt(object pTum_certificate, object pTum_type, object pTum_operation, object pUsr_id, object pTum_status, object pTum_regdate, object pTum_reguser)
        {
            // Convert.ToDecimal yields 0 for null but throws InvalidCastException for
            // DBNull.Value, and parses a string with the current culture.
            this.TUM_CERTIFICATE = Convert.ToDecimal(pTum_certificate);
            // Both null and DBNull.Value become an empty string here, as in the other string
            // columns.
            this.TUM_TYPE = Convert.ToString(pTum_type);
            this.TUM_OPERATION = Convert.ToString(pTum_operation);
            this.USR_ID = Convert.ToDecimal(pUsr_id);
            this.TUM_STATUS = Convert.ToString(pTum_status);
            // A null date becomes DateTime.MinValue, while DBNull.Value throws
            // InvalidCastException.
            this.TUM_REGDATE = Convert.ToDateTime(pTum_regdate);
            this.TUM_REGUSER = Convert.ToString(pTum_reguser);

            // The values go in unconverted, so a DBNull string column stays DBNull in Row while
            // its property holds an empty string. This array must keep the constructor's parameter
            // order, which follows the collection's SELECT.
            this.BuildRow(this.Row, new object[] { pTum_certificate, pTum_type, pTum_operation, pUsr_id, pTum_status, pTum_regdate, pTum_reguser });
        }

        public decimal TUM_CERTIFICATE
        {
            get { return this._TUM_CERTIFICATE; }
            // Writes only the field; Row is not updated.
            set { this._TUM_CERTIFICATE = value; }
        }

        public string TUM_TYPE
        {
            get { return this._TUM_TYPE; }
            set { this._TUM_TYPE = value; }
        }

        public string TUM_OPERATION
        {
            get { return this._TUM_OPERATION; }
            set { this._TUM_OPERATION = value; }
        }

        public decimal USR_ID
        {
            get { return this._USR_ID; }
            set { this._USR_ID = value; }
        }

        public string TUM_STATUS
        {
            get { return this._TUM_STATUS; }
            set { this._TUM_STATUS = value; }
        }

        public System.DateTime TUM_REGDATE
        {
            get { return this._TUM_REGDATE; }
            set { this._TUM_REGDATE = value; }
        }

        public string TUM_REGUSER
        {
            get { return this._TUM_REGUSER; }
            set { this._TUM_REGUSER = value; }
        }
    }
}
