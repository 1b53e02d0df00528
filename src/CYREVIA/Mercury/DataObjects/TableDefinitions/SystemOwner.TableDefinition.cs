/*
 * Defines column descriptors for system-owner records: id, description, logo path, registration
 * data and status, with SYO_ID as the sole primary-key field.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SystemOwnerTd
    {

        public static string TableName
        {
            get { return "SystemOwnerAccount"; }
        }

        /// <summary>
        /// The same SYO_ID column name also appears in SystemOwnerAccountTd as a non-key column.
        /// </summary>
        public static DataField _SYO_ID { get { return gSYO_ID; } }
        private static DataField gSYO_ID = new DataField("SYO_ID", DataFieldType.Int);

        public static DataField _SYO_DESC { get { return gSYO_DESC; } }
        private static DataField gSYO_DESC = new DataField("SYO_DESC", DataFieldType.String);

        public static DataField _SYO_REGDATE { get { return gSYO_REGDATE; } }
        private static DataField gSYO_REGDATE = new DataField("SYO_REGDATE", DataFieldType.Date);

        public static DataField _SYO_REGUSER { get { return gSYO_REGUSER; } }
        private static DataField gSYO_REGUSER = new DataField("SYO_REGUSER", DataFieldType.String);

        public static DataField _SYO_STATUS { get { return gSYO_STATUS; } }
        private static DataField gSYO_STATUS = new DataField("SYO_STATUS", DataFieldType.String);

        public static DataField _SYO_LOGOPATH { get { return gSYO_LOGOPATH; } }
        private static DataField gSYO_LOGOPATH = new DataField("SYO_LOGOPATH", DataFieldType.String);

        /// <summary>
        /// The list is built once in a static initializer, which must come after gSYO_ID or the
        /// list would hold null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gSYO_ID
            };

        /// <summary>
        /// Returns the shared list itself, so any Add or Remove by a caller changes the key for
        /// every later caller.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
    }
}
