/*
 * Builds Motive collections from the REASONS table, with both constructors sorting by RE_DESC,
 * through its CollectionBase base.
 */
using System;
using System.Collections;
using System.Data.Common;
using CYREVIA.Mercury.Library.Class;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Collections
{
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
    public sealed class MotiveCollection
        : CollectionBase
    {
        /// <summary>
        /// Unlike most siblings, the parameterless constructor passes a full query: every row, with
        /// no status filter.
        /// </summary>
        public MotiveCollection()
            : base(typeof(Motive), "SELECT RE_ID, RT_ID, RE_DESC, RE_SHORTDESC, RE_STATUS, RE_REGDATE, RE_REGUSER FROM REASONS ORDER BY RE_DESC ")
        {
        }

        /// <summary>
        /// NumberofPages fills the base slot that NumberofRegs fills elsewhere, ahead of Page.
        /// Filter precedes the sort and must not contain ORDER BY.
        /// </summary>
        public MotiveCollection(int Page, int NumberofPages, string Filter)
            : base(typeof(Motive), NumberofPages, Page, "SELECT RE_ID, RT_ID, RE_DESC, RE_SHORTDESC, RE_STATUS, RE_REGDATE, RE_REGUSER FROM REASONS " + Filter + " ORDER BY RE_DESC ")
        { }
    }
}
