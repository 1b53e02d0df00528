/*
 * Declares a collection of Class.ModulesxSystemUserGroups records loaded from the
 * MODULESXSYSTEMUSERGROUPS table. Because Obsolete is marked with error set to true, any reference
 * to this type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ModulesxSystemUserGroupsCollection : CollectionBase
    {
        public ModulesxSystemUserGroupsCollection() : base() { }
		
        /// <summary>
        /// The base constructor receives NumberofRegs before Page, which is the reverse of this
        /// constructor's parameter order. Filter follows the table name directly, so it must start
        /// with WHERE.
        /// </summary>
        public ModulesxSystemUserGroupsCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ModulesxSystemUserGroups), NumberofRegs, Page, "SELECT MOD_ID,SUG_ID,MODSUG_STATUS,MODSUG_REGDATE,MODSUG_REGUSER FROM MODULESXSYSTEMUSERGROUPS " + Filter)
        { }
        
        public ModulesxSystemUserGroupsCollection(bool All) : base(typeof(Class.ModulesxSystemUserGroups), "SELECT MOD_ID,SUG_ID,MODSUG_STATUS,MODSUG_REGDATE,MODSUG_REGUSER FROM MODULESXSYSTEMUSERGROUPS " + All)
        { }
        
    }
}
