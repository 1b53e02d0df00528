using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TelephoneTypes 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TelephoneTypesCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TelephoneTypesCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public TelephoneTypesCollection(Int32 Page,
                                        Int32 NumberofRegs,
                                        String Filter)
            : base(typeof(TelephoneTypes),
                        NumberofRegs,
                        Page,
                        "SELECT TT_ID,TT_DESC FROM TELEPHONETYPES " + Filter) { }
    }
}
