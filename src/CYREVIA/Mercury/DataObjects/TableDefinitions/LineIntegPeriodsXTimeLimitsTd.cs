/*
 * Describes the LINEINTEGPERIODSXTIMELIMITS table, which has two columns and a key made of both,
 * LIP_ID then LIT_ID. The same two DataField instances fill gTableFields and _PKFields, so the
 * column list and the key list are equal element by element. This class's LIP_ID object is
 * separate from the LIP_ID in LineIntegTimeGroupsXPeriodsTd.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineIntegPeriodsXTimeLimitsTd
    {
        public static string TableName
        {
            get
            {
                return "LINEINTEGPERIODSXTIMELIMITS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LIPXTL";
            }
        }

        public static DataField _LIP_ID
        {
            get
            {
                return gLIP_ID;
            }
        }

        public static DataField _LIT_ID
        {
            get
            {
                return gLIT_ID;
            }
        }

        private static DataField gLIP_ID = new DataField("LIP_ID", DataFieldType.Number); //Number
        private static DataField gLIT_ID = new DataField("LIT_ID", DataFieldType.Number); //Number

        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gLIP_ID,
                gLIT_ID
            };

        /// <summary>
        /// Returns the shared list, not a copy.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The key order is LIP_ID then LIT_ID. For example, (LIP_ID 2, LIT_ID 5) and (LIP_ID 2,
        /// LIT_ID 6) are distinct keys that share the first column.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLIP_ID,
                                gLIT_ID
                              };

        /// <summary>
        /// Returns the same list object on every read.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
