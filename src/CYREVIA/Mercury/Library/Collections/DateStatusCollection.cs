/*
 * Sends DATESTATUS queries, sorted by DS_DESC, to the base collection constructors together with
 * the DateStatus element type. Any use is a compile error because of the Obsolete flag.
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
	/// Summary description for DateStatusCollection.
	/// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DateStatusCollection : CollectionBase
	{
		#region Constructors
		
		/// <summary>
		/// Filter sits between the table name and ORDER BY, so it must be empty or a WHERE clause.
		/// </summary>
		public DateStatusCollection(Int32 Page,Int32 NumberofRegs, String Filter) :base(typeof(DateStatus), NumberofRegs, Page, new object[1]{"SELECT DS_ID,DS_DESC FROM DATESTATUS " + Filter + " ORDER BY DS_DESC "})
		{}
		/// <summary>
		/// Both branches of the conditional add only spaces, so true and false produce the same
		/// unfiltered query.
		/// </summary>
		public DateStatusCollection(Boolean All):base(typeof(DateStatus), new object[1]{"SELECT DS_ID,DS_DESC FROM DATESTATUS  "+ (All ? " " : "") + " ORDER BY DS_DESC "})
		{}


        public DateStatusCollection()
            : base()
        { }
		#endregion
	}
}
