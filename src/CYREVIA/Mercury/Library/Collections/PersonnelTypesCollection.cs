/*
 * Declares a collection of PersonnelTypes records from the PERSONNELTYPES table. Any reference to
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
    public sealed class PersonnelTypesCollection : CollectionBase
    {
        public PersonnelTypesCollection() : base() { }
		
        public PersonnelTypesCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(PersonnelTypes), NumberofRegs, Page, "SELECT PRST_ID,PRST_DESC,PRST_STATUS,PRST_REGDATE,PRST_REGUSER FROM PERSONNELTYPES " + Filter)
        { }
        
        /// <summary>
        /// This constructor passes a fixed 1000 and 1 in the page-size and page-number positions
        /// that the paged constructor uses. All = false keeps only rows with PRST_STATUS = 'A', and
        /// rows are sorted by PRST_DESC.
        /// </summary>
        public PersonnelTypesCollection(bool All) : base(typeof(PersonnelTypes), 1000 , 1, "SELECT PRST_ID,PRST_DESC,PRST_STATUS,PRST_REGDATE,PRST_REGUSER FROM PERSONNELTYPES  " + (All ? " " : "WHERE PRST_STATUS = 'A'") + " ORDER BY PRST_DESC ")
        { }
        
    }
}
