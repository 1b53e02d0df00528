using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TempUsersMt 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TempUsersMtCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TempUsersMtCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TempUsersMtCollection(Int32 Page,
                                     Int32 NumberofRegs,
                                     String Filter)
            : base(typeof(TempUsersMt),
                        NumberofRegs,
                        Page,
                        "SELECT TUM_CERTIFICATE,TUM_TYPE,TUM_OPERATION,USR_ID,TUM_STATUS,TUM_REGDATE,TUM_REGUSER FROM TEMPUSERSMT " + Filter) { }
    }
}
