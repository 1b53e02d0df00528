/*
 * Describes the SAPINTEGRATIONMT table with twelve typed DataFields behind public properties, a
 * TableFields list of all twelve in declaration order, and SIMT_ID as the only primary-key column.
 * Both lists are filled by static initializers that run in textual order, so they sit after the
 * fields. SAPIntegrationDtTd and SAPIntegrationLogDt also declare the SIMT_ID column name.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SAPIntegrationMtTd
    {

        public static string TableName { get { return "SAPINTEGRATIONMT"; } }
        public static string TableAlias { get { return "SIMT"; } }

        public static DataField _SIMT_ID { get { return gSIMT_ID; } }

        public static DataField _SIMT_ARGS { get { return gSIMT_ARGS; } }

        /// <summary>
        /// SIMT_START and SIMT_END are both Date columns, and nothing in this class relates one to
        /// the other.
        /// </summary>
        public static DataField _SIMT_START { get { return gSIMT_START; } }

        /// <summary>
        /// SIMT_SUCCESS, SIMT_ERROR and SIMT_TOTAL are declared Number, while SIMT_STATUS and
        /// SIMT_TYPE are Varchar.
        /// </summary>
        public static DataField _SIMT_SUCCESS { get { return gSIMT_SUCCESS; } }

        public static DataField _SIMT_REGUSER { get { return gSIMT_REGUSER; } }

        public static DataField _SIMT_STATUS { get { return gSIMT_STATUS; } }

        public static DataField _SIMT_END { get { return gSIMT_END; } }

        public static DataField _SIMT_REGDATE { get { return gSIMT_REGDATE; } }

        public static DataField _SIMT_TYPE { get { return gSIMT_TYPE; } }

        /// <summary>
        /// SIMT_LAST_UDFID is typed Number, the same type SAPIntegrationDtTd gives its UDF_ID
        /// column.
        /// </summary>
        public static DataField _SIMT_LAST_UDFID { get { return gSIMT_LAST_UDFID; } }

        public static DataField _SIMT_ERROR { get { return gSIMT_ERROR; } }

        public static DataField _SIMT_TOTAL { get { return gSIMT_TOTAL; } }

        #region File Data Table Representation
        public static List<DataField> TableFields { get { return gTableFields; } }
        #endregion
        
        #region Fields

        private static DataField gSIMT_ID = new DataField("SIMT_ID", DataFieldType.Number);

        private static DataField gSIMT_ARGS = new DataField("SIMT_ARGS", DataFieldType.Varchar);

        private static DataField gSIMT_START = new DataField("SIMT_START", DataFieldType.Date);

        private static DataField gSIMT_SUCCESS = new DataField("SIMT_SUCCESS", DataFieldType.Number);

        private static DataField gSIMT_REGUSER = new DataField("SIMT_REGUSER", DataFieldType.Varchar);

        private static DataField gSIMT_STATUS = new DataField("SIMT_STATUS", DataFieldType.Varchar);

        private static DataField gSIMT_END = new DataField("SIMT_END", DataFieldType.Date);

        private static DataField gSIMT_REGDATE = new DataField("SIMT_REGDATE", DataFieldType.Date);

        private static DataField gSIMT_TYPE = new DataField("SIMT_TYPE", DataFieldType.Varchar);

        private static DataField gSIMT_LAST_UDFID = new DataField("SIMT_LAST_UDFID", DataFieldType.Number);

        private static DataField gSIMT_ERROR = new DataField("SIMT_ERROR", DataFieldType.Number);

        private static DataField gSIMT_TOTAL = new DataField("SIMT_TOTAL", DataFieldType.Number);

        /// <summary>
        /// Entries follow declaration order. A column added to the class stays out of TableFields
        /// unless it is also added here, after its field.
        /// </summary>
        private static List<DataField> gTableFields
            = new List<DataField>
                {
                    gSIMT_ID,

                    gSIMT_ARGS,

                    gSIMT_START,

                    gSIMT_SUCCESS,

                    gSIMT_REGUSER,

                    gSIMT_STATUS,

                    gSIMT_END,

                    gSIMT_REGDATE,

                    gSIMT_TYPE,

                    gSIMT_LAST_UDFID,

                    gSIMT_ERROR,

                    gSIMT_TOTAL
				};

        #endregion

        #region Primary Key
        private static readonly List<DataField> _PKFields = new List<DataField> { gSIMT_ID };
        /// <summary>
        /// Returns one shared list, so a caller that edits it changes the key for every other
        /// caller.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion

    }
}
