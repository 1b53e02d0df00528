/*
 * Builds paged Consortium collections from CONSORTIUM through its CollectionBase base.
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
	public sealed class ConsortiumCollection : CollectionBase
	{
		public ConsortiumCollection():base() {}
		/// <summary>
		/// ORDER BY 1 sorts by the first selected column, CSD_ID, so moving another column to the
		/// front changes the order. Filter comes before the sort and must hold no ORDER BY.
		/// </summary>
		public ConsortiumCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(Consortium), NumberofRegs, Page,
											"SELECT CSD_ID,CSD_DESC,TP_ID, CSD_REGDATE,CSD_REGSTATUS,CSD_REGUSER FROM CONSORTIUM " +	Filter + " ORDER BY 1")
		{}
	}
}
