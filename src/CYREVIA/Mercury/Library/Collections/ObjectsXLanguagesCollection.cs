/*
 * Declares a collection of Class.ObjectsXLanguages records from the OBJECTSXLANGUAGES table. It
 * has a paged constructor that takes raw filter text and a second constructor that loads the whole
 * table. Any reference to this type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ObjectsXLanguagesCollection : CollectionBase
    {
        public ObjectsXLanguagesCollection() : base() { }
		
        public ObjectsXLanguagesCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ObjectsXLanguages), NumberofRegs, Page, "SELECT OBJ_ID,LNG_ID,OBJLNG_DESC,OBJLNG_CAPTION,OBJLNG_HINT,OBJLNG_STATUS,OBJLNG_REGDATE,OBJLNG_REGUSER FROM OBJECTSXLANGUAGES " + Filter)
        { }
        
        /// <summary>
        /// This query has no WHERE clause, so it reads every row of the table, sorted by
        /// OBJLNG_DESC.
        /// </summary>
        public ObjectsXLanguagesCollection(bool All) : base(typeof(Class.ObjectsXLanguages), "SELECT OBJ_ID,LNG_ID,OBJLNG_DESC,OBJLNG_CAPTION,OBJLNG_HINT,OBJLNG_STATUS,OBJLNG_REGDATE,OBJLNG_REGUSER FROM OBJECTSXLANGUAGES " + (All ? "" : "") + " ORDER BY OBJLNG_DESC")
        { }
        
    }
}
