using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Line range, a row of LINERANGE as LineRangeCollection lists it (combo: LR_DESC / LR_ID).
    /// </summary>
    [Serializable]
    public sealed class LineRange : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _LR_ID;
        private string _LR_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public LineRange(object pLr_id, object pLr_desc)
        {
            this.LR_ID = Convert.ToDecimal(pLr_id);
            this.LR_DESC = Convert.ToString(pLr_desc);

            this.BuildRow(this.Row, new object[] { pLr_id, pLr_desc });
        }

        public decimal LR_ID
        {
            get { return this._LR_ID; }
            set { this._LR_ID = value; }
        }

        public string LR_DESC
        {
            get { return this._LR_DESC; }
            set { this._LR_DESC = value; }
        }
    }
}
