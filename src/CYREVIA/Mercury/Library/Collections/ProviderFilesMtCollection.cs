/*
 * Declares a collection of Class.ProviderFilesMt records paged out of the PROVIDERFILESMT table.
 * The caller's Filter follows the table name directly, and any reference to the type is a compile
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
    public sealed class ProviderFilesMtCollection : CollectionBase
    {
        public ProviderFilesMtCollection() : base() { }
		
        public ProviderFilesMtCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ProviderFilesMt), NumberofRegs, Page, "SELECT PF_ID,PF_SEQNBR,PRV_ID,PF_STATUS,PF_ERROR,PF_REGDATE,PF_REGUSER FROM PROVIDERFILESMT " + Filter)
        { }
        
    }
}
