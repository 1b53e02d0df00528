/*
 * Describes the VALIDATORLEDSETTINGSDT table, alias VLSD, as nine static DataField columns. It
 * also builds a column list and a single-entry key list from those fields. The lists hold the same
 * DataField instances the properties return, so a field reached either way is one shared object.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorLedSettingsDtTd
    {
        public static string TableName
        {
            get { return "VALIDATORLEDSETTINGSDT"; }
        }

        public static string TableAlias
        {
            get { return "VLSD"; }
        }

        private static DataField gVLSD_ID = new DataField("VLSD_ID", DataFieldType.Numeric);
        private static DataField gVLSD_COUNTER = new DataField("VLSD_COUNTER", DataFieldType.Numeric);
        private static DataField gVDE_ID = new DataField("VDE_ID", DataFieldType.Numeric);
        private static DataField gVLS_ID = new DataField("VLS_ID", DataFieldType.Numeric);
        /// <summary>
        /// VLSD_TIMEON and VLSD_TIMEOFF are typed Numeric, not Date; only VLSD_REGDATE carries a
        /// Date type in this table.
        /// </summary>
        private static DataField gVLSD_TIMEON = new DataField("VLSD_TIMEON", DataFieldType.Numeric);
        private static DataField gVLSD_REGUSER = new DataField("VLSD_REGUSER", DataFieldType.Varchar);
        private static DataField gVLSD_TIMEOFF = new DataField("VLSD_TIMEOFF", DataFieldType.Numeric);
        private static DataField gVLSD_REGDATE = new DataField("VLSD_REGDATE", DataFieldType.Date);
        private static DataField gVLSD_STATUS = new DataField("VLSD_STATUS", DataFieldType.Varchar);

        /// <summary>
        /// Lists all nine declared fields in declaration order, which is the order code iterating
        /// TableFields sees them. It must stay below the fields because static initializers run in
        /// textual order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVLSD_ID,
            gVLSD_COUNTER,
            gVDE_ID,
            gVLS_ID,
            gVLSD_TIMEON,
            gVLSD_REGUSER,
            gVLSD_TIMEOFF,
            gVLSD_REGDATE,
            gVLSD_STATUS
        };

        /// <summary>
        /// VLSD_ID alone forms the key, so VDE_ID and VLS_ID appear only in TableFields and never
        /// in PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVLSD_ID
        };

        public static DataField _VLSD_ID
        {
            get { return gVLSD_ID; }
        }
        public static DataField _VLSD_COUNTER
        {
            get { return gVLSD_COUNTER; }
        }
        public static DataField _VDE_ID
        {
            get { return gVDE_ID; }
        }
        public static DataField _VLS_ID
        {
            get { return gVLS_ID; }
        }
        public static DataField _VLSD_TIMEON
        {
            get { return gVLSD_TIMEON; }
        }
        public static DataField _VLSD_REGUSER
        {
            get { return gVLSD_REGUSER; }
        }
        public static DataField _VLSD_TIMEOFF
        {
            get { return gVLSD_TIMEOFF; }
        }
        public static DataField _VLSD_REGDATE
        {
            get { return gVLSD_REGDATE; }
        }
        public static DataField _VLSD_STATUS
        {
            get { return gVLSD_STATUS; }
        }

        /// <summary>
        /// Hands out the shared list itself; a caller that modifies it alters the column set seen
        /// by every later user of this class.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
    }
}
