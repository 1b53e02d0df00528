/*
 * Defines the ScheduledPaymentsFileMT table name and fourteen DataField objects, each built once
 * in a private static field and returned by a matching read-only property. There is no TableFields
 * or PKFields list, so code needing several fields must name each property, and adding a column
 * means adding both a field and a property. SPFM_ID also appears in ScheduledPaymentsFileDtTd and
 * ScheduledPaymentQueryTd, but each class holds its own DataField for it.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ScheduledPaymentsFileMtTd
    {
        public static string TableName { get { return "ScheduledPaymentsFileMT"; } }

        public static DataField _SPFM_ID { get { return gSPFM_ID; } }
        public static DataField _SPFM_FILENAME { get { return gSPFM_FILENAME; } }
        public static DataField _SPFM_CREATIONDATE { get { return gSPFM_CREATIONDATE; } }
        /// <summary>
        /// RECORDQTY and TOTALAMOUNT share the Numeric type; nothing here relates one to the other.
        /// </summary>
        public static DataField _SPFM_RECORDQTY { get { return gSPFM_RECORDQTY; } }
        public static DataField _SPFM_TOTALAMOUNT { get { return gSPFM_TOTALAMOUNT; } }
        public static DataField _SPFM_FILELAYOUT { get { return gSPFM_FILELAYOUT; } }
        public static DataField _SPFM_FOLDERNAME { get { return gSPFM_FOLDERNAME; } }
        public static DataField _SPFM_STATUS { get { return gSPFM_STATUS; } }
        public static DataField _SPFM_REGDATE { get { return gSPFM_REGDATE; } }
        public static DataField _SPFM_REGUSER { get { return gSPFM_REGUSER; } }
        /// <summary>
        /// BK_ID, CED_ID, FL_UPDONLYSTATUS and SPFM_SEQ follow the SPFM_ columns and are exposed in
        /// the same way, though only SPFM_SEQ carries the SPFM_ prefix.
        /// </summary>
        public static DataField _BK_ID { get { return gBK_ID; } }
        public static DataField _CED_ID { get { return gCED_ID; } }
        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
        public static DataField _SPFM_SEQ { get { return gSPFM_SEQ; } }

        private static DataField gSPFM_ID = new DataField("SPFM_ID", DataFieldType.Numeric);
        private static DataField gSPFM_FILENAME = new DataField("SPFM_FILENAME", DataFieldType.String);
        private static DataField gSPFM_CREATIONDATE = new DataField("SPFM_CREATIONDATE", DataFieldType.DateTime);
        private static DataField gSPFM_RECORDQTY = new DataField("SPFM_RECORDQTY", DataFieldType.Numeric);
        private static DataField gSPFM_TOTALAMOUNT = new DataField("SPFM_TOTALAMOUNT", DataFieldType.Numeric);
        private static DataField gSPFM_FILELAYOUT = new DataField("SPFM_FILELAYOUT", DataFieldType.String);
        private static DataField gSPFM_FOLDERNAME = new DataField("SPFM_FOLDERNAME", DataFieldType.String);
        private static DataField gSPFM_STATUS = new DataField("SPFM_STATUS", DataFieldType.String);
        private static DataField gSPFM_REGDATE = new DataField("SPFM_REGDATE", DataFieldType.DateTime);
        private static DataField gSPFM_REGUSER = new DataField("SPFM_REGUSER", DataFieldType.String);
        private static DataField gBK_ID = new DataField("BK_ID", DataFieldType.Numeric);
        private static DataField gCED_ID = new DataField("CED_ID", DataFieldType.Numeric);
        /// <summary>
        /// FL_UPDONLYSTATUS is Numeric here, as in SamValidityParameterTd, which keeps a separate
        /// DataField of the same name.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        private static DataField gSPFM_SEQ = new DataField("SPFM_SEQ", DataFieldType.Numeric);
    }
}
