/*
 * Maps LINETYPES rows to Class.LineTypes items by passing the type and a SELECT text to the base
 * collection. It is marked Obsolete as an error, so no code compiles against it.
 */
using System;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineTypesCollection : CollectionBase
    {
        #region Constructor Source
        public LineTypesCollection() : base() { }
        #endregion

        #region Constructor Output
        /// <summary>
        /// Filter follows the table name directly, so a caller passes a full WHERE or ORDER clause
        /// or an empty string. NumberofRegs precedes Page in the base call.
        /// </summary>
        public LineTypesCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.LineTypes), NumberofRegs, Page, "SELECT LT_CODE,LT_DESC,LT_VALCODE,LT_STATUS,LT_REGDATE,LT_REGUSER FROM LINETYPES " + Filter)
        {
            
        }
        /// <summary>
        /// With All false, only rows whose LT_STATUS is 'A' are read. Either way the results are
        /// sorted by LT_DESC.
        /// </summary>
        public LineTypesCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.LineTypes), "SELECT LT_CODE,LT_DESC,LT_VALCODE,LT_STATUS,LT_REGDATE,LT_REGUSER FROM LINETYPES " + (All ? " " : "WHERE LT_STATUS = 'A'") + " ORDER BY LT_DESC") { }
        #endregion
    }
}
