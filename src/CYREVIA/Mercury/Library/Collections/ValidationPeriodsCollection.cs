/*
 * Lists VALIDATIONPERIODS rows as ValidationPeriods, each with its year, month, day and week
 * quantities.
 */
using System;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Validation periods (VALIDATIONPERIODS), the combo source that ApplicationsXCardTemplate and
    /// CardTemplateXApplications name for VP_ID (shown as VP_DESC).
    /// </summary>
    [Serializable()]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ValidationPeriodsCollection : CollectionBase
    {
        public ValidationPeriodsCollection()
            : base()
        { }

        /// <summary>
        /// Filter follows the table name, so it must be empty or begin with WHERE; no ORDER BY is
        /// added.
        /// </summary>
        public ValidationPeriodsCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(ValidationPeriods), NumberofRegs, Page, "SELECT VP_ID,VP_DESC,VP_YEARQTY,VP_MONTHQTY,VP_DAYQTY,VP_WEEKQTY FROM VALIDATIONPERIODS " + Filter)
        { }

        /// <summary>
        /// All is never read: every row is loaded, sorted by VP_DESC.
        /// </summary>
        public ValidationPeriodsCollection(bool All)
            : base(typeof(ValidationPeriods), "SELECT VP_ID,VP_DESC,VP_YEARQTY,VP_MONTHQTY,VP_DAYQTY,VP_WEEKQTY FROM VALIDATIONPERIODS ORDER BY VP_DESC")
        { }
    }
}
