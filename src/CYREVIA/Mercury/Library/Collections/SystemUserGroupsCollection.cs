using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de SystemUserGroups 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class SystemUserGroupsCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public SystemUserGroupsCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public SystemUserGroupsCollection(Int32 Page,
                                          Int32 NumberofRegs,
                                          String Filter)
            : base(typeof(SystemUserGroups),
                        NumberofRegs,
                        Page,
                        "SELECT SUG_ID,SUG_DESC,SUG_STATUS,SUG_REGDATE,SUG_REGUSER FROM SYSTEMUSERGROUPS " + Filter + " ORDER BY SUG_DESC") { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        public SystemUserGroupsCollection(Boolean All) :
            base(typeof(SystemUserGroups),
                        "SELECT SUG_ID,SUG_DESC,SUG_STATUS,SUG_REGDATE,SUG_REGUSER FROM SYSTEMUSERGROUPS " + (All) + " ORDER BY SUG_DESC") { }

    }
}
