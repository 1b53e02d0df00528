/*
 * Declares a collection of Class.ObjectTranslationmt records from the OBJECTTRANSLATIONMT table,
 * loaded either by page with a caller filter or in one query filtered by status. Any reference to
 * this type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ObjectTranslationmtCollection : CollectionBase
    {
        public ObjectTranslationmtCollection() : base() { }
		
        public ObjectTranslationmtCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ObjectTranslationmt), NumberofRegs, Page, "SELECT OTM_ID,OTM_DESC,OTM_STATUS,OTM_REGDATE,OTM_REGUSER FROM OBJECTTRANSLATIONMT " + Filter)
        { }
        
        /// <summary>
        /// All = true returns every row. All = false keeps only rows where OTM_STATUS = 'A'.
        /// </summary>
        public ObjectTranslationmtCollection(bool All) : base(typeof(Class.ObjectTranslationmt), "SELECT OTM_ID,OTM_DESC,OTM_STATUS,OTM_REGDATE,OTM_REGUSER FROM OBJECTTRANSLATIONMT " + (All ? " " : "WHERE OTM_STATUS = 'A'"))
        { }
        
    }
}
