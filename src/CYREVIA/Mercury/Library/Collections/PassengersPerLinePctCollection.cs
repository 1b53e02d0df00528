/*
 * Builds paged PassengersPerLinePct collections from PASSENGERSPERLINEPCT, ordered by
 * PPLP_STARTDATE, through its CollectionBase base.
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
	public sealed class PassengersPerLinePctCollection : CollectionBase
	{
		public PassengersPerLinePctCollection():base() {}
		/// <summary>
		/// Filter goes between the table name and " ORDER BY PPLP_STARTDATE", so it can restrict by
		/// TP_ID or LD_ID but must not add its own sort.
		/// </summary>
		public PassengersPerLinePctCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(PassengersPerLinePct), NumberofRegs, Page,
											 "SELECT PPLP_ID,TP_ID,LD_ID,PPLP_PERCENTAGE,PPLP_STARTDATE,PPLP_STATUS,PPLP_REGDATE,PPLP_REGUSER FROM PASSENGERSPERLINEPCT " + Filter + " ORDER BY PPLP_STARTDATE")
		{}
	}
}
