/*
 * Supplies a paged HOLIDAYS query, sorted by HOL_DESC, to the base collection constructor with the
 * Holidays element type.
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
    public sealed class HolidaysCollection : CollectionBase
	{
		/// <summary>
		/// HOL_ID and HOL_TYPE are cast to DECIMAL and aliased back to their own names. Filter must
		/// be empty or a WHERE clause.
		/// </summary>
		public HolidaysCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(Holidays), NumberofRegs, Page, new object[1] { "SELECT CAST(HOL_ID AS DECIMAL) HOL_ID,HOL_DATE,HOL_DESC,HOL_STATUS,HOL_REGDATE,HOL_REGUSER,Cast(HOL_TYPE as decimal)HOL_TYPE FROM HOLIDAYS " + Filter + "" +
			" ORDER BY HOL_DESC " })
		{}
	}
}
