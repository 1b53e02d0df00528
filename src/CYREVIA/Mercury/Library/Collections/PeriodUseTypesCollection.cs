/*
 * Declares a collection of Class.PeriodUseTypes records from the PERIODUSETYPES table. Both
 * constructors always sort the rows by PUT_ID and then PUT_DESC. Any reference to this type is a
 * compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class PeriodUseTypesCollection : CollectionBase
    {
        public PeriodUseTypesCollection() : base() { }
		
        /// <summary>
        /// Filter is placed between the table name and ORDER BY, so it must start with WHERE and
        /// must not contain its own ordering.
        /// </summary>
        public PeriodUseTypesCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.PeriodUseTypes), NumberofRegs, Page, "SELECT PUT_ID,PUT_DESC,PUT_STATUS,PUT_REGDATE,PUT_REGUSER FROM PERIODUSETYPES " + Filter + " ORDER BY PUT_ID,PUT_DESC")
        { }
        
        /// <summary>
        /// All = false adds WHERE PUT_STATUS = 'A'. All = true leaves the table unfiltered.
        /// </summary>
        public PeriodUseTypesCollection(bool All) : base(typeof(Class.PeriodUseTypes), "SELECT PUT_ID,PUT_DESC,PUT_STATUS,PUT_REGDATE,PUT_REGUSER FROM PERIODUSETYPES " + (All ? " " : "WHERE PUT_STATUS = 'A'") + " ORDER BY PUT_ID,PUT_DESC")
        { }
        
    }
}
