/*
 * Turns one line-integration-group row into typed properties. The constructor converts the five
 * column values and also hands them, unconverted and in the same order, to the base row.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Line integration group, a row of LINEINTEGRATIONGROUPS as LineIntegrationGroupsCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class LineIntegrationGroups : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Backing fields for the five columns. The setters accept any value without checks.
        /// </summary>
        private decimal _LIG_ID;
        private string _LIG_DESC;
        private string _LIG_STATUS;
        private System.DateTime _LIG_REGDATE;
        private string _LIG_REGUSER;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public LineIntegrationGroups(object pLig_id, object pLig_desc, object pLig_status, object pLig_regdate, object pLig_reguser)
        {
            this.LIG_ID = Convert.ToDecimal(pLig_id);
            this.LIG_DESC = Convert.ToString(pLig_desc);
            this.LIG_STATUS = Convert.ToString(pLig_status);
            // Convert.ToDateTime throws for DBNull, so a NULL LIG_REGDATE in the result makes
            // construction fail. Null and DBNull text become "" instead.
            this.LIG_REGDATE = Convert.ToDateTime(pLig_regdate);
            this.LIG_REGUSER = Convert.ToString(pLig_reguser);

            // Keep this array aligned with the parameter order whenever columns are added or
            // removed.
            this.BuildRow(this.Row, new object[] { pLig_id, pLig_desc, pLig_status, pLig_regdate, pLig_reguser });
        }

        public decimal LIG_ID
        {
            get { return this._LIG_ID; }
            set { this._LIG_ID = value; }
        }

        public string LIG_DESC
        {
            get { return this._LIG_DESC; }
            set { this._LIG_DESC = value; }
        }

        public string LIG_STATUS
        {
            get { return this._LIG_STATUS; }
            set { this._LIG_STATUS = value; }
        }

        public System.DateTime LIG_REGDATE
        {
            get { return this._LIG_REGDATE; }
            set { this._LIG_REGDATE = value; }
        }

        public string LIG_REGUSER
        {
            get { return this._LIG_REGUSER; }
            set { this._LIG_REGUSER = value; }
        }
    }
}
