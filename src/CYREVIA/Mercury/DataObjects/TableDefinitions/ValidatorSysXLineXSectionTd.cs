/*
 * Describes the VALIDATORSYSXLINEXSECTION table, alias VSLS, as static DataField columns, a
 * ten-column list and a key list holding VSLS_ID. Its columns pair _ORIG and _DEST values for
 * three IDs. FL_UPDONLYSTATUS is exposed as a property but appears in neither list. Static
 * initializers build every object once, and all callers share them.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorSysXLineXSectionTd
    {
        public static string TableName
        {
            get { return "VALIDATORSYSXLINEXSECTION"; }
        }

        public static string TableAlias
        {
            get { return "VSLS"; }
        }

        /// <summary>
        /// Reachable only through _FL_UPDONLYSTATUS; iterating TableFields or PKFields never yields
        /// it.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        private static DataField gVSLS_ID = new DataField("VSLS_ID", DataFieldType.Numeric);
        private static DataField gVSLS_STATUS = new DataField("VSLS_STATUS", DataFieldType.Varchar);
        /// <summary>
        /// Three IDs come in _ORIG and _DEST pairs here, LS_ID, LD_ID and VST_ID, and all six
        /// columns are Numeric.
        /// </summary>
        private static DataField gLS_ID_ORIG = new DataField("LS_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVSLS_REGUSER = new DataField("VSLS_REGUSER", DataFieldType.Varchar);
        private static DataField gLD_ID_DEST = new DataField("LD_ID_DEST", DataFieldType.Numeric);
        private static DataField gLS_ID_DEST = new DataField("LS_ID_DEST", DataFieldType.Numeric);
        private static DataField gLD_ID_ORIG = new DataField("LD_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVSLS_REGDATE = new DataField("VSLS_REGDATE", DataFieldType.Date);
        private static DataField gVST_ID_ORIG = new DataField("VST_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVST_ID_DEST = new DataField("VST_ID_DEST", DataFieldType.Numeric);

        /// <summary>
        /// Ten entries, the eleven declared fields minus FL_UPDONLYSTATUS, in declaration order.
        /// The list must stay below every field it names, since a field declared later would still
        /// be null when this initializer runs.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVSLS_ID,
            gVSLS_STATUS,
            gLS_ID_ORIG,
            gVSLS_REGUSER,
            gLD_ID_DEST,
            gLS_ID_DEST,
            gLD_ID_ORIG,
            gVSLS_REGDATE,
            gVST_ID_ORIG,
            gVST_ID_DEST
        };

        /// <summary>
        /// VSLS_ID is the only key column; the _ORIG and _DEST pairs are ordinary columns.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVSLS_ID
        };

        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
        public static DataField _VSLS_ID
        {
            get { return gVSLS_ID; }
        }
        public static DataField _VSLS_STATUS
        {
            get { return gVSLS_STATUS; }
        }
        public static DataField _LS_ID_ORIG
        {
            get { return gLS_ID_ORIG; }
        }
        public static DataField _VSLS_REGUSER
        {
            get { return gVSLS_REGUSER; }
        }
        public static DataField _LD_ID_DEST
        {
            get { return gLD_ID_DEST; }
        }
        public static DataField _LS_ID_DEST
        {
            get { return gLS_ID_DEST; }
        }
        public static DataField _LD_ID_ORIG
        {
            get { return gLD_ID_ORIG; }
        }
        public static DataField _VSLS_REGDATE
        {
            get { return gVSLS_REGDATE; }
        }
        public static DataField _VST_ID_ORIG
        {
            get { return gVST_ID_ORIG; }
        }
        public static DataField _VST_ID_DEST
        {
            get { return gVST_ID_DEST; }
        }

        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// readonly fixes only the reference; the returned list can still be modified by callers.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

    }
}
