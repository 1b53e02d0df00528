/*
 * Declares a collection of Class.Modules records loaded from the MODULES table through
 * CollectionBase. Because Obsolete is marked with error set to true, any code that references this
 * type fails to compile.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]   
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ModulesCollection : CollectionBase
    {
        public ModulesCollection() : base() { }
		
        /// <summary>
        /// Filter is appended directly after the table name, so the caller must supply the leading
        /// WHERE keyword.
        /// </summary>
        public ModulesCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.Modules), NumberofRegs, Page, "SELECT MOD_ID,MOD_DESC,MOD_CODE,MOD_STATUS,MOD_REGDATE,MOD_REGUSER FROM MODULES " + Filter)
        { }
        
        public ModulesCollection(bool All) : base(typeof(Class.Modules), "SELECT MOD_ID,MOD_DESC,MOD_CODE,MOD_STATUS,MOD_REGDATE,MOD_REGUSER FROM MODULES " + All)
        { }
        
    }
}
