/*
 * Loads MASTERAPPLICATIONS rows as Class.MasterApplications items through the base collection.
 * Obsolete with true rejects any use at compile time.
 */
using System;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class MasterApplicationsCollection : CollectionBase
    {
        #region Constructor Output
        /// <summary>
        /// Filter sits between the table name and ORDER BY MA_DESC, so it may only hold a WHERE
        /// clause or be empty. NumberofRegs is passed before Page.
        /// </summary>
        public MasterApplicationsCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Class.MasterApplications), NumberofRegs, Page, "SELECT MA_ID,MA_DESC,MA_STATUS,MA_REGDATE,MA_REGUSER FROM MASTERAPPLICATIONS " + Filter + " ORDER BY MA_DESC") { }
        public MasterApplicationsCollection(bool All) : base(typeof(Class.MasterApplications), "SELECT MA_ID,MA_DESC,MA_STATUS,MA_REGDATE,MA_REGUSER FROM MASTERAPPLICATIONS " + (All ? "" : "") + " ORDER BY MA_DESC") { }
        /// <summary>
        /// This parameterless form defers entirely to the base constructor.
        /// </summary>
        public MasterApplicationsCollection() : base() { }
        #endregion
    }
}
