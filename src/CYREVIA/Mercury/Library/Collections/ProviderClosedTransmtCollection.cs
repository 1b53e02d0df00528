/*
 * Declares a collection of Class.ProviderClosedTransmt records paged out of the
 * PROVIDERCLOSEDTRANSMT table. The caller's Filter follows the table name directly, and any
 * reference to the type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ProviderClosedTransmtCollection : CollectionBase
    {
        public ProviderClosedTransmtCollection() : base() { }
		
        public ProviderClosedTransmtCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ProviderClosedTransmt), NumberofRegs, Page, "SELECT PCTM_ID,PCTM_INITVIG,PCTM_ENDVIG,SP_ID,PCTM_REGDATE,PCTM_REGUSER,PCTM_STATUS FROM PROVIDERCLOSEDTRANSMT " + Filter)
        { }
        
    }
}
