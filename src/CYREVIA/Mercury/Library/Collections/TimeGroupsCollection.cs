using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeGroups 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TimeGroupsCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeGroupsCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeGroupsCollection(Int32 Page,
                               Int32 NumberofRegs,
                               String Filter)
            : base(typeof(TimeGroups),
                        NumberofRegs,
                        Page,
                        "SELECT TG_ID,TG_DESC,TG_STATUS,TG_REGDATE,TG_REGUSER FROM TIMEGROUPS " + Filter) { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="All"></param>
        public TimeGroupsCollection(Boolean All)
            : base(typeof(TimeGroups),
                        "SELECT TG_ID,TG_DESC,TG_STATUS,TG_REGDATE,TG_REGUSER FROM TIMEGROUPS " + (All ? " "
                            : "WHERE TG_STATUS = 'A'") + " ORDER BY TG_DESC") { }
    }
}
