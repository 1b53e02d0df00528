/*
 * Maps the TpsxScheduleTimeLimits table, which pairs TPS_ID with STL_ID and SHOG_ID under its own
 * TPSSTL_ID key, to static DataField objects. These are returned through read-only properties
 * along with the table name and the key list.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class TpsxScheduleTimeLimitsTd
    {
        #region Private Variables

        private static DataField gTPSSTL_ID = new DataField("TPSSTL_ID", DataFieldType.Number);
        private static DataField gTPS_ID = new DataField("TPS_ID", DataFieldType.Number);
        /// <summary>
        /// STL_ID and SHOG_ID match the key column names of ScheduleTimeLimitsTd and
        /// ScheduledHoursGroupTd, and are Number here as they are there.
        /// </summary>
        private static DataField gSTL_ID = new DataField("STL_ID", DataFieldType.Number);
        private static DataField gSHOG_ID = new DataField("SHOG_ID", DataFieldType.Number);
        private static DataField gTPSSTL_STATUS = new DataField("TPSSTL_STATUS", DataFieldType.Varchar);
        private static DataField gTPSSTL_REGDATE = new DataField("TPSSTL_REGDATE", DataFieldType.Date);
        private static DataField gTPSSTL_REGUSER = new DataField("TPSSTL_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Only TPSSTL_ID is listed as the key; the three reference columns are not part of it.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gTPSSTL_ID };

        #endregion

        #region Public Properties

        public static string TableName { get { return "TpsxScheduleTimeLimits"; } }

        //Public field names
        public static DataField _TPSSTL_ID { get { return gTPSSTL_ID; } }
        public static DataField _TPS_ID { get { return gTPS_ID; } }
        public static DataField _STL_ID { get { return gSTL_ID; } }
        public static DataField _SHOG_ID { get { return gSHOG_ID; } }
        public static DataField _TPSSTL_STATUS { get { return gTPSSTL_STATUS; } }
        public static DataField _TPSSTL_REGDATE { get { return gTPSSTL_REGDATE; } }
        public static DataField _TPSSTL_REGUSER { get { return gTPSSTL_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
