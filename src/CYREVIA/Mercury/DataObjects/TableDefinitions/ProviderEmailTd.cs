/*
 * Describes the ProviderEmails table with one shared DataField per column and a two-column key.
 * Each descriptor is built once from its column name and DataFieldType, and the property beside it
 * returns that instance on every read.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderEmailTd
    {
        public static string TableName
        {
            get
            {
                return "ProviderEmails";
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
        private static DataField gEMT_ID = new DataField("EMT_ID", DataFieldType.Numeric);
        public static DataField _EMT_ID
        {
            get
            {
                return gEMT_ID;
            }
        }
        /// <summary>
        /// Second part of the key; together with PRV_ID it makes up PKFields.
        /// </summary>
        private static DataField gPRVEM_SEQNBR = new DataField("PRVEM_SEQNBR", DataFieldType.Numeric);
        public static DataField _PRVEM_SEQNBR
        {
            get
            {
                return gPRVEM_SEQNBR;
            }
        }
        private static DataField gPRVEM_ACCOUNT = new DataField("PRVEM_ACCOUNT", DataFieldType.String);
        public static DataField _PRVEM_ACCOUNT
        {
            get
            {
                return gPRVEM_ACCOUNT;
            }
        }
        private static DataField gPRVEM_STATUS = new DataField("PRVEM_STATUS", DataFieldType.String);
        public static DataField _PRVEM_STATUS
        {
            get
            {
                return gPRVEM_STATUS;
            }
        }
        private static DataField gPRVEM_REGDATE = new DataField("PRVEM_REGDATE", DataFieldType.DateTime);
        public static DataField _PRVEM_REGDATE
        {
            get
            {
                return gPRVEM_REGDATE;
            }
        }
        private static DataField gPRVEM_REGUSER = new DataField("PRVEM_REGUSER", DataFieldType.String);
        public static DataField _PRVEM_REGUSER
        {
            get
            {
                return gPRVEM_REGUSER;
            }
        }
        /// <summary>
        /// Built from gPRV_ID and gPRVEM_SEQNBR, which must be declared above this line. Static
        /// initializers run top to bottom, so fields declared later are still null at this point.
        /// The list object is shared, so any change a caller makes to it is seen by every later
        /// reader.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gPRV_ID, gPRVEM_SEQNBR };
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
