using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Origin line of an active integration (LINEINTEGRATION joined to LINEMT) as LineIntegrationSearchCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class LineIntegrationSearch : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _LI_ORIG_LMID;
        private string _LM_DESCSHORT;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public LineIntegrationSearch(object pLi_orig_lmid, object pLm_descshort)
        {
            this.LI_ORIG_LMID = Convert.ToDecimal(pLi_orig_lmid);
            this.LM_DESCSHORT = Convert.ToString(pLm_descshort);

            this.BuildRow(this.Row, new object[] { pLi_orig_lmid, pLm_descshort });
        }

        public decimal LI_ORIG_LMID
        {
            get { return this._LI_ORIG_LMID; }
            set { this._LI_ORIG_LMID = value; }
        }

        public string LM_DESCSHORT
        {
            get { return this._LM_DESCSHORT; }
            set { this._LM_DESCSHORT = value; }
        }
    }
}
