using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableFile 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TimeTableFileCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableFileCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableFileCollection(Int32 Page,
                                       Int32 NumberofRegs,
                                       String Filter)
            : base(typeof(TimeTableFile),
                        NumberofRegs,
                        Page,
                        "SELECT TTF_ID,TTF_NAME,TTF_SIZE,TTF_HASH,TTF_TYPE,TTF_VERSION,TTF_REGDATE,TTF_REGUSER,TTF_STATUS FROM TIMETABLEFILE " + Filter + " ORDER BY TTF_ID DESC") { }
    }
}
