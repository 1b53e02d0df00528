/*
 * Defines the ScheduledHoursGroup table's columns as static DataField objects, built on first use
 * of the class. It exposes them through read-only properties along with the table name and a
 * primary-key list holding SHOG_ID alone.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ScheduledHoursGroupTd
    {
        #region Private Variables

        /// <summary>
        /// SHOG_ID is Number here and in TpsScheduleHoursDaysTd and TpsxScheduleTimeLimitsTd, while
        /// ScheduledHoursTd declares a column of the same name as Varchar.
        /// </summary>
        private static DataField gSHOG_ID = new DataField("SHOG_ID", DataFieldType.Number);
        private static DataField gSHOG_DESC = new DataField("SHOG_DESC", DataFieldType.Varchar);
        private static DataField gSHOG_STATUS = new DataField("SHOG_STATUS", DataFieldType.Varchar);
        private static DataField gSHOG_REGDATE = new DataField("SHOG_REGDATE", DataFieldType.Date);
        private static DataField gSHOG_REGUSER = new DataField("SHOG_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Declared after gSHOG_ID because static initializers run in order; placed first, it would
        /// hold null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gSHOG_ID };

        #endregion

        #region Public Properties

        public static string TableName { get { return "ScheduledHoursGroup"; } }

        //Public field names
        public static DataField _SHOG_ID { get { return gSHOG_ID; } }
        public static DataField _SHOG_DESC { get { return gSHOG_DESC; } }
        public static DataField _SHOG_STATUS { get { return gSHOG_STATUS; } }
        public static DataField _SHOG_REGDATE { get { return gSHOG_REGDATE; } }
        public static DataField _SHOG_REGUSER { get { return gSHOG_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
