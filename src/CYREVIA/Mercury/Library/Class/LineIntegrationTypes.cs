using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Integration origin type (CODE "L" line, "I" integration) as LineIntegrationTypesCollection builds it (combo: DESC / CODE).
    /// </summary>
    [Serializable]
    public sealed class LineIntegrationTypes : CYREVIA.Mercury.Library.Base.Object
    {
        private string _CODE;
        private string _DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public LineIntegrationTypes(object pCode, object pDesc)
        {
            this.CODE = Convert.ToString(pCode);
            this.DESC = Convert.ToString(pDesc);

            this.BuildRow(this.Row, new object[] { pCode, pDesc });
        }

        public string CODE
        {
            get { return this._CODE; }
            set { this._CODE = value; }
        }

        public string DESC
        {
            get { return this._DESC; }
            set { this._DESC = value; }
        }
    }
}
