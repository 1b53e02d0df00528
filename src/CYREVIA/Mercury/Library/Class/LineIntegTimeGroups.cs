/*
 * Holds one integration time group row. The constructor takes the raw column values as objects, in
 * the order of the collection's SELECT. It converts each value into its typed property. It then
 * hands the same unconverted values, in that same order, to BuildRow together with the inherited
 * Row.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Integration time group, a row of LINEINTEGTIMEGROUPS as LineIntegTimeGroupsCollection lists it (combo: LITG_DESC / LITG_ID).
    /// </summary>
    [Serializable]
    public sealed class LineIntegTimeGroups : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _LITG_ID;
        private string _LITG_STATUS;
        private System.DateTime _LITG_REGDATE;
        private string _LITG_REGUSER;
        private string _LITG_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public LineIntegTimeGroups(object pLitg_id, object pLitg_status, object pLitg_regdate, object pLitg_reguser, object pLitg_desc)
        {
            // Convert.ToDecimal throws InvalidCastException on DBNull, so the id column must hold
            // a value.
            this.LITG_ID = Convert.ToDecimal(pLitg_id);
            this.LITG_STATUS = Convert.ToString(pLitg_status);
            // A DBNull registration date also throws here, while DBNull text columns become empty
            // strings through Convert.ToString.
            this.LITG_REGDATE = Convert.ToDateTime(pLitg_regdate);
            this.LITG_REGUSER = Convert.ToString(pLitg_reguser);
            this.LITG_DESC = Convert.ToString(pLitg_desc);

            // The row receives the raw arguments, so a DBNull description stays DBNull in the row
            // while LITG_DESC holds an empty string.
            this.BuildRow(this.Row, new object[] { pLitg_id, pLitg_status, pLitg_regdate, pLitg_reguser, pLitg_desc });
        }

        public decimal LITG_ID
        {
            get { return this._LITG_ID; }
            set { this._LITG_ID = value; }
        }

        public string LITG_STATUS
        {
            get { return this._LITG_STATUS; }
            set { this._LITG_STATUS = value; }
        }

        public System.DateTime LITG_REGDATE
        {
            get { return this._LITG_REGDATE; }
            set { this._LITG_REGDATE = value; }
        }

        public string LITG_REGUSER
        {
            get { return this._LITG_REGUSER; }
            set { this._LITG_REGUSER = value; }
        }

        public string LITG_DESC
        {
            get { return this._LITG_DESC; }
            set { this._LITG_DESC = value; }
        }
    }
}
