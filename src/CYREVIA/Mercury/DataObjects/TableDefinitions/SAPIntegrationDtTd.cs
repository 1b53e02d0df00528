/*
 * Describes the SAPINTEGRATIONDT table: name, alias, seven typed DataFields behind public
 * properties, a TableFields list of all seven in declaration order, and PKFields holding SIDT_ID
 * only. SIMT_ID uses the same column name as the key of SAPIntegrationMtTd, and UDTM_ID matches
 * the single column of UsageDataTripMtTd, though each class builds its own DataField.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SAPIntegrationDtTd
    {

        public static string TableName { get { return "SAPINTEGRATIONDT"; } }
        public static string TableAlias { get { return "SIDT"; } }

        public static DataField _SIDT_ID { get { return gSIDT_ID; } }

        public static DataField _SIDT_REGDATE { get { return gSIDT_REGDATE; } }

        public static DataField _UDTM_ID { get { return gUDTM_ID; } }

        public static DataField _UDF_ID { get { return gUDF_ID; } }

        public static DataField _UDS_ID { get { return gUDS_ID; } }

        public static DataField _SIDT_STATUS { get { return gSIDT_STATUS; } }

        public static DataField _SIMT_ID { get { return gSIMT_ID; } }

        #region Fields


        private static DataField gSIDT_ID = new DataField("SIDT_ID", DataFieldType.Number);

        private static DataField gSIDT_REGDATE = new DataField("SIDT_REGDATE", DataFieldType.Date);

        private static DataField gUDTM_ID = new DataField("UDTM_ID", DataFieldType.Number);

        private static DataField gUDF_ID = new DataField("UDF_ID", DataFieldType.Number);

        private static DataField gUDS_ID = new DataField("UDS_ID", DataFieldType.Number);

        private static DataField gSIDT_STATUS = new DataField("SIDT_STATUS", DataFieldType.Varchar);

        private static DataField gSIMT_ID = new DataField("SIMT_ID", DataFieldType.Number);

        #endregion
        #region File Data Table Representation
        public static List<DataField> TableFields { get { return gTableFields; } }
        #endregion

        #region Primary Key
        /// <summary>
        /// Sits below gSIDT_ID because static initializers run in textual order; if moved above it,
        /// the list would hold null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gSIDT_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion
        /// <summary>
        /// Kept last in the class so that all seven fields already exist when this list is filled.
        /// </summary>
        private static List<DataField> gTableFields
            = new List<DataField>
                {
					gSIDT_ID
					,gSIDT_REGDATE
					,gUDTM_ID
					,gUDF_ID
					,gUDS_ID
					,gSIDT_STATUS
					,gSIMT_ID
				};

    }
}
