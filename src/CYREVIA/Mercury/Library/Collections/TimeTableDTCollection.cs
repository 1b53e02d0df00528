using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableDT 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TimeTableDTCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableDTCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableDTCollection(Int32 Page,
                                    Int32 NumberofRegs,
                                    String Filter)
            : base(typeof(TimeTableDT),
                        NumberofRegs,
                        Page,
                        "SELECT TTBDT_ID,TTBMT_ID,TP_ID,VEHT_ID,TTBDP_ID,TTBT_ID,TTBDT_DATE,TTBDT_EFFECTSTART,TTBDT_EFFECTEND,TTBDT_STATUS,TTBDT_REGDATE,TTBDT_REGUSER,VEH_ID FROM TIMETABLEDT " + Filter) { }
    }
}
