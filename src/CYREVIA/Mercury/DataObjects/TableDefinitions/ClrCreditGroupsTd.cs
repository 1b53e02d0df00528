using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes the CLRCREDITGROUPS table: its name, alias, typed columns, insert order and key.
    /// Every member is static, so all callers share the same DataField instances.
    /// </summary>
    public static class ClrCreditGroupsTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLRCREDITGROUPS"; } }
        /// <summary>
        /// The alias is used to qualify columns in queries. It must stay unique among the aliases
        /// joined in one statement.
        /// </summary>
        public static string TableAlias { get { return "CLRCG"; } }

        //Fields
        private static DataField gCLRCG_ID = new DataField("CLRCG_ID", DataFieldType.Integer);
        private static DataField gBS_ID = new DataField("BS_ID", DataFieldType.Integer);
        /// <summary>
        /// CLRCCT_ID has the same name as the key in ClrCreditClassTypeTd, which links each group
        /// to a credit class type.
        /// </summary>
        private static DataField gCLRCCT_ID = new DataField("CLRCCT_ID", DataFieldType.Integer);
        private static DataField gCLRCG_DESC = new DataField("CLRCG_DESC", DataFieldType.String);
        private static DataField gCLRCG_REGDATE = new DataField("CLRCG_REGDATE", DataFieldType.DateTime);
        private static DataField gCLRCG_REGUSER = new DataField("CLRCG_REGUSER", DataFieldType.String);
        private static DataField gCLRCG_STATUS = new DataField("CLRCG_STATUS", DataFieldType.String);

        //Status Code
        public enum Status
        {
            /// <summary>
            /// The values are char literals, so each member's integer value is the character code.
            /// The column itself is typed as String.
            /// </summary>
            Active = 'A', Inactive = 'I'
        }

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRCG_ID { get { return gCLRCG_ID; } }
        public static DataField _BS_ID { get { return gBS_ID; } }
        public static DataField _CLRCCT_ID { get { return gCLRCCT_ID; } }
        public static DataField _CLRCG_DESC { get { return gCLRCG_DESC; } }
        public static DataField _CLRCG_REGDATE { get { return gCLRCG_REGDATE; } }
        public static DataField _CLRCG_REGUSER { get { return gCLRCG_REGUSER; } }
        public static DataField _CLRCG_STATUS { get { return gCLRCG_STATUS; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRCG_ID, gBS_ID, gCLRCCT_ID, gCLRCG_DESC, gCLRCG_REGDATE, gCLRCG_REGUSER, gCLRCG_STATUS };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLRCG_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLRCG_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
