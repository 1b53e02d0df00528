using System;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Line groups (LINEGROUPS), the combo source that ApplicationsXCardTemplate,
    /// CardTemplateXApplications and Linemt name for LG_ID (shown as LG_DESC). All = false keeps
    /// the active groups only.
    /// </summary>
    [Serializable()]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineGroupsCollection : CollectionBase
    {
        public LineGroupsCollection()
            : base()
        { }

        public LineGroupsCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(LineGroups), NumberofRegs, Page, "SELECT LG_ID,LG_DESC FROM LINEGROUPS " + Filter)
        { }

        public LineGroupsCollection(bool All)
            : base(typeof(LineGroups), "SELECT LG_ID,LG_DESC FROM LINEGROUPS " + (All ? "" : "WHERE LG_STATUS = 'A'") + " ORDER BY LG_DESC")
        { }
    }
}
