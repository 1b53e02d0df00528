using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TimeTableDTxItinerary 
    /// </summary>
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda", false)]
    [Serializable()]
    public sealed class TimeTableDTxItineraryCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TimeTableDTxItineraryCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TimeTableDTxItineraryCollection(Int32 Page,
                                               Int32 NumberofRegs,
                                               String Filter)
            : base(typeof(TimeTableDTxItinerary),
                        NumberofRegs,
                        Page,
                        "SELECT TTBDT_ID,TTBDTITI_SEQNBR,ITI_ID,DVT_ID,DV_ID,VS_ID_START,VS_ID_END,ITIRS_ID,TTBDTITI_PROGTIME,TTBDTITI_EFFECTSTART,TTBDTITI_EFFECTEND,TTBDTITI_VALSEQUENCE,TTBDTITI_VALACTION,TTBDTITI_STATUS,VEH_ID,TTBDTITI_PROGENDTIME, GC_ID, LDR_ID_START, LDR_ID_END, TTBDTITI_PRETOLERANCETIME, TTBDTITI_TOLERANCETIME, LD_ID  FROM TIMETABLEDTXITINERARY " + Filter) { }
    }
}
