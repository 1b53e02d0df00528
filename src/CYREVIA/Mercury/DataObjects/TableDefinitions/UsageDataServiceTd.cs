/*
 * Describes eight columns of the USAGEDATASERVICE table as typed DataFields, with a table name and
 * alias but no sequence name, key list or column list. Six columns are Date and two are Number.
 * The base dates UDS_DTFINANCIAL and UDS_STADATE_VINC_COB each have matching _START and _END
 * fields of the same Date type, each with its own column name.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UsageDataServiceTd
    {

        public static string TableName { get { return "USAGEDATASERVICE"; } }
        public static string TableAlias { get { return "UDS"; } }

        public static DataField _UDS_DTFINANCIAL { get { return gUDS_DTFINANCIAL; } }
        public static DataField _UDS_STADATE_VINC_COB { get { return gUDS_STADATE_VINC_COB; } }
        public static DataField _UDS_SHIFT { get { return gUDS_SHIFT; } }
        public static DataField _UDS_CRDSRNMOT { get { return gUDS_CRDSRNMOT; } }
        public static DataField _UDS_DTFINANCIAL_START { get { return gUDS_DTFINANCIAL_START; } }
        public static DataField _UDS_DTFINANCIAL_END { get { return gUDS_DTFINANCIAL_END; } }
        public static DataField _UDS_STADATE_VINC_COB_START { get { return gUDS_STADATE_VINC_COB_START; } }
        public static DataField _UDS_STADATE_VINC_COB_END { get { return gUDS_STADATE_VINC_COB_END; } }

        private static DataField gUDS_DTFINANCIAL = new DataField("UDS_DTFINANCIAL", DataFieldType.Date);
        private static DataField gUDS_STADATE_VINC_COB = new DataField("UDS_STADATE_VINC_COB", DataFieldType.Date);
        /// <summary>
        /// UDS_SHIFT and UDS_CRDSRNMOT are the only Number columns in this class.
        /// </summary>
        private static DataField gUDS_SHIFT = new DataField("UDS_SHIFT", DataFieldType.Number);
        private static DataField gUDS_CRDSRNMOT = new DataField("UDS_CRDSRNMOT", DataFieldType.Number);
        /// <summary>
        /// The _START and _END fields are separate DataField objects with distinct column names, so
        /// a caller picks the base field or one of these explicitly.
        /// </summary>
        private static DataField gUDS_DTFINANCIAL_START = new DataField("UDS_DTFINANCIAL_START", DataFieldType.Date);
        private static DataField gUDS_DTFINANCIAL_END = new DataField("UDS_DTFINANCIAL_END", DataFieldType.Date);
        private static DataField gUDS_STADATE_VINC_COB_START = new DataField("UDS_STADATE_VINC_COB_START", DataFieldType.Date);
        private static DataField gUDS_STADATE_VINC_COB_END = new DataField("UDS_STADATE_VINC_COB_END", DataFieldType.Date);


    }
}
