/*
 * Passes a paged FORMS query, sorted by FRM_DESC, to the base collection constructor with the
 * Forms element type.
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
    public sealed class FormsCollection : CollectionBase
	{
		/// <summary>
		/// Filter sits before ORDER BY, so it must be empty or a WHERE clause.
		/// </summary>
		public FormsCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(Forms), NumberofRegs, Page, new object[1] { "SELECT FRM_ID,FRM_DESC,FRM_STATUS,FRM_REGDATE,FRM_REGUSER FROM FORMS " + Filter + " ORDER BY FRM_DESC" })
		{}
	}
}
