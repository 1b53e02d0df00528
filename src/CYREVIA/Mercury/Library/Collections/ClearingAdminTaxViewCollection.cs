/*
 * Builds ClearingAdminTaxView collections from the view VW_CLEARINGTAX through its CollectionBase
 * base. Per TP_ID the view supplies the name on card, a current value with start and end, and a
 * next value with a start only.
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
	public sealed class ClearingAdminTaxViewCollection : CollectionBase
	{
		public ClearingAdminTaxViewCollection():base()
		{
		}
		/// <summary>
		/// Seven columns are selected in a fixed order. Filter follows the view name directly and
		/// no ORDER BY is added. NumberofRegs is passed before Page.
		/// </summary>
		public ClearingAdminTaxViewCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(ClearingAdminTaxView), NumberofRegs, Page,
                                            @"SELECT TP_ID,
                                                     TP_NAMEONCARD,
                                                     CURRENT_VALUE,
                                                     CURRENT_VALUESTART,
                                                     CURRENT_VALUEEND,
                                                     NEXT_VALUE,
                                                     NEXT_VALUESTART
                                            FROM VW_CLEARINGTAX " + Filter)
		{}
	}
}
