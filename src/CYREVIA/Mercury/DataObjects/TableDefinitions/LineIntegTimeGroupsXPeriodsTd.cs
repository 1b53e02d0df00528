/*
 * Describes the LINEINTEGTIMEGROUPSXPERIODS table, which has two columns and a key made of both,
 * LITG_ID then LIP_ID. gTableFields and _PKFields reuse the same two DataField instances in the
 * same order. This class's LIP_ID object is separate from the LIP_ID in
 * LineIntegPeriodsXTimeLimitsTd.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineIntegTimeGroupsXPeriodsTd
    {
        public static string TableName
        {
            get
            {
                return "LINEINTEGTIMEGROUPSXPERIODS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LITGXP";
            }
        }

        public static DataField _LITG_ID
        {
            get
            {
                return gLITG_ID;
            }
        }

        public static DataField _LIP_ID
        {
            get
            {
                return gLIP_ID;
            }
        }

        private static DataField gLITG_ID = new DataField("LITG_ID", DataFieldType.Number); //Number
        private static DataField gLIP_ID = new DataField("LIP_ID", DataFieldType.Number); //Number

        private static List<DataField> gTableFields = 
            new List<DataField>() {
                 gLITG_ID
                ,gLIP_ID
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
        /// A composite key in the order LITG_ID, LIP_ID. For example, (LITG_ID 1, LIP_ID 4) and
        /// (LITG_ID 2, LIP_ID 4) are different keys.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLITG_ID,
                                gLIP_ID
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
