/*
 * Builds HOTLISTREASON queries for the base collection constructors, with the HotlistReason
 * element type.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class HotlistReasonCollection : CollectionBase
	{

        #region Constructors

        /// <summary>
        /// Filter is appended directly after the table name and nothing follows it. This query
        /// neither limits HLR_TYPE nor sorts.
        /// </summary>
        public HotlistReasonCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(HotlistReason), NumberofRegs, Page, new object[1] { "SELECT HLR_ID,HLR_DESC,HLR_TYPE,HLR_ACTION,HLR_STATUS,HLR_REGDATE,HLR_REGUSER,HLR_REACTIVATIONDAYQTY FROM " +
			"HOTLISTREASON " + Filter + "" })
		{}

		/// <summary>
		/// Only rows with HLR_TYPE 'C' are ever selected. When All is false, AND HLR_STATUS = 'A'
		/// is also added. The query uses 1000 as NumberofRegs and 1 as Page, sorted by HLR_DESC.
		/// </summary>
		public HotlistReasonCollection(Boolean All)
            : base(typeof(HotlistReason), 1000, 1, new object[1] { "SELECT HLR_ID,HLR_DESC,HLR_TYPE,HLR_ACTION,HLR_STATUS,HLR_REGDATE,HLR_REGUSER,HLR_REACTIVATIONDAYQTY FROM " +
			"HOTLISTREASON WHERE HLR_TYPE = 'C' " + (All ? " " : "AND HLR_STATUS = 'A'") + "" + " ORDER BY HLR_DESC " })
		{}
        #endregion
	}
}
