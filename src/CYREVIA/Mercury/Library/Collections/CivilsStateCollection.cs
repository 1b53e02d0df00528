/*
 * Builds CivilState collections from CS_ID and CS_DESC of CIVILSTATUSES through its CollectionBase
 * base. The parameterless constructor passes no query, while the paged one appends the caller's
 * filter.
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
	public sealed class CivilsStateCollection : CollectionBase
	{
		public CivilsStateCollection():base() {}
		/// <summary>
		/// Filter is appended unchanged after the table name, and NumberofRegs goes to the base
		/// ahead of Page.
		/// </summary>
		public CivilsStateCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(CivilState), NumberofRegs, Page,
											"SELECT CS_ID,CS_DESC FROM CIVILSTATUSES " +	Filter)
		{}
	}
}
