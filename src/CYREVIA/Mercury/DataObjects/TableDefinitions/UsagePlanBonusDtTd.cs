/*
 * Holds the static metadata for the UsagePlanBonusDT table: the name, the UPBDT alias and
 * sequence, eleven column descriptors, the ordered column list and the key list. Each column is a
 * private static DataField created once and exposed unchanged by a matching property. As a result,
 * TableFields and PKFields contain exactly the instances those properties return. The class has no
 * behaviour beyond returning these fixed values.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlanBonusDT table, which holds bonus rule rows.
    /// </summary>
    public static class UsagePlanBonusDtTd
    {
        #region Table Definition

        #region Table Name
        public static string TableName
        {
            get { return "UsagePlanBonusDT"; }
        }
        #endregion

        #region Table Alias
        /// <summary>
        /// UPBDT is also the prefix of the sequence name and of the columns that belong to this
        /// table.
        /// </summary>
        public static string TableAlias
        {
            get { return "UPBDT"; }
        }
        #endregion

        #region Table Sequence
        /// <summary>
        /// The sequence name is the same text as the key column name, UPBDT_ID.
        /// </summary>
        public static string SequenceName
        {
            get { return "UPBDT_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// The ID fields at the end (UPBMT_ID, UPBRT_ID, UPBRVT_ID) share their names with the key
        /// columns of UsagePlanBonusMT, UsagePlanBonusReferenceType and UsagePlanBonusRefValueType.
        /// </summary>
        private static DataField gUPBDT_ID = new DataField("UPBDT_ID", (byte) DataFieldType.Integer);
        /// <summary>
        /// DESC is a String column; most other columns here are Integer apart from the registration
        /// date, user and status.
        /// </summary>
        private static DataField gUPBDT_DESC = new DataField("UPBDT_DESC", (byte) DataFieldType.String);
        /// <summary>
        /// MAXVALUE and MINVALUE are typed as integers. Nothing in this class checks that the
        /// minimum is not above the maximum.
        /// </summary>
        private static DataField gUPBDT_MAXVALUE = new DataField("UPBDT_MAXVALUE", (byte) DataFieldType.Integer);
        private static DataField gUPBDT_MINVALUE = new DataField("UPBDT_MINVALUE", (byte) DataFieldType.Integer);
        private static DataField gUPBDT_REGDATE = new DataField("UPBDT_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPBDT_REGUSER = new DataField("UPBDT_REGUSER", (byte) DataFieldType.String);
        /// <summary>
        /// RETURNVALUE is an Integer like MAXVALUE and MINVALUE, and no code in this class derives
        /// it from either bound.
        /// </summary>
        private static DataField gUPBDT_RETURNVALUE = new DataField("UPBDT_RETURNVALUE", (byte) DataFieldType.Integer);
        /// <summary>
        /// STATUS is stored as a String, and the Status enum below supplies the 'A' or 'I' letter
        /// via a char cast.
        /// </summary>
        private static DataField gUPBDT_STATUS = new DataField("UPBDT_STATUS", (byte) DataFieldType.String);
        private static DataField gUPBMT_ID = new DataField("UPBMT_ID", (byte) DataFieldType.Integer);
        private static DataField gUPBRT_ID = new DataField("UPBRT_ID", (byte) DataFieldType.Integer);
        private static DataField gUPBRVT_ID = new DataField("UPBRVT_ID", (byte) DataFieldType.Integer);

        /// <summary>
        /// Every property returns the single stored DataField, so repeated calls give the same
        /// reference.
        /// </summary>
        public static DataField _UPBDT_ID
        {
            get { return gUPBDT_ID; }
        }

        public static DataField _UPBDT_DESC
        {
            get { return gUPBDT_DESC; }
        }

        public static DataField _UPBDT_MAXVALUE
        {
            get { return gUPBDT_MAXVALUE; }
        }

        public static DataField _UPBDT_MINVALUE
        {
            get { return gUPBDT_MINVALUE; }
        }

        public static DataField _UPBDT_REGDATE
        {
            get { return gUPBDT_REGDATE; }
        }

        public static DataField _UPBDT_REGUSER
        {
            get { return gUPBDT_REGUSER; }
        }

        public static DataField _UPBDT_RETURNVALUE
        {
            get { return gUPBDT_RETURNVALUE; }
        }

        public static DataField _UPBDT_STATUS
        {
            get { return gUPBDT_STATUS; }
        }

        public static DataField _UPBMT_ID
        {
            get { return gUPBMT_ID; }
        }

        public static DataField _UPBRT_ID
        {
            get { return gUPBRT_ID; }
        }

        public static DataField _UPBRVT_ID
        {
            get { return gUPBRVT_ID; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// Unlike several other tables in this folder, this list follows the declaration order
        /// exactly.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPBDT_ID,
                                                       gUPBDT_DESC,
                                                       gUPBDT_MAXVALUE,
                                                       gUPBDT_MINVALUE,
                                                       gUPBDT_REGDATE,
                                                       gUPBDT_REGUSER,
                                                       gUPBDT_RETURNVALUE,
                                                       gUPBDT_STATUS,
                                                       gUPBMT_ID,
                                                       gUPBRT_ID,
                                                       gUPBRVT_ID
                                                     };
        /// <summary>
        /// This is the shared list built once, and its order follows the declarations. For example,
        /// index 7 is STATUS, index 8 is UPBMT_ID and index 10 is UPBRVT_ID.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key list holds one entry, the same gUPBDT_ID object found at TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPBDT_ID
                                                    };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Same 'A'/'I' char-code convention as the other tables, so Active is 65 and Inactive is
        /// 73.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Status.Inactive.ToString() returns "Inactive", not "I". Only (char)Status.Inactive
            /// yields the single letter.
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}
