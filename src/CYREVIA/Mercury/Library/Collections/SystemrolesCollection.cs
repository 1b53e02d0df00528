using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de Systemroles 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class SystemrolesCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public SystemrolesCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public SystemrolesCollection(Int32 Page,
                                     Int32 NumberofRegs,
                                     String Filter)
            : base(typeof(SystemRoles),
                        NumberofRegs,
                        Page,
                        "SELECT SR_ID,SR_DESC,SR_STATUS,SR_REGDATE,SR_REGUSER FROM SYSTEMROLES " + Filter) { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="All"></param>
        public SystemrolesCollection(Boolean All)
            : base(typeof(SystemRoles),
                        "SELECT SR_ID,SR_DESC,SR_STATUS,SR_REGDATE,SR_REGUSER FROM SYSTEMROLES " + (All ? " " : "")) { }
    }
}
