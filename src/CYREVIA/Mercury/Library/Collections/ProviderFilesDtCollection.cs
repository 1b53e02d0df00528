/*
 * Declares a collection of Class.ProviderFilesDt records paged out of the PROVIDERFILESDT table.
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
    public sealed class ProviderFilesDtCollection : CollectionBase
    {
        public ProviderFilesDtCollection() : base() { }
		
        public ProviderFilesDtCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ProviderFilesDt), NumberofRegs, Page, "SELECT PF_ID,PFD_LINENUMBER,RI_ID,RISTF_DOCNBR,ISS_ID,CD_ID,CRD_SNR,PFD_REGDATE,PFD_REGUSER FROM PROVIDERFILESDT " + Filter)
        { }
        
    }
}
