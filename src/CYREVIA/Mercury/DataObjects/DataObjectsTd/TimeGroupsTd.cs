/*
 * Defines the TIMEGROUPS table name and seven DataField objects, each built once and exposed
 * through a read-only property. There is no TableFields or PKFields list, so callers must name
 * every field they want.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    public static class TimeGroupsTd
    {
        public static string TableName { get { return "TIMEGROUPS"; } }

        /// <summary>
        /// FL_UPDTYPE is exposed beside the table's columns as a Numeric DataField, though its name
        /// lacks the APPVTG_ prefix that the table's own columns share.
        /// </summary>
        public static DataField _FL_UPDTYPE { get { return gFL_UPDTYPE; } }
        public static DataField _APPVTG_ID { get { return gAPPVTG_ID; } }
        public static DataField _APPVTG_DESCRIPTION { get { return gAPPVTG_DESCRIPTION; } }
        /// <summary>
        /// RS_ID also lacks the APPVTG_ prefix and is built as a Numeric DataField.
        /// </summary>
        public static DataField _RS_ID { get { return gRS_ID; } }
        public static DataField _APPVTG_STARTTIME { get { return gAPPVTG_STARTTIME; } }
        public static DataField _APPVTG_ENDTIME { get { return gAPPVTG_ENDTIME; } }
        public static DataField _APPVTG_REGUSER { get { return gAPPVTG_REGUSER; } }

        private static DataField gFL_UPDTYPE = new DataField("FL_UPDTYPE", DataFieldType.Numeric);
        private static DataField gAPPVTG_ID = new DataField("APPVTG_ID", DataFieldType.Numeric);
        private static DataField gAPPVTG_DESCRIPTION = new DataField("APPVTG_DESCRIPTION", DataFieldType.String);
        private static DataField gRS_ID = new DataField("RS_ID", DataFieldType.Numeric);
        /// <summary>
        /// The start and end times are times of day, kept in date columns like the DateTime columns
        /// of the other classes.
        /// </summary>
        private static DataField gAPPVTG_STARTTIME = new DataField("APPVTG_STARTTIME", DataFieldType.DateTime);
        private static DataField gAPPVTG_ENDTIME = new DataField("APPVTG_ENDTIME", DataFieldType.DateTime);
        private static DataField gAPPVTG_REGUSER = new DataField("APPVTG_REGUSER", DataFieldType.String);
    }
}
