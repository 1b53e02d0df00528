/*
 * Holds one timetable-day row that mixes master columns (TTBMT_), the day's id, date and status
 * (TTBDT_) and the transport provider's id and name (TP_). The constructor converts the nine
 * loosely typed values into typed fields and passes the raw values, in the same order, to the base
 * class's BuildRow for Row. The setters later change only the fields.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Timetable day: TIMETABLEMT joined to its TIMETABLEDT day and transport provider, as TimeTableCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class TimeTable : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _TTBMT_ID;
        private decimal _TTBMT_EXTNBR;
        private decimal _TTBDT_ID;
        private string _TTBMT_DESC;
        private string _TP_NAMEONCARD;
        private System.DateTime _TTBDT_DATE;
        private string _TTBMT_STATUS;
        private string _TTBDT_STATUS;
        private decimal _TP_ID;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public TimeTable(object pTtbmt_id, object pTtbmt_extnbr, object pTtbdt_id, object pTtbmt_desc, object pTp_nameoncard, object pTtbdt_date, object pTtbmt_status, object pTtbdt_status, object pTp_id)
        {
            // Each of the four decimal columns goes through Convert.ToDecimal: null gives 0,
            // DBNull.Value throws InvalidCastException, and a string is parsed with the current
            // culture. So the id and number columns must come back non-null from the query.
            this.TTBMT_ID = Convert.ToDecimal(pTtbmt_id);
            this.TTBMT_EXTNBR = Convert.ToDecimal(pTtbmt_extnbr);
            this.TTBDT_ID = Convert.ToDecimal(pTtbdt_id);
            this.TTBMT_DESC = Convert.ToString(pTtbmt_desc);
            this.TP_NAMEONCARD = Convert.ToString(pTp_nameoncard);
            // A null date becomes DateTime.MinValue, while DBNull.Value throws.
            this.TTBDT_DATE = Convert.ToDateTime(pTtbdt_date);
            // Master and day each carry their own status, kept apart here. A null or DBNull status
            // becomes an empty string.
            this.TTBMT_STATUS = Convert.ToString(pTtbmt_status);
            this.TTBDT_STATUS = Convert.ToString(pTtbdt_status);
            this.TP_ID = Convert.ToDecimal(pTp_id);

            // The array mirrors the constructor's parameter order, so adding or moving a column
            // means changing both.
            this.BuildRow(this.Row, new object[] { pTtbmt_id, pTtbmt_extnbr, pTtbdt_id, pTtbmt_desc, pTp_nameoncard, pTtbdt_date, pTtbmt_status, pTtbdt_status, pTp_id });
        }

        public decimal TTBMT_ID
        {
            get { return this._TTBMT_ID; }
            // Writes only the field, not Row.
            set { this._TTBMT_ID = value; }
        }

        public decimal TTBMT_EXTNBR
        {
            get { return this._TTBMT_EXTNBR; }
            set { this._TTBMT_EXTNBR = value; }
        }

        public decimal TTBDT_ID
        {
            get { return this._TTBDT_ID; }
            set { this._TTBDT_ID = value; }
        }

        public string TTBMT_DESC
        {
            get { return this._TTBMT_DESC; }
            set { this._TTBMT_DESC = value; }
        }

        public string TP_NAMEONCARD
        {
            get { return this._TP_NAMEONCARD; }
            set { this._TP_NAMEONCARD = value; }
        }

        public System.DateTime TTBDT_DATE
        {
            get { return this._TTBDT_DATE; }
            set { this._TTBDT_DATE = value; }
        }

        public string TTBMT_STATUS
        {
            get { return this._TTBMT_STATUS; }
            set { this._TTBMT_STATUS = value; }
        }

        public string TTBDT_STATUS
        {
            get { return this._TTBDT_STATUS; }
            set { this._TTBDT_STATUS = value; }
        }

        public decimal TP_ID
        {
            get { return this._TP_ID; }
            set { this._TP_ID = value; }
        }
    }
}
