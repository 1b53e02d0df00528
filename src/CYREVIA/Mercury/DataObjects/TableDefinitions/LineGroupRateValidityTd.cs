/*
 * Describes the LINEGROUPRATEVALIDITY table to the data layer as static values: table name, alias,
 * key sequence name, one DataField per column with its DataFieldType, and a primary-key list. Each
 * public property returns a private static field, so every caller gets the same DataField
 * instance.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    [Serializable]
    public static class LineGroupRateValidityTd
    {
        public static string TableName { get { return "LINEGROUPRATEVALIDITY"; } }
        public static string TableAlias { get { return "LGRV"; } }
        public static string SequenceName { get { return "SEQ_LGRV_ID"; } }
        /// <summary>
        /// LGRM_ID has the same column name as the key of LineGroupRatesMTTd, but this class builds
        /// its own DataField object for it.
        /// </summary>
        public static DataField _LGRM_ID { get { return gLGRM_ID; } }
        public static DataField _LGRV_ID { get { return gLGRV_ID; } }
        public static DataField _LGRV_STARTDATE { get { return gLGRV_STARTDATE; } }
        public static DataField _LGRV_ENDDATE { get { return gLGRV_ENDDATE; } }
        public static DataField _LGRV_RATEPERCENT { get { return gLGRV_RATEPERCENT; } }
        public static DataField _LGRV_STATUS { get { return gLGRV_STATUS; } }
        public static DataField _LGRV_REGDATE { get { return gLGRV_REGDATE; } }
        public static DataField _LGRV_REGUSER { get { return gLGRV_REGUSER; } }

        #region Fields
        private static DataField gLGRM_ID = new DataField("LGRM_ID", DataFieldType.Number);
        private static DataField gLGRV_ID = new DataField("LGRV_ID", DataFieldType.Number);
        private static DataField gLGRV_STARTDATE = new DataField("LGRV_STARTDATE", DataFieldType.Date);
        private static DataField gLGRV_ENDDATE = new DataField("LGRV_ENDDATE", DataFieldType.Date);
        private static DataField gLGRV_RATEPERCENT = new DataField("LGRV_RATEPERCENT", DataFieldType.Number);
        private static DataField gLGRV_STATUS = new DataField("LGRV_STATUS", DataFieldType.Varchar);
        private static DataField gLGRV_REGDATE = new DataField("LGRV_REGDATE", DataFieldType.Date);
        private static DataField gLGRV_REGUSER = new DataField("LGRV_REGUSER", DataFieldType.Varchar);
        #endregion

        #region Primary Key
        /// <summary>
        /// Static initializers run in textual order, so this list has to stay below gLGRV_ID. If it
        /// were placed above the field, it would hold null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
                    gLGRV_ID
        };
        /// <summary>
        /// Returns the shared list itself, so an entry that one caller adds or removes is seen by
        /// every later caller.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion
    }
}
