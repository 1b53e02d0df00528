/*
 * Maps LOCATIONS rows to Class.Locations items by giving the base collection the item type and a
 * SELECT text. The Obsolete error flag turns every reference into a compile error.
 */
using System;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LocationsCollection : CollectionBase
    {
        #region Constructor Source
        public LocationsCollection() : base() { }
        #endregion
    
        #region Constructor Output
        /// <summary>
        /// Filter is appended right after the table name, so it must supply any WHERE or ORDER BY
        /// itself. NumberofRegs precedes Page.
        /// </summary>
        public LocationsCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Class.Locations), NumberofRegs, Page, "SELECT LOC_CODE,LOC_DESC,LOC_STATUS,LOC_REGDATE,LOC_REGUSER FROM LOCATIONS " + Filter) {}
        /// <summary>
        /// Rows come back ordered by LOC_DESC.
        /// </summary>
        public LocationsCollection(bool All) : base(typeof(Class.Locations), "SELECT LOC_CODE,LOC_DESC,LOC_STATUS,LOC_REGDATE,LOC_REGUSER FROM LOCATIONS " + (All ? "" : "") + " ORDER BY LOC_DESC") { }
        #endregion
    }
}
