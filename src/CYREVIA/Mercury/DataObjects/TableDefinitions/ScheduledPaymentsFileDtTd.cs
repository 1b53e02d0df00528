/*
 * Defines the ScheduledPaymentsFileDT table name and seven DataField objects, each built once and
 * returned by a read-only property, with no TableFields or PKFields list. Its SPFM_ID column
 * shares its name with the first field of ScheduledPaymentsFileMtTd, though each class builds its
 * own DataField.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ScheduledPaymentsFileDtTd
    {
        public static string TableName { get { return "ScheduledPaymentsFileDT"; } }

        public static DataField _SPFD_ID { get { return gSPFD_ID; } }
        public static DataField _SPFM_ID { get { return gSPFM_ID; } }
        public static DataField _SP_ID { get { return gSP_ID; } }
        public static DataField _SPFD_COMMAND { get { return gSPFD_COMMAND; } }
        public static DataField _SPFD_STATUS { get { return gSPFD_STATUS; } }
        public static DataField _SPFD_REGDATE { get { return gSPFD_REGDATE; } }
        public static DataField _SPFD_REGUSER { get { return gSPFD_REGUSER; } }

        private static DataField gSPFD_ID = new DataField("SPFD_ID", DataFieldType.Numeric);
        private static DataField gSPFM_ID = new DataField("SPFM_ID", DataFieldType.Numeric);
        private static DataField gSP_ID = new DataField("SP_ID", DataFieldType.Numeric);
        /// <summary>
        /// SPFD_COMMAND is Numeric while SPFD_STATUS is String, so the two are typed differently
        /// despite sitting side by side.
        /// </summary>
        private static DataField gSPFD_COMMAND = new DataField("SPFD_COMMAND", DataFieldType.Numeric);
        private static DataField gSPFD_STATUS = new DataField("SPFD_STATUS", DataFieldType.String);
        private static DataField gSPFD_REGDATE = new DataField("SPFD_REGDATE", DataFieldType.DateTime);
        private static DataField gSPFD_REGUSER = new DataField("SPFD_REGUSER", DataFieldType.String);
    }
}
