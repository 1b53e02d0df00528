/*
 * Builds INTEGRATIONCLEARING queries for the base collection constructors, with the
 * Integrationclearing element type. The class is obsolete at error level.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Summary description for IntegrationclearingCollection. 
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class IntegrationclearingCollection : CollectionBase
    {
        #region Constructors

        public IntegrationclearingCollection()
            : base()
        { }

        /// <summary>
        /// Filter follows the table name and ends the query, so it must be empty or a WHERE clause.
        /// </summary>
        public IntegrationclearingCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Integrationclearing), NumberofRegs, Page, new object[1] { "SELECT ITG_ID,LI_ID,ITG_SOURCE,ITG_DEST,ITG_DEST_MINVALUE,ITG_REGUSER,ITG_REGDATE,ITG_STATUS FROM " +
			"INTEGRATIONCLEARING " + Filter + "" })
        { }
        /// <summary>
        /// All is not read. The query has no WHERE or ORDER BY and selects every row through the
        /// non-paged base signature.
        /// </summary>
        public IntegrationclearingCollection(bool All)
            : base(typeof(Integrationclearing), new object[1] { "SELECT ITG_ID,LI_ID,ITG_SOURCE,ITG_DEST,ITG_DEST_MINVALUE,ITG_REGUSER,ITG_REGDATE,ITG_STATUS FROM " +
			"INTEGRATIONCLEARING" })
        { }
        #endregion

    }
}
