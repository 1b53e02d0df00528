/*
 * Defines the DEPOTREQUESTFORMMT table name and nine DataField objects, each built once in a
 * private static field and returned by a matching read-only property. This class sits in
 * CYREVIA.Mercury.DataObjects rather than in the DataObjectsTd or TableDefinitions namespaces of
 * the other definitions, so callers need that namespace to reach it.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class RequestFormTd
    {
        public static string TableName { get { return "DEPOTREQUESTFORMMT"; } }

        public static DataField _DRFM_ID { get { return gDRFM_ID; } }
        public static DataField _TP_ID { get { return gTP_ID; } }
        public static DataField _DRFM_DESC { get { return gDRFM_DESC; } }
        /// <summary>
        /// DATEOPEN and DATECLOSE are both DateTime fields, while BATCHNBR is Numeric; no
        /// TableFields list is kept, so each field is read through its own property.
        /// </summary>
        public static DataField _DRFM_DATEOPEN { get { return gDRFM_DATEOPEN; } }
        public static DataField _DRFM_DATECLOSE { get { return gDRFM_DATECLOSE; } }
        public static DataField _DRFM_STATUS { get { return gDRFM_STATUS; } }
        public static DataField _DRFM_BATCHNBR { get { return gDRFM_BATCHNBR; } }
        public static DataField _DRFM_REGDATE { get { return gDRFM_REGDATE; } }
        public static DataField _DRFM_REGUSER { get { return gDRFM_REGUSER; } }

        private static DataField gDRFM_ID = new DataField("DRFM_ID", DataFieldType.Numeric);
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Numeric);
        private static DataField gDRFM_DESC = new DataField("DRFM_DESC", DataFieldType.String);
        private static DataField gDRFM_DATEOPEN = new DataField("DRFM_DATEOPEN", DataFieldType.DateTime);
        private static DataField gDRFM_DATECLOSE = new DataField("DRFM_DATECLOSE", DataFieldType.DateTime);
        private static DataField gDRFM_STATUS = new DataField("DRFM_STATUS", DataFieldType.String);
        private static DataField gDRFM_BATCHNBR = new DataField("DRFM_BATCHNBR", DataFieldType.Numeric);
        private static DataField gDRFM_REGDATE = new DataField("DRFM_REGDATE", DataFieldType.DateTime);
        private static DataField gDRFM_REGUSER = new DataField("DRFM_REGUSER", DataFieldType.String);
    }
}
