/*
 * Queries HOLIDAYTYPES sorted by HT_DESC for the base collection constructor. Both constructors
 * use the paged base signature.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class HolidayTypesCollection : CollectionBase
	{
		/// <summary>
		/// Filter is placed before ORDER BY, so it must be empty or a WHERE clause.
		/// </summary>
		public HolidayTypesCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(HolidayTypes), NumberofRegs, Page, new object[1] { "SELECT HT_ID,HT_DESC,HT_STATUS,HT_REGDATE,HT_REGUSER FROM HOLIDAYTYPES " + Filter + "" +
			" ORDER BY HT_DESC " })
		{}

		/// <summary>
		/// Passes 1000 as NumberofRegs and 1 as Page. When All is false, only rows with HT_STATUS
		/// 'A' are selected.
		/// </summary>
		public HolidayTypesCollection(Boolean All)
            : base(typeof(HolidayTypes), 1000, 1, new object[1] { "SELECT HT_ID,HT_DESC,HT_STATUS,HT_REGDATE,HT_REGUSER FROM HOLIDAYTYPES " + (All ? " " : "WHERE HT_STATUS = 'A'") + "" +
			" ORDER BY HT_DESC " })
		{}
	}
}
