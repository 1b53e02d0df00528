/*
 * Declares a collection of Class.ProviderClosedTransdt records paged out of the
 * PROVIDERCLOSEDTRANSDT table. The caller's Filter follows the table name directly, and any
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
    public sealed class ProviderClosedTransdtCollection : CollectionBase
    {
        public ProviderClosedTransdtCollection() : base() { }
		
        public ProviderClosedTransdtCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ProviderClosedTransdt), NumberofRegs, Page, "SELECT PCTD_SEQNBR,PTM_TRANNBR,PD_CODE,PCTD_REGDATE,PCTD_REGUSER,PCTD_STATUS FROM PROVIDERCLOSEDTRANSDT " + Filter)
        { }
        
    }
}
