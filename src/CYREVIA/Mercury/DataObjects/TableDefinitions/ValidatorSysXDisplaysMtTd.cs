/*
 * Describes the VALIDATORSYSXDISPLAYSMT table, alias VSDM, as static DataField columns, a column
 * list and a key list holding VSDM_ID. As in the other VALIDATORSYS link tables, FL_UPDONLYSTATUS
 * is exposed as a property but kept out of both lists. The lists and properties share the same
 * DataField objects, created once by static initializers.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorSysXDisplaysMTTd
    {
        public static string TableName
        {
            get { return "VALIDATORSYSXDISPLAYSMT"; }
        }

        public static string TableAlias
        {
            get { return "VSDM"; }
        }

        /// <summary>
        /// Left out of TableFields and PKFields, so it is reachable only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        private static DataField gVSDM_ID = new DataField("VSDM_ID", DataFieldType.Numeric);
        /// <summary>
        /// All _ORIG and _DEST columns are Numeric. VDM_CODE is the only column with both an _ORIG
        /// and a _DEST form; APP_ID and ISS_ID appear only as _ORIG.
        /// </summary>
        private static DataField gAPP_ID_ORIG = new DataField("APP_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVDM_CODE_ORIG = new DataField("VDM_CODE_ORIG", DataFieldType.Numeric);
        private static DataField gVSDM_REGUSER = new DataField("VSDM_REGUSER", DataFieldType.Varchar);
        private static DataField gVDM_CODE_DEST = new DataField("VDM_CODE_DEST", DataFieldType.Numeric);
        private static DataField gVSDM_STATUS = new DataField("VSDM_STATUS", DataFieldType.Varchar);
        private static DataField gVSDM_REGDATE = new DataField("VSDM_REGDATE", DataFieldType.Date);
        private static DataField gISS_ID_ORIG = new DataField("ISS_ID_ORIG", DataFieldType.Numeric);

        /// <summary>
        /// Eight entries, every declared field except FL_UPDONLYSTATUS, in declaration order. The
        /// list must stay below the fields because static initializers run in textual order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVSDM_ID,
            gAPP_ID_ORIG,
            gVDM_CODE_ORIG,
            gVSDM_REGUSER,
            gVDM_CODE_DEST,
            gVSDM_STATUS,
            gVSDM_REGDATE,
            gISS_ID_ORIG
        };

        /// <summary>
        /// VSDM_ID alone forms the key; none of the _ORIG or _DEST columns belong to it.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVSDM_ID
        };

        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
        public static DataField _VSDM_ID
        {
            get { return gVSDM_ID; }
        }
        public static DataField _APP_ID_ORIG
        {
            get { return gAPP_ID_ORIG; }
        }
        public static DataField _VDM_CODE_ORIG
        {
            get { return gVDM_CODE_ORIG; }
        }
        public static DataField _VSDM_REGUSER
        {
            get { return gVSDM_REGUSER; }
        }
        public static DataField _VDM_CODE_DEST
        {
            get { return gVDM_CODE_DEST; }
        }
        public static DataField _VSDM_STATUS
        {
            get { return gVSDM_STATUS; }
        }
        public static DataField _VSDM_REGDATE
        {
            get { return gVSDM_REGDATE; }
        }
        public static DataField _ISS_ID_ORIG
        {
            get { return gISS_ID_ORIG; }
        }

        /// <summary>
        /// Returns the shared list, not a copy, so edits through it affect every caller.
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
