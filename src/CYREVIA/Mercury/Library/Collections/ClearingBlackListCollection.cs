/*
 * Builds ClearingBlackList collections from CLEARINGBLACKLIST, with rows keyed by CLB_ID and
 * carrying CSN and CLB_CRD_INTSNR, through its CollectionBase base.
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
	public sealed class ClearingBlackListCollection : CollectionBase
	{
		public ClearingBlackListCollection():base()
		{
		}
		/// <summary>
		/// Filter is appended after "FROM CLEARINGBLACKLIST " with nothing following it, so it may
		/// hold both a WHERE clause and its own ORDER BY.
		/// </summary>
		public ClearingBlackListCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(ClearingBlackList), NumberofRegs, Page,
											"SELECT CLB_ID,CSN,CLB_REGUSER,CLB_REGDATE,CLB_STATUS, CLB_CRD_INTSNR, clb_tpdesc "+
											"FROM CLEARINGBLACKLIST " + Filter)
		{}
	}
}
