/*
 * Describes the bonus reference value type lookup table through static members: the physical name,
 * a sequence name, five column descriptors, an ordered column list and the key list. Each column
 * is a private static DataField, initialised once and returned as-is by a property. Because of
 * this, the two lists contain the very objects those properties expose.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the bonus reference value type lookup table. It has no TableAlias
    /// property.
    /// </summary>
    public static class UsagePlanBonusReferenceValueTypeTd
    {
        #region Table Definition

        #region Table Name
        public static string TableName
        {
            // The physical table name is shortened to UsagePlanBonusRefValueType and does not
            // match this class name, so search for this string, not the class name.
            get { return "UsagePlanBonusRefValueType"; }
        }
        #endregion

        #region Table Sequence
        public static string SequenceName
        {
            // The sequence name is the same text as the key column UPBRVT_ID, which
            // UsagePlanBonusDT also declares as a column of its own.
            get { return "UPBRVT_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// The columns keep the UPBRVT prefix, which matches the sequence name rather than the
        /// longer physical table name.
        /// </summary>
        private static DataField gUPBRVT_ID = new DataField("UPBRVT_ID", (byte) DataFieldType.Integer);
        private static DataField gUPBRVT_DESC = new DataField("UPBRVT_DESC", (byte) DataFieldType.String);
        private static DataField gUPBRVT_REGDATE = new DataField("UPBRVT_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPBRVT_REGUSER = new DataField("UPBRVT_REGUSER", (byte) DataFieldType.String);
        /// <summary>
        /// STATUS is a String column, and the letter comes from casting the Status enum below to
        /// char.
        /// </summary>
        private static DataField gUPBRVT_STATUS = new DataField("UPBRVT_STATUS", (byte) DataFieldType.String);

        /// <summary>
        /// Each property returns the stored DataField, so repeated calls compare equal by
        /// reference.
        /// </summary>
        public static DataField _UPBRVT_ID
        {
            get { return gUPBRVT_ID; }
        }

        public static DataField _UPBRVT_DESC
        {
            get { return gUPBRVT_DESC; }
        }

        public static DataField _UPBRVT_REGDATE
        {
            get { return gUPBRVT_REGDATE; }
        }

        public static DataField _UPBRVT_REGUSER
        {
            get { return gUPBRVT_REGUSER; }
        }

        public static DataField _UPBRVT_STATUS
        {
            get { return gUPBRVT_STATUS; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// The column order matches the declarations above.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPBRVT_ID,
                                                       gUPBRVT_DESC,
                                                       gUPBRVT_REGDATE,
                                                       gUPBRVT_REGUSER,
                                                       gUPBRVT_STATUS
                                                     };
        /// <summary>
        /// Returns the shared list built once. Positions follow the declarations, from UPBRVT_ID at
        /// index 0 to UPBRVT_STATUS at index 4.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key list holds only gUPBRVT_ID, the same object as TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPBRVT_ID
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
            /// (char)Status.Inactive yields 'I', whereas Status.Inactive.ToString() yields
            /// "Inactive".
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}
