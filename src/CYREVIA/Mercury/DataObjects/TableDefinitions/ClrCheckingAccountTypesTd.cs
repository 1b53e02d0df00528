using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLRCHECKINGACCOUNTTYPES, the account types that ClrExternalCheckingAccountTd
    /// refers to through CLRCAT_ID.
    /// </summary>
    public static class ClrCheckingAccountTypesTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLRCHECKINGACCOUNTTYPES"; } }
        public static string TableAlias { get { return "CLRCAT"; } }

        //Fields
        private static DataField gCLRCAT_ID = new DataField("CLRCAT_ID", DataFieldType.Integer);
        private static DataField gCLRCAT_DESC = new DataField("CLRCAT_DESC", DataFieldType.String);
        /// <summary>
        /// The column is typed as String. No allowed values are defined here, so callers must agree
        /// on them.
        /// </summary>
        private static DataField gCLRCAT_DEBITCREDIT = new DataField("CLRCAT_DEBITCREDIT", DataFieldType.String);
        private static DataField gCLRCAT_REGDATE = new DataField("CLRCAT_REGDATE", DataFieldType.DateTime);
        private static DataField gCLRCAT_REGUSER = new DataField("CLRCAT_REGUSER", DataFieldType.String);
        private static DataField gCLRCAT_STATUS = new DataField("CLRCAT_STATUS", DataFieldType.String);

        //Status Code
        public enum Status
        {
            /// <summary>
            /// The values are char literals, so each member's integer value is the character code
            /// of the letter.
            /// </summary>
            Active = 'A', Inactive = 'I'
        }

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRCAT_ID { get { return gCLRCAT_ID; } }
        public static DataField _CLRCAT_DESC { get { return gCLRCAT_DESC; } }
        public static DataField _CLRCAT_DEBITCREDIT { get { return gCLRCAT_DEBITCREDIT; } }
        public static DataField _CLRCAT_REGDATE { get { return gCLRCAT_REGDATE; } }
        public static DataField _CLRCAT_REGUSER { get { return gCLRCAT_REGUSER; } }
        public static DataField _CLRCAT_STATUS { get { return gCLRCAT_STATUS; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRCAT_ID, gCLRCAT_DESC, gCLRCAT_DEBITCREDIT, gCLRCAT_REGDATE, gCLRCAT_REGUSER, gCLRCAT_STATUS };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLRCAT_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLRCAT_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
