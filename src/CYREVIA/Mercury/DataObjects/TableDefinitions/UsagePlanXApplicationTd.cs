/*
 * Describes the UsagePlanXApplication link table as static metadata: the name, the UPAPP alias and
 * sequence, seven column descriptors, an ordered column list and the key list. Each column is a
 * private static DataField created once and returned unchanged by its property, so the lists hold
 * the same instances. A row carries ISS_ID, APP_ID and UP_ID next to its own surrogate key.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static description of the UsagePlanXApplication table, which links a usage plan (UP_ID) to
    /// an application (APP_ID) under an ISS_ID.
    /// </summary>
    public static class UsagePlanXApplicationTd
    {
        #region Table Definition

        #region Table Name
        public static string TableName
        {
            get { return "UsagePlanXApplication"; }
        }
        #endregion

        #region Table Alias
        /// <summary>
        /// UPAPP prefixes the key, REGDATE, REGUSER and STATUS columns. The three linked ids keep
        /// their plain names.
        /// </summary>
        public static string TableAlias
        {
            get { return "UPAPP"; }
        }
        #endregion

        #region Table Sequence
        public static string SequenceName
        {
            // The sequence name is the same text as the key column UPAPP_ID.
            get { return "UPAPP_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// The key is the surrogate UPAPP_ID only. Nothing here makes the ISS_ID/APP_ID/UP_ID
        /// combination unique.
        /// </summary>
        private static DataField gUPAPP_ID = new DataField("UPAPP_ID", (byte) DataFieldType.Integer);
        /// <summary>
        /// ISS_ID uses the same column name as in UsagePlanClosureDt, but it is a separate
        /// DataField object.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", (byte) DataFieldType.Integer);
        private static DataField gAPP_ID = new DataField("APP_ID", (byte) DataFieldType.Integer);
        /// <summary>
        /// UP_ID here is its own DataField object, distinct from the one in UsagePlanTd that has
        /// the same name.
        /// </summary>
        private static DataField gUP_ID = new DataField("UP_ID", (byte) DataFieldType.Integer);
        private static DataField gUPAPP_REGDATE = new DataField("UPAPP_REGDATE", (byte) DataFieldType.DateTime);
        private static DataField gUPAPP_REGUSER = new DataField("UPAPP_REGUSER", (byte) DataFieldType.String);
        /// <summary>
        /// STATUS is a String column, and the letter comes from the Status enum cast to char.
        /// </summary>
        private static DataField gUPAPP_STATUS = new DataField("UPAPP_STATUS", (byte) DataFieldType.String);

        /// <summary>
        /// Each property returns the stored instance, so repeated calls give the same reference.
        /// </summary>
        public static DataField _UPAPP_ID
        {
            get { return gUPAPP_ID; }
        }

        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }

        public static DataField _APP_ID
        {
            get { return gAPP_ID; }
        }

        public static DataField _UP_ID
        {
            get { return gUP_ID; }
        }

        public static DataField _UPAPP_REGDATE
        {
            get { return gUPAPP_REGDATE; }
        }

        public static DataField _UPAPP_REGUSER
        {
            get { return gUPAPP_REGUSER; }
        }

        public static DataField _UPAPP_STATUS
        {
            get { return gUPAPP_STATUS; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// STATUS comes before REGDATE and REGUSER here, unlike the declaration order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPAPP_ID,
                                                       gISS_ID,
                                                       gAPP_ID,
                                                       gUP_ID,
                                                       gUPAPP_STATUS,
                                                       gUPAPP_REGDATE,
                                                       gUPAPP_REGUSER
                                                     };
        /// <summary>
        /// Returns the shared list built once. STATUS sits at index 4, REGDATE at index 5 and
        /// REGUSER at index 6, whereas the declaration order puts STATUS last at index 6.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key list holds one entry, the same gUPAPP_ID object found at TableFields[0].
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPAPP_ID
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
            /// A char cast yields 'A' or 'I'; ToString() yields "Active" or "Inactive".
            /// </summary>
            Active = 'A',
            Inactive = 'I'
        }
    }
}
