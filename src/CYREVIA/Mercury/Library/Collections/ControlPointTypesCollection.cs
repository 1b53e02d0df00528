/*
 * Builds ControlPointTypes collections of CPT_ID, CPT_DESC and CPT_CODE from CONTROLPOINTTYPES
 * sorted by CPT_DESC, as a filtered page or the full table.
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
	public sealed class ControlPointTypesCollection : CollectionBase
	{
		public ControlPointTypesCollection():base(){}
		/// <summary>
		/// NumberofRegs is passed before Page. Filter lands before the ORDER BY, so an empty string
		/// yields the whole table sorted.
		/// </summary>
		public ControlPointTypesCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(ControlPointTypes), NumberofRegs, Page,
											"SELECT CPT_ID,CPT_DESC,CPT_CODE FROM CONTROLPOINTTYPES " +	Filter + " ORDER BY CPT_DESC")
		{}
        /// <summary>
        /// Reads every row with no condition and no page arguments, in the same sort.
        /// </summary>
        public ControlPointTypesCollection(bool All): 
            base(typeof(ControlPointTypes), "SELECT CPT_ID,CPT_DESC,CPT_CODE FROM CONTROLPOINTTYPES ORDER BY CPT_DESC")
        { }
    }
}
