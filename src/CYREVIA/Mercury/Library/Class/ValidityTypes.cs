using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Validity type, a row of VALIDITYTYPES as ValidityTypesCollection lists it (combo: VT_DESC / VT_ID).
    /// </summary>
    [Serializable]
    public sealed class ValidityTypes : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _VT_ID;
        private string _VT_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public ValidityTypes(object pVt_id, object pVt_desc)
        {
            this.VT_ID = Convert.ToDecimal(pVt_id);
            this.VT_DESC = Convert.ToString(pVt_desc);

            this.BuildRow(this.Row, new object[] { pVt_id, pVt_desc });
        }

        public decimal VT_ID
        {
            get { return this._VT_ID; }
            set { this._VT_ID = value; }
        }

        public string VT_DESC
        {
            get { return this._VT_DESC; }
            set { this._VT_DESC = value; }
        }
    }
}
