/*
 * Describes the LINEGROUPSXLINEMT table, which has two columns and a key made of both.
 * gTableFields and _PKFields hold the same two DataField instances in the same order, LG_ID then
 * LM_ID. This class's LM_ID object is separate from the LM_ID in TransportProvidersXLineMtTd.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineGroupsXLineMtTd
    {
        public static string TableName
        {
            get
            {
                return "LINEGROUPSXLINEMT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LGXLM";
            }
        }
        public static DataField _LG_ID
        {
            get
            {
                return gLG_ID;
            }
        }

        public static DataField _LM_ID
        {
            get
            {
                return gLM_ID;
            }
        }

        private static DataField gLG_ID = new DataField("LG_ID", DataFieldType.Number); //Number
        private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Number); //Number

        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gLG_ID,
                gLM_ID
            };

        /// <summary>
        /// Returns the shared two-entry list, not a copy.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// A composite key: a row is identified by its LG_ID and LM_ID values together. For
        /// example, (LG_ID 3, LM_ID 8) and (LG_ID 3, LM_ID 9) are different keys.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLG_ID,
                                gLM_ID };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
