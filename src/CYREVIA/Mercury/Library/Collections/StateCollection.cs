using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de State 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class StateCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public StateCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public StateCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(State), NumberofRegs, Page, "SELECT ST_CODE,ST_DESC FROM STATES " + Filter) { }

        /// <summary>
        ///     Constructor parameterized
        /// </summary>
        /// <param name="All">Boolean true for all</param>
        public StateCollection(Boolean All)
            : base(typeof(State), 1000, 1, "SELECT ST_CODE,ST_DESC FROM STATES ORDER BY ST_CODE") { }
    }
}
