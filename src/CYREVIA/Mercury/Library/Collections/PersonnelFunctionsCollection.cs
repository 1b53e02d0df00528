/*
 * Declares a collection of PersonnelFunctions records paged out of the PERSONNELFUNCTIONS table.
 * The caller's Filter goes right after the table name, and any reference to the type is a compile
 * error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class PersonnelFunctionsCollection : CollectionBase
    {
        public PersonnelFunctionsCollection() : base() { }
		
        public PersonnelFunctionsCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(PersonnelFunctions), NumberofRegs, Page, "SELECT PF_ID,PRST_ID,PF_DESC,PF_STATUS,PF_REGDATE,PF_REGUSER FROM PERSONNELFUNCTIONS " + Filter)
        { }
        
    }
}
