using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableMT 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TimeTableMTCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableMTCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableMTCollection(Int32 Page,
                                    Int32 NumberofRegs,
                                    String Filter)
            : base(typeof(TimeTableMT),
                        NumberofRegs,
                        Page,
                        "SELECT TTBMT_ID,TP_ID,TTBMT_EXTNBR,TTBMT_DESC,TTBMT_STATUS,TTBMT_REGDATE,TTBMT_REGUSER FROM TIMETABLEMT " + Filter + " ORDER BY TTBMT_EXTNBR") { }
    }
}
