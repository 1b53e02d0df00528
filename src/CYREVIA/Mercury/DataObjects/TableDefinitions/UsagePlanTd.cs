/*
 * Describes the UsagePlan table through static members: the name, a sequence name, five column
 * descriptors, an ordered column list and the key list. Each column is a private static DataField
 * initialised once and returned unchanged by its property, so TableFields and PKFields share those
 * instances. Other classes in this folder declare their own DataField objects with the UP_ID name.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlan table, the root that UsagePlanBonusMT and
    /// UsagePlanXApplication point to through UP_ID.
    /// </summary>
    public static class UsagePlanTd
    {
        #region Table Definition

        #region Table Name
        /// <summary>
        /// Returns the same literal on every call; no alias property exists for this table.
        /// </summary>
        public static string TableName
        {
            get { return "UsagePlan"; }
        }
        #endregion

        #region Table Sequence
        public static string SequenceName
        {
            // Sequence name for generating UP_ID; other tables keep the column name unchanged.
            get { return "UP_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// UsagePlanBonusMtTd and UsagePlanXApplicationTd declare separate objects with this UP_ID
        /// name, so compare these fields by column name, not by reference.
        /// </summary>
        private static DataField gUP_ID = new DataField("UP_ID", (byte) DataFieldType.Integer);
        private static DataField gUP_DESC = new DataField("UP_DESC", (byte) DataFieldType.String);
        private static DataField gUP_REGDATE = new DataField("UP_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUP_REGUSER = new DataField("UP_REGUSER", (byte) DataFieldType.String);
        /// <summary>
        /// STATUS is a String column. The Status enum below supplies 'A' or 'I' when cast to char.
        /// </summary>
        private static DataField gUP_STATUS = new DataField("UP_STATUS", (byte) DataFieldType.String);

        public static DataField _UP_ID
        {
            get { return gUP_ID; }
        }

        public static DataField _UP_DESC
        {
            get { return gUP_DESC; }
        }

        public static DataField _UP_REGDATE
        {
            get { return gUP_REGDATE; }
        }

        public static DataField _UP_REGUSER
        {
            get { return gUP_REGUSER; }
        }

        public static DataField _UP_STATUS
        {
            get { return gUP_STATUS; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// The column order matches the declarations above.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUP_ID,
                                                       gUP_DESC,
                                                       gUP_REGDATE,
                                                       gUP_REGUSER,
                                                       gUP_STATUS
                                                     };
        /// <summary>
        /// Returns the shared list, not a copy. UP_ID is at index 0 and UP_STATUS at index 4.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The single key entry is the same gUP_ID object as TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUP_ID
                                                    };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Same 'A'/'I' char-code convention: Active is 65 and Inactive is 73.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Status.Active.ToString() is "Active", while (char)Status.Active is 'A'.
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}
