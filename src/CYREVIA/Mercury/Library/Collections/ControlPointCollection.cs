/*
 * Builds ControlPoint collections from CONTROLPOINT, sorted by CP_DESC, through its CollectionBase
 * base, either as one filtered page or as the whole table.
 */
using System;
using System.Collections;
using System.Data.Common;
using CYREVIA.Mercury.Library.Class;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Collections
{
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class ControlPointCollection : CollectionBase
	{
		public ControlPointCollection():base() {}
		/// <summary>
		/// Filter is placed before " ORDER BY CP_DESC", so it may add a WHERE clause but must not
		/// sort. NumberofRegs goes to the base ahead of Page.
		/// </summary>
		public ControlPointCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(ControlPoint), NumberofRegs, Page,
											"SELECT CP_ID,CP_DESC,CPT_ID,GB_ID,CP_EXTNBR,CP_STATUS,CP_REGDATE,CP_REGUSER FROM CONTROLPOINT " +	Filter + " ORDER BY CP_DESC")
		{}
        /// <summary>
        /// Same eight columns and sort, with no WHERE clause and no page arguments. Keep both
        /// column lists alike.
        /// </summary>
        public ControlPointCollection(bool All): base(typeof(ControlPoint), "SELECT CP_ID,CP_DESC,CPT_ID,GB_ID,CP_EXTNBR,CP_STATUS,CP_REGDATE,CP_REGUSER FROM CONTROLPOINT ORDER BY CP_DESC")
        {}
    }
}
