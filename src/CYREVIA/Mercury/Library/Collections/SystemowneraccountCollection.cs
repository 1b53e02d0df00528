using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de Systemowneraccount 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class SystemowneraccountCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public SystemowneraccountCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public SystemowneraccountCollection(Int32 Page,
                                            Int32 NumberofRegs,
                                            String Filter)
            : base(typeof(Systemowneraccount),
                        NumberofRegs,
                        Page,
                        "SELECT SYOA_ID,SYO_ID,SYOA_AMOUNT,SYOA_PAYAMOUNT,SYOA_EXCLUDEAMOUNT,BK_ID,CED_ID,SYOA_PERCENT,SYOA_REGDATE,SYOA_REGUSER,SYOA_STATUS FROM SYSTEMOWNERACCOUNT " + Filter) { }


    }
}
