/*
 * Gives the static description of the LINEGROUPRATESMT table: name, alias, sequence name, six
 * typed columns, and a primary-key list with LGRM_ID alone. The LGRM_ID column name also appears
 * in LineGroupRatesDTTd and LineGroupRateValidityTd, and each of those classes builds its own
 * DataField for it.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    [Serializable]
    public static class LineGroupRatesMTTd
    {
        public static string TableName { get { return "LINEGROUPRATESMT"; } }
        public static string TableAlias { get { return "LGRM"; } }
        public static string SequenceName { get { return "SEQ_LGRM_ID"; } }
        public static DataField _LGRM_ID { get { return gLGRM_ID; } }
        public static DataField _TPR_ID { get { return gTPR_ID; } }
        public static DataField _LGRM_DESC { get { return gLGRM_DESC; } }
        public static DataField _LGRM_STATUS { get { return gLGRM_STATUS; } }
        public static DataField _LGRM_REGDATE { get { return gLGRM_REGDATE; } }
        public static DataField _LGRM_REGUSER { get { return gLGRM_REGUSER; } }

        #region Fields
        private static DataField gLGRM_ID = new DataField("LGRM_ID", DataFieldType.Number);
        private static DataField gTPR_ID = new DataField("TPR_ID", DataFieldType.Number);
        private static DataField gLGRM_DESC = new DataField("LGRM_DESC", DataFieldType.Varchar);
        private static DataField gLGRM_STATUS = new DataField("LGRM_STATUS", DataFieldType.Varchar);
        private static DataField gLGRM_REGDATE = new DataField("LGRM_REGDATE", DataFieldType.Date);
        private static DataField gLGRM_REGUSER = new DataField("LGRM_REGUSER", DataFieldType.Varchar);
        #endregion

        #region Primary Key
        /// <summary>
        /// Declared after gLGRM_ID because static initializers run in textual order; this way the
        /// list holds the field and not null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
                    gLGRM_ID
        };
        /// <summary>
        /// Returns the same list object on every call, so a change made by one caller stays for
        /// all.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion
    }
}
