/*
 * Describes the ProviderAddresses table as a fixed set of column descriptors. Each column gets one
 * private static DataField, built from its column name and a DataFieldType, and a public property
 * hands out that same instance on every read. PKFields lists the two key columns in the order
 * given. The class holds no logic beyond returning these values, and its fields are created once,
 * in declaration order, before any of them is first read.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderAddressTd
    {
        public static string TableName
        {
            get
            {
                return "ProviderAddresses";
            }
        }
        /// <summary>
        /// Every column follows the same pattern: a private static descriptor built once from the
        /// column name string and its type, and a public property with a leading underscore that
        /// returns it. Because no setter exists and the field is assigned only here, the same
        /// object comes back on every read.
        /// </summary>
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Numeric);
        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }
        private static DataField gAT_ID = new DataField("AT_ID", DataFieldType.Numeric);
        public static DataField _AT_ID
        {
            get
            {
                return gAT_ID;
            }
        }
        private static DataField gLTR_CODE = new DataField("LTR_CODE", DataFieldType.String);
        public static DataField _LTR_CODE
        {
            get
            {
                return gLTR_CODE;
            }
        }
        /// <summary>
        /// Second key column, paired with PRV_ID in PKFields.
        /// </summary>
        private static DataField gPRVADD_SEQNBR = new DataField("PRVADD_SEQNBR", DataFieldType.Numeric);
        public static DataField _PRVADD_SEQNBR
        {
            get
            {
                return gPRVADD_SEQNBR;
            }
        }
        private static DataField gST_CODE = new DataField("ST_CODE", DataFieldType.String);
        public static DataField _ST_CODE
        {
            get
            {
                return gST_CODE;
            }
        }
        private static DataField gPRVADD_ADDRESS = new DataField("PRVADD_ADDRESS", DataFieldType.String);
        public static DataField _PRVADD_ADDRESS
        {
            get
            {
                return gPRVADD_ADDRESS;
            }
        }
        private static DataField gPRVADD_ADDNBR = new DataField("PRVADD_ADDNBR", DataFieldType.String);
        public static DataField _PRVADD_ADDNBR
        {
            get
            {
                return gPRVADD_ADDNBR;
            }
        }
        private static DataField gPRVADD_ADDCOMP = new DataField("PRVADD_ADDCOMP", DataFieldType.String);
        public static DataField _PRVADD_ADDCOMP
        {
            get
            {
                return gPRVADD_ADDCOMP;
            }
        }
        private static DataField gPRVADD_DISTRICT = new DataField("PRVADD_DISTRICT", DataFieldType.String);
        public static DataField _PRVADD_DISTRICT
        {
            get
            {
                return gPRVADD_DISTRICT;
            }
        }
        private static DataField gPRVADD_CITY = new DataField("PRVADD_CITY", DataFieldType.String);
        public static DataField _PRVADD_CITY
        {
            get
            {
                return gPRVADD_CITY;
            }
        }
        private static DataField gPRVADD_ZIP = new DataField("PRVADD_ZIP", DataFieldType.String);
        public static DataField _PRVADD_ZIP
        {
            get
            {
                return gPRVADD_ZIP;
            }
        }
        private static DataField gPRVADD_STATUS = new DataField("PRVADD_STATUS", DataFieldType.String);
        public static DataField _PRVADD_STATUS
        {
            get
            {
                return gPRVADD_STATUS;
            }
        }
        /// <summary>
        /// The only DateTime column in this table.
        /// </summary>
        private static DataField gPRVADD_REGDATE = new DataField("PRVADD_REGDATE", DataFieldType.DateTime);
        public static DataField _PRVADD_REGDATE
        {
            get
            {
                return gPRVADD_REGDATE;
            }
        }
        private static DataField gPRVADD_REGUSER = new DataField("PRVADD_REGUSER", DataFieldType.String);
        public static DataField _PRVADD_REGUSER
        {
            get
            {
                return gPRVADD_REGUSER;
            }
        }
        /// <summary>
        /// CIT_ID and LTR_ID come after the registration columns. Their position decides only when
        /// their initializers run, not whether they are in PKFields.
        /// </summary>
        private static DataField gCIT_ID = new DataField("CIT_ID", DataFieldType.Numeric);
        public static DataField _CIT_ID
        {
            get
            {
                return gCIT_ID;
            }
        }
        private static DataField gLTR_ID = new DataField("LTR_ID", DataFieldType.Numeric);
        public static DataField _LTR_ID
        {
            get
            {
                return gLTR_ID;
            }
        }
        /// <summary>
        /// Static initializers run in textual order, so this list must stay below gPRV_ID and
        /// gPRVADD_SEQNBR. Moved above them, it would be built while both are still null. The key
        /// order is PRV_ID, then PRVADD_SEQNBR. The readonly modifier fixes only the reference, so
        /// the list's contents are shared by every caller of PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gPRV_ID, gPRVADD_SEQNBR };
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
