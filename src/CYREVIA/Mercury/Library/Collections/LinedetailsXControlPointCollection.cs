/*
 * Queries LINEDETAILSXCONTROLPOINT for the base collection constructors as
 * LineDetailsXControlPoint items. Every query sorts by LDCP_SEQUENCE.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LinedetailsXControlPointCollection : CollectionBase
    {

        #region Constructors

        public LinedetailsXControlPointCollection()
            : base()
        { }

        /// <summary>
        /// Filter is placed before ORDER BY, so it must be empty or a WHERE clause.
        /// </summary>
        public LinedetailsXControlPointCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(LineDetailsXControlPoint), NumberofRegs, Page, new object[1] { @"SELECT LD_ID,CP_ID,LDCP_SEQNBR,LDCP_STATUS,LDCP_REGDATE,LDCP_REGUSER,LDCP_SEQUENCE,LDR_ID FROM LINEDETAILSXCONTROLPOINT " + Filter + " ORDER BY LDCP_SEQUENCE" })
        { }

        /// <summary>
        /// All is not read, and every row is selected.
        /// </summary>
        public LinedetailsXControlPointCollection(Boolean All)
            : base(typeof(LineDetailsXControlPoint), new object[1] { "SELECT LD_ID,CP_ID,LDCP_SEQNBR,LDCP_STATUS,LDCP_REGDATE,LDCP_REGUSER,LDCP_SEQUENCE,LDR_ID FROM LINEDETAILSXCONTROLPOINT ORDER BY LDCP_SEQUENCE" })
        { }

        /// <summary>
        /// All is not read. The filter text is inserted as-is before the ORDER BY, so it must be
        /// empty or a WHERE clause. This constructor uses the non-paged base signature.
        /// </summary>
        public LinedetailsXControlPointCollection(Boolean All, String filter)
            : base(typeof(LineDetailsXControlPoint), new object[1] { "SELECT LD_ID,CP_ID,LDCP_SEQNBR,LDCP_STATUS,LDCP_REGDATE,LDCP_REGUSER,LDCP_SEQUENCE,LDR_ID FROM LINEDETAILSXCONTROLPOINT " + filter + " order by LDCP_SEQUENCE" })
        { }

        #endregion

    }
}
