/*
 * Builds OperationArea collections from OPERATIONAREA through its CollectionBase base, as a
 * filtered page or a sorted full or active-only list.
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
	public sealed class OperationAreaCollection : CollectionBase
	{
		public OperationAreaCollection():base() {}
		/// <summary>
		/// Filter is appended unchanged with nothing after it, and NumberofRegs precedes Page in
		/// the base call.
		/// </summary>
		public OperationAreaCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(OperationArea), NumberofRegs, Page,
                                             "SELECT OA_ID,OA_DESC,OA_STATUS,OA_REGDATE,OA_REGUSER FROM OPERATIONAREA " + Filter)
        {}

        /// <summary>
        /// With All = false the statement ends "FROM OPERATIONAREA WHERE OA_STATUS = 'A' ORDER BY
        /// OA_DESC". With All = true the empty string leaves "FROM OPERATIONAREA  ORDER BY
        /// OA_DESC", so all rows come back sorted.
        /// </summary>
        public OperationAreaCollection(bool All):
			base(typeof(OperationArea), 
                    "SELECT OA_ID,OA_DESC,OA_STATUS,OA_REGDATE,OA_REGUSER FROM OPERATIONAREA " + (All ? "" : "WHERE OA_STATUS = 'A'") + " ORDER BY OA_DESC")
        { }
    }
}
