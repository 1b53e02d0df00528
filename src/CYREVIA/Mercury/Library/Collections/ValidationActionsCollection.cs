/*
 * Builds ValidatorActions collections from VALIDATORACTIONS through its CollectionBase base,
 * either with no query, as a filtered page, or as the whole table.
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
	public sealed class ValidationActionsCollection : CollectionBase
	{
		public ValidationActionsCollection():base() {}
		/// <summary>
		/// Filter follows the table name with nothing after it, and NumberofRegs precedes Page in
		/// the base call.
		/// </summary>
		public ValidationActionsCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(ValidatorActions), NumberofRegs, Page,
											"SELECT VA_ID,VA_DESC,VA_STATUS,VA_REGDATE,VA_REGUSER FROM VALIDATORACTIONS " + Filter)
		{}
        /// <summary>
        /// Selects the same five columns with no WHERE clause, so rows of any VA_STATUS are
        /// included, and passes no page arguments.
        /// </summary>
        public ValidationActionsCollection(bool All):
            base(typeof(ValidatorActions),
                    "SELECT VA_ID,VA_DESC,VA_STATUS,VA_REGDATE,VA_REGUSER FROM VALIDATORACTIONS")
        {}
	}
}
