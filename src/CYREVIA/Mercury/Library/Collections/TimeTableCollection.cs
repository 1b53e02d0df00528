using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTable 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    public class TimeTableCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(TimeTable), NumberofRegs,
                    Page,
                    "SELECT TMT.TTBMT_ID,TMT.TTBMT_EXTNBR,TD.TTBDT_ID,TMT.TTBMT_DESC,TP.TP_NAMEONCARD,\r\n                TD.TTBDT_DATE,TMT.TTBMT_STATUS, TTBDT_STATUS, TP.TP_ID\r\n              FROM TIMETABLEMT TMT\r\n                JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = TMT.TP_ID\r\n                JOIN TIMETABLEDT TD ON TD.TTBMT_ID = TMT.TTBMT_ID AND TMT.TP_ID = TD.TP_ID " + Filter + " ORDER BY TMT.TTBMT_EXTNBR, TD.TTBDT_DATE DESC") { }
    }
}
