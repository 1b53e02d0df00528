using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableDTxPersonnel 
    /// </summary>
    [Serializable()]
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda", false)]
    public sealed class TimeTableDTxPersonnelCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableDTxPersonnelCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableDTxPersonnelCollection(Int32 Page,
                                               Int32 NumberofRegs,
                                               String Filter)
            : base(typeof(TimeTableDTxPersonnel),
                        NumberofRegs,
                        Page,
                        "SELECT TTBDT_ID,PRS_ID,TTBDTPRS_SEQNBR,TTBDTPRS_EFFECTSTART,TTBDTPRS_EFFECTEND,TTBDTPRS_STATUS FROM TIMETABLEDTXPERSONNEL " + Filter) { }
    }
}
