/*
 * Holds the static column map for the LINEGROUPRATESDT table: table name, alias, sequence name,
 * one DataField per column with its DataFieldType, and a primary-key list holding LGRD_ID alone.
 * Public properties return the private static fields, so all callers share one DataField per
 * column.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    [Serializable]
    public static class LineGroupRatesDTTd
    {
        public static string TableName { get { return "LINEGROUPRATESDT"; } }
        public static string TableAlias { get { return "LGRD"; } }
        public static string SequenceName { get { return "SEQ_LGRD_ID"; } }
        /// <summary>
        /// LGRM_ID has the same column name as the key in LineGroupRatesMTTd, but this class
        /// creates a separate DataField for it.
        /// </summary>
        public static DataField _LGRM_ID { get { return gLGRM_ID; } }
        public static DataField _LGRD_ID { get { return gLGRD_ID; } }
        public static DataField _TP_ID { get { return gTP_ID; } }
        public static DataField _LM_ID { get { return gLM_ID; } }
        public static DataField _TPLM_SEQNBR { get { return gTPLM_SEQNBR; } }
        public static DataField _LGRD_STATUS { get { return gLGRD_STATUS; } }
        public static DataField _LGRD_REGDATE { get { return gLGRD_REGDATE; } }
        public static DataField _LGRD_REGUSER { get { return gLGRD_REGUSER; } }

        #region Fields
        private static DataField gLGRM_ID = new DataField("LGRM_ID", DataFieldType.Number);
        private static DataField gLGRD_ID = new DataField("LGRD_ID", DataFieldType.Number);
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number);
        private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Number);
        private static DataField gTPLM_SEQNBR = new DataField("TPLM_SEQNBR", DataFieldType.Number);
        private static DataField gLGRD_STATUS = new DataField("LGRD_STATUS", DataFieldType.Varchar);
        private static DataField gLGRD_REGDATE = new DataField("LGRD_REGDATE", DataFieldType.Date);
        private static DataField gLGRD_REGUSER = new DataField("LGRD_REGUSER", DataFieldType.Varchar);
        #endregion

        #region Primary Key
        /// <summary>
        /// This list has to stay below gLGRD_ID because static initializers run top to bottom. In
        /// an earlier position it would capture null instead of the field.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
                    gLGRD_ID
        };
        /// <summary>
        /// Hands out the one shared list, so a caller that changes it changes the key for every
        /// other caller.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion
    }
}
