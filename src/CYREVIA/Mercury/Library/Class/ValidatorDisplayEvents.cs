using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Validator display event, a row of VALIDATORDISPLAYEVENTS as ValidatorDisplayEventsCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class ValidatorDisplayEvents : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _VDE_ID;
        private string _VDE_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public ValidatorDisplayEvents(object pVde_id, object pVde_desc)
        {
            this.VDE_ID = Convert.ToDecimal(pVde_id);
            this.VDE_DESC = Convert.ToString(pVde_desc);

            this.BuildRow(this.Row, new object[] { pVde_id, pVde_desc });
        }

        public decimal VDE_ID
        {
            get { return this._VDE_ID; }
            set { this._VDE_ID = value; }
        }

        public string VDE_DESC
        {
            get { return this._VDE_DESC; }
            set { this._VDE_DESC = value; }
        }
    }
}
