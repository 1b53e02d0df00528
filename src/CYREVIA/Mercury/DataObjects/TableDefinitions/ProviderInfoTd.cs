/*
 * Describes the table named ProvidersInfo, whose word order differs from the class name; TableName
 * returns that exact string. Each column is one DataField created once and returned by its
 * property, and no key list is defined.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderInfoTd
    {
        public static string TableName
        {
            get
            {
                return "ProvidersInfo";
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
        private static DataField gPRVINF_SEQNBR = new DataField("PRVINF_SEQNBR", DataFieldType.Numeric);
        public static DataField _PRVINF_SEQNBR
        {
            get
            {
                return gPRVINF_SEQNBR;
            }
        }
        /// <summary>
        /// PRVINF_PSW and PRVINF_UPDATEPSW are plain String descriptors. This class holds only
        /// column names and types, never any column value.
        /// </summary>
        private static DataField gPRVINF_PSW = new DataField("PRVINF_PSW", DataFieldType.String);
        public static DataField _PRVINF_PSW
        {
            get
            {
                return gPRVINF_PSW;
            }
        }
        private static DataField gPRVINF_UPDATEPSW = new DataField("PRVINF_UPDATEPSW", DataFieldType.String);
        public static DataField _PRVINF_UPDATEPSW
        {
            get
            {
                return gPRVINF_UPDATEPSW;
            }
        }
        private static DataField gPRVINF_STATUS = new DataField("PRVINF_STATUS", DataFieldType.String);
        public static DataField _PRVINF_STATUS
        {
            get
            {
                return gPRVINF_STATUS;
            }
        }
        /// <summary>
        /// Sole DateTime column.
        /// </summary>
        private static DataField gPRVINF_REGDATE = new DataField("PRVINF_REGDATE", DataFieldType.DateTime);
        public static DataField _PRVINF_REGDATE
        {
            get
            {
                return gPRVINF_REGDATE;
            }
        }
        private static DataField gPRVINF_REGUSER = new DataField("PRVINF_REGUSER", DataFieldType.String);
        public static DataField _PRVINF_REGUSER
        {
            get
            {
                return gPRVINF_REGUSER;
            }
        }
    }
}
