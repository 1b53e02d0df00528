/*
 * Queries DOCUMENTTYPES for the base collection constructors. The using alias makes DocumentTypes
 * resolve to the Library.Class type, and that type is what the base receives as the element type.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;
using DocumentTypes = CYREVIA.Mercury.Library.Class.DocumentTypes;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Summary description for DocumentTypesCollection.
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DocumentTypesCollection : CollectionBase
    {
        #region Constructors

        public DocumentTypesCollection()
            : base()
        { }
        
        /// <summary>
        /// Filter must be empty or a WHERE clause, because it is appended straight after the table
        /// name. No sort order is requested.
        /// </summary>
        public DocumentTypesCollection(Int32 Page,Int32 NumberofRegs, String Filter) :base(typeof(DocumentTypes),NumberofRegs,Page,new object[1]{"SELECT DT_ID,DT_DESC,DT_MASK,DT_PRINTPRIORITY,DT_DUPALLOWED,DT_DUPACTION,DT_STATUS,DT_REGDATE,DT_REGUSER FROM DOCUMENTTYPES " + Filter})
        {}
        
        /// <summary>
        /// All is not read. The query always selects every row, sorted by DT_DESC.
        /// </summary>
        public DocumentTypesCollection(Boolean All):base(typeof(DocumentTypes),new object[1]{"SELECT DT_ID,DT_DESC,DT_MASK,DT_PRINTPRIORITY,DT_DUPALLOWED,DT_DUPACTION,DT_STATUS,DT_REGDATE,DT_REGUSER FROM DOCUMENTTYPES ORDER BY DT_DESC"})
	    { }

        #endregion

    }
}
