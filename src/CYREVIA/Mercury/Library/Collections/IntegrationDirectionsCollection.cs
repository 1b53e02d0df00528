/*
 * Passes INTEGRATIONDIRECTIONS queries, with the IntegrationDirections element type, to the base
 * collection constructors. Neither query sorts its rows.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class IntegrationDirectionsCollection : CollectionBase
	{

        #region Constructors

        public IntegrationDirectionsCollection()
            : base()
        { }

        /// <summary>
        /// Filter ends the query, so it must be empty or a WHERE clause.
        /// </summary>
        public IntegrationDirectionsCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(IntegrationDirections), NumberofRegs, Page, new object[1] { "SELECT IDR_ID,IDR_DESC,IDR_STATUS,IDR_REGDATE,IDR_REGUSER FROM " +
			"INTEGRATIONDIRECTIONS " + Filter + "" })
		{}

		/// <summary>
		/// Both branches add only spaces, so true and false select every row in the same way. This
		/// constructor uses the non-paged base signature.
		/// </summary>
		public IntegrationDirectionsCollection(Boolean All)
            : base(typeof(IntegrationDirections), new object[1] { "SELECT IDR_ID,IDR_DESC,IDR_STATUS,IDR_REGDATE,IDR_REGUSER FROM " +
			"INTEGRATIONDIRECTIONS " + (All ? " " : "") + "" })
		{}
        #endregion
	}
}
