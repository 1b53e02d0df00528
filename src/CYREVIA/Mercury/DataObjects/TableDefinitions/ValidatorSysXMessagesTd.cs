/*
 * Describes the VALIDATORSYSXMESSAGES table, alias VSMSG, as static DataField columns, a column
 * list and a key list holding VSMSG_ID. FL_UPDONLYSTATUS is exposed through its property but kept
 * out of both lists. Static initializers create every field and list once, so all callers see the
 * same objects.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorSysXMessagesTd
    {
        public static string TableName
        {
            get { return "VALIDATORSYSXMESSAGES"; }
        }

        public static string TableAlias
        {
            get { return "VSMSG"; }
        }

        /// <summary>
        /// Absent from TableFields and PKFields; only _FL_UPDONLYSTATUS returns it.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        private static DataField gVSMSG_ID = new DataField("VSMSG_ID", DataFieldType.Numeric);
        private static DataField gVSMSG_STATUS = new DataField("VSMSG_STATUS", DataFieldType.Varchar);
        /// <summary>
        /// MSG_ID has both an _ORIG and a _DEST column; APP_ID and ISS_ID appear only as _ORIG. All
        /// of them are Numeric.
        /// </summary>
        private static DataField gMSG_ID_ORIG = new DataField("MSG_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVSMSG_REGUSER = new DataField("VSMSG_REGUSER", DataFieldType.Varchar);
        private static DataField gAPP_ID_ORIG = new DataField("APP_ID_ORIG", DataFieldType.Numeric);
        private static DataField gVSMSG_REGDATE = new DataField("VSMSG_REGDATE", DataFieldType.Date);
        private static DataField gMSG_ID_DEST = new DataField("MSG_ID_DEST", DataFieldType.Numeric);
        private static DataField gISS_ID_ORIG = new DataField("ISS_ID_ORIG", DataFieldType.Numeric);

        /// <summary>
        /// Eight entries, every declared field except FL_UPDONLYSTATUS, in declaration order. It
        /// must stay below those fields because static initializers run in textual order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVSMSG_ID,
            gVSMSG_STATUS,
            gMSG_ID_ORIG,
            gVSMSG_REGUSER,
            gAPP_ID_ORIG,
            gVSMSG_REGDATE,
            gMSG_ID_DEST,
            gISS_ID_ORIG
        };

        /// <summary>
        /// VSMSG_ID is the single key column.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVSMSG_ID
        };

        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
        public static DataField _VSMSG_ID
        {
            get { return gVSMSG_ID; }
        }
        public static DataField _VSMSG_STATUS
        {
            get { return gVSMSG_STATUS; }
        }
        public static DataField _MSG_ID_ORIG
        {
            get { return gMSG_ID_ORIG; }
        }
        public static DataField _VSMSG_REGUSER
        {
            get { return gVSMSG_REGUSER; }
        }
        public static DataField _APP_ID_ORIG
        {
            get { return gAPP_ID_ORIG; }
        }
        public static DataField _VSMSG_REGDATE
        {
            get { return gVSMSG_REGDATE; }
        }
        public static DataField _MSG_ID_DEST
        {
            get { return gMSG_ID_DEST; }
        }
        public static DataField _ISS_ID_ORIG
        {
            get { return gISS_ID_ORIG; }
        }

        /// <summary>
        /// Returns the shared list itself; changes made through it are visible to every caller.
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
