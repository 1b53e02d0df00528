/*
 * Declares a collection of LINERANGE rows whose constructors only pass an item type and a SELECT
 * text to the base collection. The Obsolete attribute with true turns any reference into a compile
 * error.
 */
using System;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineRangeCollection : CollectionBase
    {
        #region Constructor Source
        public LineRangeCollection() : base() { }
        #endregion
    
        #region Constructor Output
        /// <summary>
        /// Filter is appended right after the table name, so it must carry its own WHERE or ORDER
        /// BY text. NumberofRegs is passed before Page.
        /// </summary>
        public LineRangeCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Class.LineRange), NumberofRegs, Page, "SELECT LR_ID,LR_DESC FROM LINERANGE " + Filter) {}
        public LineRangeCollection(bool All) : base(typeof(Class.LineRange), "SELECT LR_ID,LR_DESC FROM LINERANGE " + (All ? "" : "") + " LR_DESC") { }
        #endregion
    }
}
