/*
 * Describes the QuoteLimitUse columns as eighteen static DataFields exposed through properties,
 * with the same sequence and table names as QuoteLimitUseDetailsTd. Only the four ID columns carry
 * an explicit Number type; the rest are built from the column name alone.
 * ReturnTableFieldCollection returns a fixed six-field subset in a fixed order. No alias or
 * primary-key list is defined.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    public static class QuoteLimitUseTd {

        public static string SequenceName { get { return "QLU_ID"; } }
        public static string TableName { get { return "QuoteLimitUse"; } }

        public static DataField _AAURM_ID { get { return gAAURM_ID; } }
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _APP_ID { get { return gAPP_ID; } }
        public static DataField _PUT_ID { get { return gPUT_ID; } }
        public static DataField _ISS_DESCSHORT { get { return gISS_DESCSHORT; } }
        public static DataField _APP_DESCSHORT { get { return gAPP_DESCSHORT; } }
        public static DataField _UQT_DESC { get { return gUQT_DESC; } }
        public static DataField _AAURM_STATUS { get { return gAAURM_STATUS; } }
        public static DataField _AAURM_MMSTART { get { return gAAURM_MMSTART; } }
        public static DataField _AAURM_MMEND { get { return gAAURM_MMEND; } }
        public static DataField _AAURM_DDSTART { get { return gAAURM_DDSTART; } }
        public static DataField _AAURM_DDEND { get { return gAAURM_DDEND; } }
        public static DataField _AAURM_REGUSER { get { return gAAURM_REGUSER; } }
        public static DataField _UQT_CODE { get { return gUQT_CODE; } }
        public static DataField _AAURD_STATUS { get { return gAAURD_STATUS; } }
        public static DataField _AAURM_REGDATE { get { return gAAURM_REGDATE; } }
        public static DataField _AAURD_REGDATE { get { return gAAURD_REGDATE; } }
        public static DataField _AAURD_REGUSER { get { return gAAURD_REGUSER; } }
        #region Return Table Field Collection
        /// <summary>
        /// Builds a new list on each call, so a caller can change the result without affecting the
        /// next caller. It runs only after the static initializers, so the fields it reads are
        /// already set even though they are declared further down. The order is ISS_DESCSHORT,
        /// APP_DESCSHORT, UQT_DESC, AAURM_MMSTART, AAURM_MMEND, AAURM_STATUS. The DDSTART and DDEND
        /// fields, UQT_CODE, all ID fields, the REG fields and the AAURD fields are left out.
        /// </summary>
        public static List<DataField> ReturnTableFieldCollection() {
            List<DataField> _TableFields = new List<DataField>{
            	gISS_DESCSHORT
				,gAPP_DESCSHORT
				,gUQT_DESC
				,gAAURM_MMSTART
				,gAAURM_MMEND
				,gAAURM_STATUS
				};
            return _TableFields;
        }
        #endregion

        #region Fields

        private static DataField gAAURM_ID = new DataField("AAURM_ID", DataFieldType.Number);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.Number);
        /// <summary>
        /// From here down, each field is created with the column name only and no DataFieldType
        /// argument.
        /// </summary>
        private static DataField gISS_DESCSHORT = new DataField("ISS_DESCSHORT");
        private static DataField gAPP_DESCSHORT = new DataField("APP_DESCSHORT");
        private static DataField gUQT_DESC = new DataField("UQT_DESC");
        private static DataField gAAURM_STATUS = new DataField("AAURM_STATUS");
        private static DataField gAAURM_MMSTART = new DataField("AAURM_MMSTART");
        private static DataField gAAURM_MMEND = new DataField("AAURM_MMEND");
        private static DataField gAAURM_DDSTART = new DataField("AAURM_DDSTART");
        private static DataField gAAURM_DDEND = new DataField("AAURM_DDEND");
        private static DataField gAAURM_REGUSER = new DataField("AAURM_REGUSER");
        private static DataField gUQT_CODE = new DataField("UQT_CODE");
        private static DataField gAAURD_STATUS = new DataField("AAURD_STATUS");
        private static DataField gAAURM_REGDATE = new DataField("AAURM_REGDATE");
        private static DataField gAAURD_REGDATE = new DataField("AAURD_REGDATE");
        private static DataField gAAURD_REGUSER = new DataField("AAURD_REGUSER");



        #endregion
    }
}
