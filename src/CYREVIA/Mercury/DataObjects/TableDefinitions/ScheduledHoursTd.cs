/*
 * Describes the ScheduledHours table as seven static DataField objects and returns them through
 * read-only properties, together with the table name and a primary-key list on SHO_ID. Its SHOG_ID
 * column shares its name with the key of ScheduledHoursGroupTd.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ScheduledHoursTd
    {
        #region Private Variables

        private static DataField gSHO_ID = new DataField("SHO_ID", DataFieldType.Number);
        /// <summary>
        /// SHO_HOUR, SHOG_ID and SHO_QTYMAX are all declared with DataFieldType.Varchar. Any change
        /// of type has to be made here, since the properties below only return these objects.
        /// </summary>
        private static DataField gSHO_HOUR = new DataField("SHO_HOUR", DataFieldType.Varchar);
        private static DataField gSHOG_ID = new DataField("SHOG_ID", DataFieldType.Varchar);
        private static DataField gSHO_QTYMAX = new DataField("SHO_QTYMAX", DataFieldType.Varchar);
        private static DataField gSHO_STATUS = new DataField("SHO_STATUS", DataFieldType.Varchar);
        private static DataField gSHO_REGDATE = new DataField("SHO_REGDATE", DataFieldType.Date);
        private static DataField gSHO_REGUSER = new DataField("SHO_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Single-column key; SHOG_ID and SHO_QTYMAX are ordinary columns outside it.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gSHO_ID };

        #endregion

        #region Public Properties

        public static string TableName { get { return "ScheduledHours"; } }

        //Public field names
        public static DataField _SHO_ID { get { return gSHO_ID; } }
        public static DataField _SHO_HOUR { get { return gSHO_HOUR; } }
        public static DataField _SHOG_ID { get { return gSHOG_ID; } }
        public static DataField _SHO_QTYMAX { get { return gSHO_QTYMAX; } }
        public static DataField _SHO_STATUS { get { return gSHO_STATUS; } }
        public static DataField _SHO_REGDATE { get { return gSHO_REGDATE; } }
        public static DataField _SHO_REGUSER { get { return gSHO_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
