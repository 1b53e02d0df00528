/*
 * Describes the SAPINTEGRATIONLOG table with five typed columns, a TableFields list holding all
 * five in declaration order, and SIL_ID as the only primary-key column. SIDT_ID and SIMT_ID repeat
 * the key column names of SAPIntegrationDtTd and SAPIntegrationMtTd, but this class has its own
 * DataField objects for them.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SAPIntegrationLogDt
    {

        public static string TableName { get { return "SAPINTEGRATIONLOG"; } }
        public static string TableAlias { get { return "SIL"; } }

        public static DataField _SIL_ID { get { return gSIL_ID; } }

        public static DataField _SIL_LOGMESSAGE { get { return gSIL_LOGMESSAGE; } }

        public static DataField _SIDT_ID { get { return gSIDT_ID; } }

        public static DataField _SIMT_ID { get { return gSIMT_ID; } }

        public static DataField _SIL_LOGDATE { get { return gSIL_LOGDATE; } }

        #region File Data Table Representation
        /// <summary>
        /// Reads gTableFields at call time, so declaring the property before the list does not
        /// matter.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        #endregion
        
        #region Fields


        private static DataField gSIL_ID = new DataField("SIL_ID", DataFieldType.Number);

        private static DataField gSIL_LOGMESSAGE = new DataField("SIL_LOGMESSAGE", DataFieldType.Varchar);

        private static DataField gSIDT_ID = new DataField("SIDT_ID", DataFieldType.Number);

        private static DataField gSIMT_ID = new DataField("SIMT_ID", DataFieldType.Number);

        private static DataField gSIL_LOGDATE = new DataField("SIL_LOGDATE", DataFieldType.Date);

        /// <summary>
        /// Declared after the five fields it holds. Static initialization runs top to bottom, so an
        /// earlier position would fill the list with nulls.
        /// </summary>
        private static List<DataField> gTableFields
            = new List<DataField>
                {
                    gSIL_ID,

                    gSIL_LOGMESSAGE,

                    gSIDT_ID,

                    gSIMT_ID,

                    gSIL_LOGDATE

                };

        #endregion

        #region Primary Key
        private static readonly List<DataField> _PKFields = new List<DataField> { gSIL_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion

    }
}
