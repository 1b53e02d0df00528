using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de Systemowner 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class SystemownerCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public SystemownerCollection()
            : base(typeof(Systemowner), "SELECT SYO_ID,SYO_DESC FROM SYSTEMOWNER ") { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        public SystemownerCollection(Boolean All)
            : base(typeof(Systemowner), "SELECT SYO_ID,SYO_DESC FROM SYSTEMOWNER ") { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public SystemownerCollection(Int32 Page,
                                     Int32 NumberofRegs,
                                     String Filter)
            : base(typeof(Systemowner),
                        NumberofRegs,
                        Page,
                        "SELECT SYO_ID,SYO_DESC,SYO_REGDATE,SYO_REGUSER,SYO_STATUS FROM SYSTEMOWNER " + Filter) { }
    }
}
