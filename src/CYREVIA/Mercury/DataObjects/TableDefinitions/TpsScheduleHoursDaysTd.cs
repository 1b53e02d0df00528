/*
 * Defines the TpsScheduleHoursDays table's nine columns as static DataField objects. It exposes
 * each one, along with the table name and a key list on TSHD_ID, through read-only properties.
 * Rows carry TPS_ID and SHOG_ID; the latter shares its name with the ScheduledHoursGroup key.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class TpsScheduleHoursDaysTd
    {
        #region Private Variables

        private static DataField gTSHD_ID = new DataField("TSHD_ID", DataFieldType.Number);
        /// <summary>
        /// TPS_ID and SHOG_ID are Number columns outside the key list, which holds TSHD_ID alone.
        /// </summary>
        private static DataField gTPS_ID = new DataField("TPS_ID", DataFieldType.Number);
        private static DataField gSHOG_ID = new DataField("SHOG_ID", DataFieldType.Number);
        /// <summary>
        /// Three separate Date columns are declared here: TSHD_DATE, TSHD_DATE_MIN and
        /// TSHD_DATE_MAX, each an independent DataField.
        /// </summary>
        private static DataField gTSHD_DATE = new DataField("TSHD_DATE", DataFieldType.Date);
        private static DataField gTSHD_DATE_MIN = new DataField("TSHD_DATE_MIN", DataFieldType.Date);
        private static DataField gTSHD_DATE_MAX = new DataField("TSHD_DATE_MAX", DataFieldType.Date);
        private static DataField gTSHD_STATUS = new DataField("TSHD_STATUS", DataFieldType.Varchar);
        private static DataField gTSHD_REGDATE = new DataField("TSHD_REGDATE", DataFieldType.Date);
        private static DataField gTSHD_REGUSER = new DataField("TSHD_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Single key column. Static initializers run in order, so this list must stay below
        /// gTSHD_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gTSHD_ID };

        #endregion

        #region Public Properties

        public static string TableName { get { return "TpsScheduleHoursDays"; } }

        //Public field names
        public static DataField _TSHD_ID { get { return gTSHD_ID; } }
        public static DataField _TPS_ID { get { return gTPS_ID; } }
        public static DataField _SHOG_ID { get { return gSHOG_ID; } }
        public static DataField _TSHD_DATE { get { return gTSHD_DATE; } }
        public static DataField _TSHD_DATE_MIN { get { return gTSHD_DATE_MIN; } }
        public static DataField _TSHD_DATE_MAX { get { return gTSHD_DATE_MAX; } }
        public static DataField _TSHD_STATUS { get { return gTSHD_STATUS; } }
        public static DataField _TSHD_REGDATE { get { return gTSHD_REGDATE; } }
        public static DataField _TSHD_REGUSER { get { return gTSHD_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
