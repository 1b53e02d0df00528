/*
 * Builds DISCOUNTTYPES queries and passes them, with the DiscountTypes element type, to the base
 * collection constructors. The class is obsolete at error level.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Summary description for DiscountTypesCollection.
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DiscountTypesCollection : CollectionBase
    {
        #region Constructors

        public DiscountTypesCollection()
            : base()
        { }
        
        /// <summary>
        /// Filter goes directly after the table name, so it must be empty or a WHERE clause. This
        /// query has no ORDER BY.
        /// </summary>
        public DiscountTypesCollection(Int32 Page,Int32 NumberofRegs, String Filter) :base(typeof(DiscountTypes),NumberofRegs,Page,new object[1]{"SELECT DT_ID,DT_DESC FROM DISCOUNTTYPES " + Filter})
        {}
        
        /// <summary>
        /// Both branches add only spaces, so All has no effect on the query. The rows come back
        /// sorted by DT_DESC.
        /// </summary>
        public DiscountTypesCollection(Boolean All):base(typeof(DiscountTypes), new object[1]{"SELECT DT_ID,DT_DESC FROM DISCOUNTTYPES "+ (All ? " " : "") + " ORDER BY DT_DESC"})
	    { }
        #endregion

    }
}
