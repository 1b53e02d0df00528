/*
 * Column descriptors for the ProviderDocuments table: each column's DataField is created once from
 * its name and type and returned unchanged by a matching property. Unlike the address and email
 * definitions, this class defines no PKFields list, so no key columns are named here.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderDocumentTd
    {
        public static string TableName
        {
            get
            {
                return "ProviderDocuments";
            }
        }
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }
        private static DataField gDT_ID = new DataField("DT_ID", DataFieldType.Numeric);
        public static DataField _DT_ID
        {
            get
            {
                return gDT_ID;
            }
        }
        /// <summary>
        /// Numeric, like the two ID columns above it. In all, the table has three Numeric, three
        /// String and one DateTime column.
        /// </summary>
        private static DataField gPRVDOC_SEQNBR = new DataField("PRVDOC_SEQNBR", DataFieldType.Numeric);
        public static DataField _PRVDOC_SEQNBR
        {
            get
            {
                return gPRVDOC_SEQNBR;
            }
        }
        private static DataField gPRVDOC_NUMBER = new DataField("PRVDOC_NUMBER", DataFieldType.String);
        public static DataField _PRVDOC_NUMBER
        {
            get
            {
                return gPRVDOC_NUMBER;
            }
        }
        private static DataField gPRVDOC_STATUS = new DataField("PRVDOC_STATUS", DataFieldType.String);
        public static DataField _PRVDOC_STATUS
        {
            get
            {
                return gPRVDOC_STATUS;
            }
        }
        /// <summary>
        /// REGDATE is the only DateTime column. REGUSER, beside it, is String.
        /// </summary>
        private static DataField gPRVDOC_REGDATE = new DataField("PRVDOC_REGDATE", DataFieldType.DateTime);
        public static DataField _PRVDOC_REGDATE
        {
            get
            {
                return gPRVDOC_REGDATE;
            }
        }
        private static DataField gPRVDOC_REGUSER = new DataField("PRVDOC_REGUSER", DataFieldType.String);
        public static DataField _PRVDOC_REGUSER
        {
            get
            {
                return gPRVDOC_REGUSER;
            }
        }
    }
}
