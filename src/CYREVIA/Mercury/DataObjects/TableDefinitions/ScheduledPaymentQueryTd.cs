/*
 * Names WADM_SEL_SCHEDULEDPAYMENTS through the same TableName property the table classes use, and
 * defines eleven DataField objects for it, each built once and returned by a read-only property.
 * No TableFields or PKFields list is kept, so callers name each field they need.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ScheduledPaymentQueryTd
    {
        public static string TableName { get { return "WADM_SEL_SCHEDULEDPAYMENTS"; } }

        /// <summary>
        /// PRV_ID and SPFM_ID share names with columns in other classes, such as
        /// ScheduledPaymentsFileMtTd, yet each is a separate DataField instance.
        /// </summary>
        public static DataField _PRV_ID { get { return gPRV_ID; } }
        public static DataField _SPFM_ID { get { return gSPFM_ID; } }
        public static DataField _SP_NN { get { return gSP_NN; } }
        /// <summary>
        /// SP_DTVCTO_START and SP_DTVCTO_END form a DateTime pair; nothing here checks that the
        /// start comes before the end.
        /// </summary>
        public static DataField _SP_DTVCTO_START { get { return gSP_DTVCTO_START; } }
        public static DataField _SP_DTVCTO_END { get { return gSP_DTVCTO_END; } }
        public static DataField _ORDER_ID { get { return gORDER_ID; } }
        public static DataField _PAYMENT_TYPE { get { return gPAYMENT_TYPE; } }
        /// <summary>
        /// Both status fields here are Numeric, while the SPFM_STATUS column of
        /// ScheduledPaymentsFileMtTd is String.
        /// </summary>
        public static DataField _ORDER_STATUS { get { return gORDER_STATUS; } }
        public static DataField _SCHEDULEDPAYMENT_STATUS { get { return gSCHEDULEDPAYMENT_STATUS; } }
        public static DataField _SF_ID { get { return gSF_ID; } }
        public static DataField _SP_FILEGENERATED { get { return gSP_FILEGENERATED; } }

        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        private static DataField gSPFM_ID = new DataField("SPFM_ID", DataFieldType.Numeric);
        private static DataField gSP_NN = new DataField("SP_NN", DataFieldType.Numeric);
        private static DataField gSP_DTVCTO_START = new DataField("SP_DTVCTO_START", DataFieldType.DateTime);
        private static DataField gSP_DTVCTO_END = new DataField("SP_DTVCTO_END", DataFieldType.DateTime);
        private static DataField gORDER_ID = new DataField("ORDER_ID", DataFieldType.Numeric);
        private static DataField gPAYMENT_TYPE = new DataField("PAYMENT_TYPE", DataFieldType.Numeric);
        private static DataField gORDER_STATUS = new DataField("ORDER_STATUS", DataFieldType.Numeric);
        private static DataField gSCHEDULEDPAYMENT_STATUS = new DataField("SCHEDULEDPAYMENT_STATUS", DataFieldType.Numeric);
        private static DataField gSF_ID = new DataField("SF_ID", DataFieldType.Numeric);
        private static DataField gSP_FILEGENERATED = new DataField("SP_FILEGENERATED", DataFieldType.Numeric);
    }
}
