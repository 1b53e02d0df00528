using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableDefaultPeriods 
    /// </summary>
    [Serializable()]
    public sealed class TimeTableDefaultPeriodsCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableDefaultPeriodsCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableDefaultPeriodsCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(TimeTableDefaultPeriods),
                        NumberofRegs,
                        Page,
                        "SELECT TTBDP_ID,TTBDP_DESC,TTBDP_BINID FROM TIMETABLEDEFAULTPERIODS " + Filter) { }
    }
}
