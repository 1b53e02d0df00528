/*
 * Describes the VALIDATORLEDSETTINGS table as DataField objects created once, when the class is
 * first initialized. Each getter returns the same instance on every call. TableFields and PKFields
 * hold those same objects, so a field taken from a getter is the same object as its list entry.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of VALIDATORLEDSETTINGS, the parent of VALIDATORLEDSETTINGSDT through
    /// VLS_ID.
    /// </summary>
    public static class ValidatorLedSettingsTd
    {
        public static string TableName
        {
            get { return "VALIDATORLEDSETTINGS"; }
        }

        public static string TableAlias
        {
            get { return "VLS"; }
        }

        /// <summary>
        /// These field statics must stay above gTableFields and _PKFields, because static
        /// initializers run in text order and moving them below would leave null entries in both
        /// lists.
        /// </summary>
        private static DataField gVLS_ID = new DataField("VLS_ID", DataFieldType.Numeric);
        private static DataField gVLS_DESC = new DataField("VLS_DESC", DataFieldType.Varchar);
        private static DataField gVLS_REGDATE = new DataField("VLS_REGDATE", DataFieldType.Date);
        private static DataField gVLS_STATUS = new DataField("VLS_STATUS", DataFieldType.Varchar);
        private static DataField gVLS_REGUSER = new DataField("VLS_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Column order for generated statements; the key comes first.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVLS_ID,
            gVLS_DESC,
            gVLS_REGDATE,
            gVLS_STATUS,
            gVLS_REGUSER
        };

        /// <summary>
        /// Keyed on VLS_ID alone.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVLS_ID
        };

        /// <summary>
        /// The detail table ValidatorLedSettingsDtTd declares a column with this same name, so
        /// joins should qualify it with the VLS or VLSD alias.
        /// </summary>
        public static DataField _VLS_ID
        {
            get { return gVLS_ID; }
        }
        public static DataField _VLS_DESC
        {
            get { return gVLS_DESC; }
        }
        public static DataField _VLS_REGDATE
        {
            get { return gVLS_REGDATE; }
        }
        public static DataField _VLS_STATUS
        {
            get { return gVLS_STATUS; }
        }
        public static DataField _VLS_REGUSER
        {
            get { return gVLS_REGUSER; }
        }

        /// <summary>
        /// Returns the shared list; treat it as read-only.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static List<DataField> PKFields
        {
            // The readonly modifier fixes only the field's reference, so callers can still change
            // this list's contents.
            get { return _PKFields; }
        }
    }
}
