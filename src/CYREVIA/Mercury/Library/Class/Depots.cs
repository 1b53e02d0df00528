/*
 * Holds one DEPOTS record: the constructor converts each column value into its typed property and
 * keeps the raw values in the inherited Row. Row's columns are named after these properties in
 * declaration order. So the constructor's argument order, the SELECT column order and the property
 * order must stay the same.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Depot, a row of DEPOTS as DepotsCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class Depots : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _DP_ID;
        private string _DP_DESC;
        private string _DP_STATUS;
        private System.DateTime _DP_REGDATE;
        private string _DP_REGUSER;
        private string _DP_IP;
        private string _DP_OUTBOXPATH;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public Depots(object pDp_id, object pDp_desc, object pDp_status, object pDp_regdate, object pDp_reguser, object pDp_ip, object pDp_outboxpath)
        {
            // With DBNull, the Convert calls for DP_ID and DP_REGDATE throw. Object.List then
            // retries with null, which gives 0 and DateTime.MinValue. The string properties get an
            // empty string in both cases.
            this.DP_ID = Convert.ToDecimal(pDp_id);
            this.DP_DESC = Convert.ToString(pDp_desc);
            this.DP_STATUS = Convert.ToString(pDp_status);
            this.DP_REGDATE = Convert.ToDateTime(pDp_regdate);
            this.DP_REGUSER = Convert.ToString(pDp_reguser);
            this.DP_IP = Convert.ToString(pDp_ip);
            this.DP_OUTBOXPATH = Convert.ToString(pDp_outboxpath);

            // Stores the unconverted values by position, so column 0 (DP_ID) gets pDp_id and so
            // on. Nulls become DBNull.
            this.BuildRow(this.Row, new object[] { pDp_id, pDp_desc, pDp_status, pDp_regdate, pDp_reguser, pDp_ip, pDp_outboxpath });
        }

        public decimal DP_ID
        {
            get { return this._DP_ID; }
            set { this._DP_ID = value; }
        }

        public string DP_DESC
        {
            get { return this._DP_DESC; }
            set { this._DP_DESC = value; }
        }

        public string DP_STATUS
        {
            get { return this._DP_STATUS; }
            set { this._DP_STATUS = value; }
        }

        public System.DateTime DP_REGDATE
        {
            get { return this._DP_REGDATE; }
            set { this._DP_REGDATE = value; }
        }

        public string DP_REGUSER
        {
            get { return this._DP_REGUSER; }
            set { this._DP_REGUSER = value; }
        }

        public string DP_IP
        {
            get { return this._DP_IP; }
            set { this._DP_IP = value; }
        }

        public string DP_OUTBOXPATH
        {
            get { return this._DP_OUTBOXPATH; }
            set { this._DP_OUTBOXPATH = value; }
        }
    }
}
