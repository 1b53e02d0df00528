/*
 * Builds paged Clearing collections from CLEARING through its CollectionBase base, sorted with the
 * highest CLR_ID first.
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
	public sealed class ClearingCollection : CollectionBase
	{
		public ClearingCollection():base() {}
		/// <summary>
		/// Filter sits between the table name and " ORDER BY CLR_ID DESC", so it may hold a WHERE
		/// clause but not a sort of its own. An empty Filter yields "FROM CLEARING  ORDER BY CLR_ID
		/// DESC".
		/// </summary>
		public ClearingCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(Clearing), NumberofRegs, Page,
											@"SELECT CLR_ID,CLR_PROCESS_DATE,CLR_PROCESS_START,CLR_PROCESS_FINISH,CLR_PROCESS_TRANS,CLR_PROCESS_MOV FROM CLEARING " +
                                            Filter + " ORDER BY CLR_ID DESC")
		{}
	}
}
