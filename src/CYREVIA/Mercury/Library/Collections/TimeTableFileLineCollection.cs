using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableFileLine 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TimeTableFileLineCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableFileLineCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="TTF_ID">TimeTable FileID</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableFileLineCollection(Int32 Page,
                                           Int32 NumberofRegs,
                                           Decimal TTF_ID,
                                           String Filter)
            : base(typeof(TimeTableFileLine),
                        NumberofRegs,
                        Page,
                        "SELECT TTF_ID,TTFL_LINENUMBER,TTFL_DESC,TTFL_STATUS FROM TIMETABLEFILELINE WHERE TTF_ID = " + TTF_ID + " " + Filter + " ORDER BY TTFL_LINENUMBER ") { }
    }
}
