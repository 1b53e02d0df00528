/*
 * Describes the UsagePlanBonusMT table through static members: the name, the UPBMT alias and
 * sequence, nine column descriptors, an ordered column list and the key list. Each column is a
 * private static DataField, initialised once and returned as-is by its property, so the lists
 * share those same objects. The validity columns store a day count next to start and end dates.
 * The class only returns these values and contains no logic.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlanBonusMT table. Each row is tied to one usage plan through
    /// UP_ID.
    /// </summary>
    public static class UsagePlanBonusMtTd
    {
        #region Table Definition

        #region Table Name
        public static string TableName
        {
            get { return "UsagePlanBonusMT"; }
        }
        #endregion

        #region Table Alias
        /// <summary>
        /// UPBMT matches the prefix of this table's own columns; UP_ID keeps the prefix of
        /// UsagePlan.
        /// </summary>
        public static string TableAlias
        {
            get { return "UPBMT"; }
        }
        #endregion

        #region Table Sequence
        /// <summary>
        /// The sequence name equals the key column name UPBMT_ID.
        /// </summary>
        public static string SequenceName
        {
            get { return "UPBMT_ID"; }
        }
        #endregion

        #region Table Fields
        private static DataField gUPBMT_ID = new DataField("UPBMT_ID", (byte) DataFieldType.Integer);
        private static DataField gUPBMT_DESC = new DataField("UPBMT_DESC", (byte) DataFieldType.String);
        private static DataField gUPBMT_REGDATE = new DataField("UPBMT_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPBMT_REGUSER = new DataField("UPBMT_REGUSER", (byte) DataFieldType.String);
        private static DataField gUPBMT_STATUS = new DataField("UPBMT_STATUS", (byte) DataFieldType.String);
        /// <summary>
        /// Holds a whole number of validity days, next to the explicit VALIDITYSTART and
        /// VALIDITYEND dates.
        /// </summary>
        private static DataField gUPBMT_VALIDITYQTYDAY = new DataField("UPBMT_VALIDITYQTYDAY", (byte) DataFieldType.Integer);
        /// <summary>
        /// Both validity bounds are DateTime. Nothing in this class checks that start is not after
        /// end, or that VALIDITYQTYDAY agrees with the span.
        /// </summary>
        private static DataField gUPBMT_VALIDITYSTART = new DataField("UPBMT_VALIDITYSTART", (byte) DataFieldType.DateTime);
        private static DataField gUPBMT_VALIDITYEND = new DataField("UPBMT_VALIDITYEND", (byte) DataFieldType.DateTime);
        /// <summary>
        /// Same column name as UsagePlanTd's primary key.
        /// </summary>
        private static DataField gUP_ID = new DataField("UP_ID", (byte) DataFieldType.Integer);

        public static DataField _UPBMT_ID
        {
            get { return gUPBMT_ID; }
        }

        public static DataField _UPBMT_DESC
        {
            get { return gUPBMT_DESC; }
        }

        public static DataField _UPBMT_REGDATE
        {
            get { return gUPBMT_REGDATE; }
        }

        public static DataField _UPBMT_REGUSER
        {
            get { return gUPBMT_REGUSER; }
        }

        public static DataField _UPBMT_STATUS
        {
            get { return gUPBMT_STATUS; }
        }

        public static DataField _UPBMT_VALIDITYQTYDAY
        {
            get { return gUPBMT_VALIDITYQTYDAY; }
        }

        public static DataField _UPBMT_VALIDITYSTART
        {
            get { return gUPBMT_VALIDITYSTART; }
        }

        public static DataField _UPBMT_VALIDITYEND
        {
            get { return gUPBMT_VALIDITYEND; }
        }
        /// <summary>
        /// Returns this class's own UP_ID field. It is a distinct DataField object from
        /// UsagePlanTd._UP_ID, even though the column name is identical.
        /// </summary>
        public static DataField _UP_ID
        {
            get { return gUP_ID; }
        }
        #endregion

        #region Table Field List
        /// <summary>
        /// VALIDITYEND comes before VALIDITYSTART here, the reverse of the declaration order. Keep
        /// this in mind for any positional mapping.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPBMT_ID,
                                                       gUPBMT_DESC,
                                                       gUPBMT_REGDATE,
                                                       gUPBMT_REGUSER,
                                                       gUPBMT_STATUS,
                                                       gUPBMT_VALIDITYQTYDAY,
                                                       gUPBMT_VALIDITYEND,
                                                       gUPBMT_VALIDITYSTART,
                                                       gUP_ID
                                                     };
        /// <summary>
        /// This is the shared list built once. Index 6 is VALIDITYEND and index 7 is VALIDITYSTART,
        /// so a value array lined up with the declaration order would swap the two dates.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key list holds a single entry, the same object as TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPBMT_ID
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
            /// (char)Status.Active is 'A'; converting with ToString() would give "Active" instead.
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}
