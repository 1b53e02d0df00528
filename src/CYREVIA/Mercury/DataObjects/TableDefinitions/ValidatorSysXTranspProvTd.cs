/*
 * Describes the VALIDATORSYSXTRANSPPROV table, alias VSTTP, as static DataField columns, a column
 * list and a key list holding VSTTP_ID. FL_UPDONLYSTATUS is exposed as a property but excluded
 * from both lists. All objects are built once by static initializers and shared by every caller.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorSysXTranspProvTd
    {
        public static string TableName
        {
            get { return "VALIDATORSYSXTRANSPPROV"; }
        }

        public static string TableAlias
        {
            get { return "VSTTP"; }
        }

        /// <summary>
        /// Reachable only through _FL_UPDONLYSTATUS; it is in neither TableFields nor PKFields.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        private static DataField gVSTTP_ID = new DataField("VSTTP_ID", DataFieldType.Numeric);
        private static DataField gVSTTP_REGDATE = new DataField("VSTTP_REGDATE", DataFieldType.Date);
        /// <summary>
        /// VST_ID and TP_ID each appear as an _ORIG and a _DEST column, all four Numeric.
        /// </summary>
        private static DataField gVST_ID_DEST = new DataField("VST_ID_DEST", DataFieldType.Numeric);
        private static DataField gVSTTP_STATUS = new DataField("VSTTP_STATUS", DataFieldType.Varchar);
        private static DataField gTP_ID_ORIG = new DataField("TP_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVSTTP_REGUSER = new DataField("VSTTP_REGUSER", DataFieldType.Varchar);
        private static DataField gVST_ID_ORIG = new DataField("VST_ID_ORIG", DataFieldType.Numeric);
        private static DataField gTP_ID_DEST = new DataField("TP_ID_DEST", DataFieldType.Numeric);

        /// <summary>
        /// Eight entries, every declared field except FL_UPDONLYSTATUS, in declaration order. The
        /// list must stay below those fields so none of them is still null when it is built.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVSTTP_ID,
            gVSTTP_REGDATE,
            gVST_ID_DEST,
            gVSTTP_STATUS,
            gTP_ID_ORIG,
            gVSTTP_REGUSER,
            gVST_ID_ORIG,
            gTP_ID_DEST
        };

        /// <summary>
        /// VSTTP_ID alone forms the key.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVSTTP_ID
        };

        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
        public static DataField _VSTTP_ID
        {
            get { return gVSTTP_ID; }
        }
        public static DataField _VSTTP_REGDATE
        {
            get { return gVSTTP_REGDATE; }
        }
        public static DataField _VST_ID_DEST
        {
            get { return gVST_ID_DEST; }
        }
        public static DataField _VSTTP_STATUS
        {
            get { return gVSTTP_STATUS; }
        }
        public static DataField _TP_ID_ORIG
        {
            get { return gTP_ID_ORIG; }
        }
        public static DataField _VSTTP_REGUSER
        {
            get { return gVSTTP_REGUSER; }
        }
        public static DataField _VST_ID_ORIG
        {
            get { return gVST_ID_ORIG; }
        }
        public static DataField _TP_ID_DEST
        {
            get { return gTP_ID_DEST; }
        }

        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// Returns the shared key list, not a copy; readonly does not stop callers from changing
        /// its contents.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

    }
}
