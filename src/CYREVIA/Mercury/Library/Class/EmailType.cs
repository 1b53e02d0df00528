using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// E-mail type, a row of EMAILTYPES as EmailTypeCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class EmailType : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _EMT_ID;
        private string _EMT_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public EmailType(object pEmt_id, object pEmt_desc)
        {
            this.EMT_ID = Convert.ToDecimal(pEmt_id);
            this.EMT_DESC = Convert.ToString(pEmt_desc);

            this.BuildRow(this.Row, new object[] { pEmt_id, pEmt_desc });
        }

        public decimal EMT_ID
        {
            get { return this._EMT_ID; }
            set { this._EMT_ID = value; }
        }

        public string EMT_DESC
        {
            get { return this._EMT_DESC; }
            set { this._EMT_DESC = value; }
        }
    }
}
