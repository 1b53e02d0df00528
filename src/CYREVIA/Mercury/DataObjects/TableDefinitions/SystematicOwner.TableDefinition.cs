/*
 * Describes the SystemOwnerAccount table as static DataField definitions, one per column, with
 * SYOA_ID as the only primary-key field. Besides its own id, each row carries SYO_ID, BK_ID and
 * CED_ID integer columns, amount and percent columns, and the usual registration and status
 * columns.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SystemOwnerAccountTd
    {

        public static string TableName
        {
            get { return "SystemOwnerAccount"; }
        }

        public static DataField _SYOA_ID { get { return gSYOA_ID; } }
        private static DataField gSYOA_ID = new DataField("SYOA_ID", DataFieldType.Int);

        public static DataField _SYO_ID { get { return gSYO_ID; } }
        private static DataField gSYO_ID = new DataField("SYO_ID", DataFieldType.Int);

        /// <summary>
        /// The amount columns and SYOA_PERCENT are declared with DataFieldType.Int, the same type
        /// as the id columns.
        /// </summary>
        public static DataField _SYOA_AMOUNT { get { return gSYOA_AMOUNT; } }
        private static DataField gSYOA_AMOUNT = new DataField("SYOA_AMOUNT", DataFieldType.Int);

        public static DataField _SYOA_PAYAMOUNT { get { return gSYOA_PAYAMOUNT; } }
        private static DataField gSYOA_PAYAMOUNT = new DataField("SYOA_PAYAMOUNT", DataFieldType.Int);

        public static DataField _SYOA_EXCLUDEAMOUNT { get { return gSYOA_EXCLUDEAMOUNT; } }
        private static DataField gSYOA_EXCLUDEAMOUNT = new DataField("SYOA_EXCLUDEAMOUNT", DataFieldType.Int);

        public static DataField _BK_ID { get { return gBK_ID; } }
        private static DataField gBK_ID = new DataField("BK_ID", DataFieldType.Int);

        public static DataField _CED_ID { get { return gCED_ID; } }
        private static DataField gCED_ID = new DataField("CED_ID", DataFieldType.Int);

        public static DataField _SYOA_PERCENT { get { return gSYOA_PERCENT; } }
        private static DataField gSYOA_PERCENT = new DataField("SYOA_PERCENT", DataFieldType.Int);

        public static DataField _SYOA_REGDATE { get { return gSYOA_REGDATE; } }
        private static DataField gSYOA_REGDATE = new DataField("SYOA_REGDATE", DataFieldType.Date);

        public static DataField _SYOA_REGUSER { get { return gSYOA_REGUSER; } }
        private static DataField gSYOA_REGUSER = new DataField("SYOA_REGUSER", DataFieldType.String);

        public static DataField _SYOA_STATUS { get { return gSYOA_STATUS; } }
        private static DataField gSYOA_STATUS = new DataField("SYOA_STATUS", DataFieldType.String);

        /// <summary>
        /// Static initializers run in text order, so this must stay after gSYOA_ID. The key has one
        /// field, so a row is found by SYOA_ID alone, not by SYO_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gSYOA_ID
            };

        /// <summary>
        /// Returns the same list instance on every call, so changes made by one caller are seen by
        /// all.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
    }
}
