/*
 * Builds a paged query over EXPORTLOCATIONS for the base collection constructor, with
 * ExportLocations as the element type.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Description for ExportLocationsCollection.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ExportLocationsCollection : CollectionBase
	{
		#region Constructors
		
		/// <summary>
		/// The two literals join as "EL_PHONENBR ,EL_PATH", and the leading comma in the second
		/// literal keeps the column list valid. Filter must be empty or a WHERE clause.
		/// </summary>
		public ExportLocationsCollection(Int32 Page,Int32 NumberofRegs, String Filter) : base (typeof(ExportLocations), NumberofRegs, Page, new object[1]{"SELECT EL_CODE,EL_PHONENBR " +
            ",EL_PATH,EL_LOGONID,EL_PASSWORD,EL_REGDATE,EL_STATUS,EL_REGUSER FROM EXPORTLOCATIONS "+ Filter})
		{}

		#endregion
	}
}
