using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Telephone type, a row of TELEPHONETYPES as TelephoneTypesCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class TelephoneTypes : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _TT_ID;
        private string _TT_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public TelephoneTypes(object pTt_id, object pTt_desc)
        {
            this.TT_ID = Convert.ToDecimal(pTt_id);
            this.TT_DESC = Convert.ToString(pTt_desc);

            this.BuildRow(this.Row, new object[] { pTt_id, pTt_desc });
        }

        public decimal TT_ID
        {
            get { return this._TT_ID; }
            set { this._TT_ID = value; }
        }

        public string TT_DESC
        {
            get { return this._TT_DESC; }
            set { this._TT_DESC = value; }
        }
    }
}
