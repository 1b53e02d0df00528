/*
 * Describes the SAMVALIDITYPARAMETER table, alias SVP, as eight DataField objects, each built once
 * and exposed through a read-only property. Seven of them are gathered into TableFields and SVP_ID
 * alone into PKFields. FL_UPDONLYSTATUS is exposed but left out of the list, so code walking
 * TableFields never meets it.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SamValidityParameterTd
    {

        public static string TableName { get { return "SAMVALIDITYPARAMETER"; } }
        public static string TableAlias { get { return "SVP"; } }

        public static DataField _SVP_ID { get { return gSVP_ID; } }
        public static DataField _SVP_STARTDATE { get { return gSVP_STARTDATE; } }
        /// <summary>
        /// Both day counts are Numeric and SVP_STARTDATE is DateTime; nothing here ties them
        /// together or bounds their values.
        /// </summary>
        public static DataField _SVP_QTYDAYSVALIDITY { get { return gSVP_QTYDAYSVALIDITY; } }
        public static DataField _SVP_QTYDAYSWARNING { get { return gSVP_QTYDAYSWARNING; } }
        public static DataField _SVP_STATUS { get { return gSVP_STATUS; } }
        public static DataField _SVP_REGDATE { get { return gSVP_REGDATE; } }
        public static DataField _SVP_REGUSER { get { return gSVP_REGUSER; } }
        /// <summary>
        /// FL_UPDONLYSTATUS is also exposed by ScheduledPaymentsFileMtTd, but each class builds its
        /// own DataField for it.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }

        private static DataField gSVP_ID = new DataField("SVP_ID", DataFieldType.Numeric);
        private static DataField gSVP_STARTDATE = new DataField("SVP_STARTDATE", DataFieldType.DateTime);
        private static DataField gSVP_QTYDAYSVALIDITY = new DataField("SVP_QTYDAYSVALIDITY", DataFieldType.Numeric);
        private static DataField gSVP_QTYDAYSWARNING = new DataField("SVP_QTYDAYSWARNING", DataFieldType.Numeric);
        private static DataField gSVP_STATUS = new DataField("SVP_STATUS", DataFieldType.String);
        private static DataField gSVP_REGDATE = new DataField("SVP_REGDATE", DataFieldType.DateTime);
        private static DataField gSVP_REGUSER = new DataField("SVP_REGUSER", DataFieldType.String);
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        /// <summary>
        /// Lists seven fields in declaration order and must stay below them, since static
        /// initializers run in textual order and an earlier list would hold nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {
                                                                    gSVP_ID,
                                                                    gSVP_STARTDATE,
                                                                    gSVP_QTYDAYSVALIDITY,
                                                                    gSVP_QTYDAYSWARNING,
                                                                    gSVP_STATUS,
                                                                    gSVP_REGDATE,
                                                                    gSVP_REGUSER
                                                                };
        /// <summary>
        /// TableFields and PKFields return shared list instances, so a change made by one caller is
        /// seen by all.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        private static readonly List<DataField> _PKFields = new List<DataField> { gSVP_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
