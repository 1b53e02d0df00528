using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de TempUsersDt 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TempUsersDtCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public TempUsersDtCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="TUM_CERTIFICATE">TUM_CERTIFICATE</param>
        /// <param name="TUD_TYPE">TempUsersDtType of collection</param>
        public TempUsersDtCollection(Int32 Page,
                                     Int32 NumberofRegs,
                                     Decimal TUM_CERTIFICATE,
                                     Decimal TUD_TYPE)
            : base(typeof(TempUsersDt),
                        NumberofRegs,
                        Page,
                        "SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,TUD_TYPE,TUD_ORDERINS " +
                        "FROM TEMPUSERSDT WHERE TUM_CERTIFICATE = " + TUM_CERTIFICATE + " AND TUD_TYPE = " + TUD_TYPE +
                        " ORDER BY TUD_ORDERINS ") { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="TUM_CERTIFICATE">TUM_CERTIFICATE</param>
        public TempUsersDtCollection(Int32 Page,
                                 Int32 NumberofRegs,
                                 Decimal TUM_CERTIFICATE)
            : base(typeof(TempUsersDt),
                        NumberofRegs,
                        Page,
                        "SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,TUD_TYPE,TUD_ORDERINS " +
                        "FROM TEMPUSERSDT WHERE TUM_CERTIFICATE = " + TUM_CERTIFICATE +
                        " ORDER BY TUD_ORDERINS ") { }
    }
}
