/*
 * Column descriptors for the ProviderGroups table. Each is a single DataField created once and
 * returned by its property, and no key list is defined.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderGroupTd
    {
        public static string TableName
        {
            get
            {
                return "ProviderGroups";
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
        /// <summary>
        /// Numeric sequence column. Unlike the address and email tables, no PKFields list pairs it
        /// with PRV_ID.
        /// </summary>
        private static DataField gPRVGRP_SEQNBR = new DataField("PRVGRP_SEQNBR", DataFieldType.Numeric);
        public static DataField _PRVGRP_SEQNBR
        {
            get
            {
                return gPRVGRP_SEQNBR;
            }
        }
        private static DataField gPRVGRP_DESC = new DataField("PRVGRP_DESC", DataFieldType.String);
        public static DataField _PRVGRP_DESC
        {
            get
            {
                return gPRVGRP_DESC;
            }
        }
        private static DataField gPRVGRP_STATUS = new DataField("PRVGRP_STATUS", DataFieldType.String);
        public static DataField _PRVGRP_STATUS
        {
            get
            {
                return gPRVGRP_STATUS;
            }
        }
        /// <summary>
        /// Only DateTime column of the table.
        /// </summary>
        private static DataField gPRVGRP_REGDATE = new DataField("PRVGRP_REGDATE", DataFieldType.DateTime);
        public static DataField _PRVGRP_REGDATE
        {
            get
            {
                return gPRVGRP_REGDATE;
            }
        }
        private static DataField gPRVGRP_REGUSER = new DataField("PRVGRP_REGUSER", DataFieldType.String);
        public static DataField _PRVGRP_REGUSER
        {
            get
            {
                return gPRVGRP_REGUSER;
            }
        }
        /// <summary>
        /// PRVGRPTP_ID is declared after the registration columns. Field order here only sets the
        /// order in which the static initializers run, and nothing in this class depends on that,
        /// since no list is built from these fields.
        /// </summary>
        private static DataField gPRVGRPTP_ID = new DataField("PRVGRPTP_ID", DataFieldType.Numeric);
        public static DataField _PRVGRPTP_ID
        {
            get
            {
                return gPRVGRPTP_ID;
            }
        }
    }
}
