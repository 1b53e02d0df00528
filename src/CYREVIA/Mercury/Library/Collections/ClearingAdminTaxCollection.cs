/*
 * Builds ClearingAdminTax collections, including each row's start and end columns, from
 * CLEARINGADMINTAX through its CollectionBase base, either with no query or as a filtered page.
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
	public sealed class ClearingAdminTaxCollection : CollectionBase
	{
		public ClearingAdminTaxCollection():base()
		{}
		/// <summary>
		/// The two literals join into one statement ending "FROM CLEARINGADMINTAX ". Filter, if
		/// used, must begin with WHERE, and no ORDER BY is added on this side.
		/// </summary>
		public ClearingAdminTaxCollection(int Page, int NumberofRegs, string Filter):
									base(
									typeof(ClearingAdminTax),NumberofRegs, Page ,
									"SELECT CATX_ID,CATX_VALUE,TP_ID,CATX_REGDATE,CATX_STATUS,CATX_REGUSER, CATX_START, CATX_END " +
									"FROM CLEARINGADMINTAX " + Filter)
		{}
	}
}
