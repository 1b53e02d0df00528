using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de SystemUser 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class SystemUserCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public SystemUserCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Page">Current page</param>
        /// <param name="NumberofRegs">Number of regs per page</param>
        /// <param name="Filter">WHERE clause</param>
        public SystemUserCollection(Int32 Page,
                                    Int32 NumberofRegs,
                                    String Filter)
            : base(typeof(SystemUser),
                        NumberofRegs,
                        Page,
                        "SELECT su_loginname,su_id,su_status " +
                        " FROM SYSTEMUSERS " +
                         " " + Filter + " ORDER BY SU_LOGINNAME") { }
    }
}
