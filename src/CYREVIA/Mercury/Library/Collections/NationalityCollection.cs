/*
 * Declares a collection of Class.Nationality records that are paged out of the NATIONALITY table.
 * The caller's Filter text goes right after the table name, and any reference to the type is a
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
    public sealed class NationalityCollection : CollectionBase
    {
        public NationalityCollection() : base() { }
		
        public NationalityCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.Nationality), NumberofRegs, Page, "SELECT NAT_ID,NAT_DESC FROM NATIONALITY " + Filter)
        { }
        
    }
}
