/*
 * Builds ClearingOrder collections from a statement the caller writes in full, unlike the sibling
 * collections that compose their own SELECT.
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
	/// <summary>
	/// Obsolete with the error flag. Unlike its siblings this class is not sealed.
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public class ClearingOrderCollection : CollectionBase
	{
        public ClearingOrderCollection() : base() { }
        /// <summary>
        /// Query reaches the base untouched, after NumberofRegs and Page in that order.
        /// </summary>
        public ClearingOrderCollection(int Page, int NumberofRegs, String Query):
									base(typeof(ClearingOrder), NumberofRegs, Page, Query)
		{}
    }
}
