/*
 * Describes the PreRegistrationOperator table as thirteen DataField objects, each built once in a
 * private static field and exposed through a matching read-only property. The same objects are
 * collected, in declaration order, into TableFields, so code that walks that list meets them in
 * the order of the fields below. Unlike LimitsTd, this class has no TableAlias or PKFields, so
 * nothing here marks which column is the key.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    public static class RegistrationOperatorTd
    {
        
        public static string TableName { get { return "PreRegistrationOperator"; } }

        public static DataField _PRO_ID { get { return gPRO_ID; } }
        public static DataField _SG_GROUPID { get { return gSG_GROUPID; } }
        public static DataField _PRV_ID { get { return gPRV_ID; } }
        public static DataField _PRO_NAME { get { return gPRO_NAME; } }
        public static DataField _PRO_LOGIN { get { return gPRO_LOGIN; } }
        public static DataField _PRO_PASSWORD { get { return gPRO_PASSWORD; } }
        public static DataField _PRO_DOCNBR { get { return gPRO_DOCNBR; } }
        public static DataField _CIT_ID { get { return gCIT_ID; } }
        public static DataField _PRO_FUNCTION { get { return gPRO_FUNCTION; } }
        public static DataField _PRO_STATUS { get { return gPRO_STATUS; } }
        public static DataField _PRO_REGDATE { get { return gPRO_REGDATE; } }
        public static DataField _PRO_REGUSER { get { return gPRO_REGUSER; } }
        /// <summary>
        /// P_TOTAL_COUNT is exposed and also placed in TableFields, so code walking the list
        /// handles it like the table's other columns; StudentHistoryTd, by contrast, leaves its own
        /// P_TOTAL_COUNT out of its list.
        /// </summary>
        public static DataField _P_TOTAL_COUNT { get { return gP_TOTAL_COUNT; } }

        /// <summary>
        /// Each DataField is created once, when the class is first used, and every read of its
        /// property returns that same instance.
        /// </summary>
        private static DataField gPRO_ID = new DataField("PRO_ID", DataFieldType.Numeric);
        private static DataField gSG_GROUPID = new DataField("SG_GROUPID", DataFieldType.Numeric);
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        private static DataField gPRO_NAME = new DataField("PRO_NAME", DataFieldType.String);
        private static DataField gPRO_LOGIN = new DataField("PRO_LOGIN", DataFieldType.String);
        private static DataField gPRO_PASSWORD = new DataField("PRO_PASSWORD", DataFieldType.String);
        private static DataField gPRO_DOCNBR = new DataField("PRO_DOCNBR", DataFieldType.String);
        private static DataField gCIT_ID = new DataField("CIT_ID", DataFieldType.String);
        private static DataField gPRO_FUNCTION = new DataField("PRO_FUNCTION", DataFieldType.String);
        private static DataField gPRO_STATUS = new DataField("PRO_STATUS", DataFieldType.String);
        private static DataField gPRO_REGDATE = new DataField("PRO_REGDATE", DataFieldType.DateTime);
        private static DataField gPRO_REGUSER = new DataField("PRO_REGUSER", DataFieldType.String);
        private static DataField gP_TOTAL_COUNT = new DataField("P_TOTAL_COUNT", DataFieldType.String);
        /// <summary>
        /// Holds all thirteen fields and must stay below them, since static initializers run in
        /// textual order and a list declared earlier would capture nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {
                                                                    gPRO_ID,
                                                                    gSG_GROUPID,
                                                                    gPRV_ID,
                                                                    gPRO_NAME,
                                                                    gPRO_LOGIN,
                                                                    gPRO_PASSWORD,
                                                                    gPRO_DOCNBR,
                                                                    gCIT_ID,
                                                                    gPRO_FUNCTION,
                                                                    gPRO_STATUS,
                                                                    gPRO_REGDATE,
                                                                    gPRO_REGUSER,
                                                                    gP_TOTAL_COUNT
                                                                };
        /// <summary>
        /// Returns the shared list itself, so a change one caller makes through it is seen by every
        /// other caller.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }

    }
}
