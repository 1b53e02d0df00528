/*
 * Holds one export-location row as typed properties. The constructor converts each raw column
 * value and keeps it behind a plain get/set property. It also hands the same unconverted values to
 * the base row. Nothing here reads or writes the database; the values arrive in the collection's
 * column order.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Export location, a row of EXPORTLOCATIONS as ExportLocationsCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class ExportLocations : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Backing fields for the eight columns. The setters store any value as given, with no
        /// check of length or format.
        /// </summary>
        private string _EL_CODE;
        private string _EL_PHONENBR;
        private string _EL_PATH;
        private string _EL_LOGONID;
        private string _EL_PASSWORD;
        private System.DateTime _EL_REGDATE;
        private string _EL_STATUS;
        private string _EL_REGUSER;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public ExportLocations(object pEl_code, object pEl_phonenbr, object pEl_path, object pEl_logonid, object pEl_password, object pEl_regdate, object pEl_status, object pEl_reguser)
        {
            // Convert.ToString turns null and DBNull into an empty string, so a NULL text column
            // reads as "" rather than null.
            this.EL_CODE = Convert.ToString(pEl_code);
            this.EL_PHONENBR = Convert.ToString(pEl_phonenbr);
            this.EL_PATH = Convert.ToString(pEl_path);
            this.EL_LOGONID = Convert.ToString(pEl_logonid);
            this.EL_PASSWORD = Convert.ToString(pEl_password);
            // Convert.ToDateTime gives DateTime.MinValue for null but throws InvalidCastException
            // for DBNull, so a NULL EL_REGDATE in the result makes the constructor fail.
            this.EL_REGDATE = Convert.ToDateTime(pEl_regdate);
            this.EL_STATUS = Convert.ToString(pEl_status);
            this.EL_REGUSER = Convert.ToString(pEl_reguser);

            // The raw values, not the converted ones, go to BuildRow in parameter order. A new
            // column must be added at the same position in both the parameter list and this array.
            this.BuildRow(this.Row, new object[] { pEl_code, pEl_phonenbr, pEl_path, pEl_logonid, pEl_password, pEl_regdate, pEl_status, pEl_reguser });
        }

        public string EL_CODE
        {
            get { return this._EL_CODE; }
            set { this._EL_CODE = value; }
        }

        public string EL_PHONENBR
        {
            get { return this._EL_PHONENBR; }
            set { this._EL_PHONENBR = value; }
        }

        public string EL_PATH
        {
            get { return this._EL_PATH; }
            set { this._EL_PATH = value; }
        }

        public string EL_LOGONID
        {
            get { return this._EL_LOGONID; }
            set { this._EL_LOGONID = value; }
        }

        public string EL_PASSWORD
        {
            get { return this._EL_PASSWORD; }
            set { this._EL_PASSWORD = value; }
        }

        public System.DateTime EL_REGDATE
        {
            get { return this._EL_REGDATE; }
            set { this._EL_REGDATE = value; }
        }

        public string EL_STATUS
        {
            get { return this._EL_STATUS; }
            set { this._EL_STATUS = value; }
        }

        public string EL_REGUSER
        {
            get { return this._EL_REGUSER; }
            set { this._EL_REGUSER = value; }
        }
    }
}
