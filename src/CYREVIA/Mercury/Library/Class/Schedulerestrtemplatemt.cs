using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Schedule restriction template, a row of SCHEDULERESTRTEMPLATEMT as SchedulerestrtemplatemtCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class Schedulerestrtemplatemt : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _SRTM_ID;
        private string _SRTM_DESC;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public Schedulerestrtemplatemt(object pSrtm_id, object pSrtm_desc)
        {
            this.SRTM_ID = Convert.ToDecimal(pSrtm_id);
            this.SRTM_DESC = Convert.ToString(pSrtm_desc);

            this.BuildRow(this.Row, new object[] { pSrtm_id, pSrtm_desc });
        }

        public decimal SRTM_ID
        {
            get { return this._SRTM_ID; }
            set { this._SRTM_ID = value; }
        }

        public string SRTM_DESC
        {
            get { return this._SRTM_DESC; }
            set { this._SRTM_DESC = value; }
        }
    }
}
