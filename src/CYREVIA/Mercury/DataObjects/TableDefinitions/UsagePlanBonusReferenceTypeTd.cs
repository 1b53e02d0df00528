/*
 * Describes the UsagePlanBonusReferenceType lookup table as static metadata: the name, a sequence
 * name, five column descriptors, the ordered column list and the key list. Each column is a
 * private static DataField created once and returned unchanged by its property. TableFields and
 * PKFields therefore hold those same instances.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlanBonusReferenceType lookup table. Unlike the alias-bearing
    /// tables, this class has no TableAlias property.
    /// </summary>
    public static class UsagePlanBonusReferenceTypeTd
    {
        #region Table Definition

        #region Table Name
        /// <summary>
        /// Each call returns the same literal table name.
        /// </summary>
        public static string TableName
        {
            get { return "UsagePlanBonusReferenceType"; }
        }
        #endregion

        #region Table Sequence
        public static string SequenceName
        {
            // Sequence name for UPBRT_ID; UsagePlanBonusDT carries this key as a column.
            get { return "UPBRT_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// All five columns carry the UPBRT prefix. The ID is an Integer, DESC, REGUSER and STATUS
        /// are Strings, and REGDATE is a DateTime.
        /// </summary>
        private static DataField gUPBRT_ID = new DataField("UPBRT_ID", (byte) DataFieldType.Integer);
        private static DataField gUPBRT_DESC = new DataField("UPBRT_DESC", (byte) DataFieldType.String);
        private static DataField gUPBRT_REGDATE = new DataField("UPBRT_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPBRT_REGUSER = new DataField("UPBRT_REGUSER", (byte) DataFieldType.String);
        /// <summary>
        /// STATUS holds a String, and the Status enum below gives the 'A' or 'I' letter when cast
        /// to char.
        /// </summary>
        private static DataField gUPBRT_STATUS = new DataField("UPBRT_STATUS", (byte) DataFieldType.String);

        public static DataField _UPBRT_ID
        {
            get { return gUPBRT_ID; }
        }

        public static DataField _UPBRT_DESC
        {
            get { return gUPBRT_DESC; }
        }

        public static DataField _UPBRT_REGDATE
        {
            get { return gUPBRT_REGDATE; }
        }

        public static DataField _UPBRT_REGUSER
        {
            get { return gUPBRT_REGUSER; }
        }

        public static DataField _UPBRT_STATUS
        {
            get { return gUPBRT_STATUS; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// The column order matches the declarations above.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPBRT_ID,
                                                       gUPBRT_DESC,
                                                       gUPBRT_REGDATE,
                                                       gUPBRT_REGUSER,
                                                       gUPBRT_STATUS
                                                     };
        /// <summary>
        /// Returns the shared list, not a copy. Index 0 is the key UPBRT_ID and index 4 is STATUS.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key list has one entry, the same gUPBRT_ID instance that sits at TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPBRT_ID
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
            /// ToString() on these members gives "Active" or "Inactive", not the letters, so use a
            /// char cast for the column value.
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}
