using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLRCREDITTYPES. Each credit type belongs to a credit group through CLRCG_ID and
    /// carries an ISS_ID and an APP_ID.
    /// </summary>
    public static class ClrCreditTypesTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLRCREDITTYPES"; } }
        public static string TableAlias { get { return "CLRCT"; } }

        //Fields
        private static DataField gCLRCT_ID = new DataField("CLRCT_ID", DataFieldType.Integer);
        /// <summary>
        /// CLRCG_ID has the same name as the key in ClrCreditGroupsTd.
        /// </summary>
        private static DataField gCLRCG_ID = new DataField("CLRCG_ID", DataFieldType.Integer);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Integer);
        private static DataField gCLRCT_DESC = new DataField("CLRCT_DESC", DataFieldType.String);
        private static DataField gCLRCT_REGDATE = new DataField("CLRCT_REGDATE", DataFieldType.DateTime);
        private static DataField gCLRCT_REGUSER = new DataField("CLRCT_REGUSER", DataFieldType.String);
        /// <summary>
        /// Unlike its sibling tables, this class defines no Status enum, so callers must supply the
        /// status text themselves.
        /// </summary>
        private static DataField gCLRCT_STATUS = new DataField("CLRCT_STATUS", DataFieldType.String);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRCT_ID { get { return gCLRCT_ID; } }
        public static DataField _CLRCG_ID { get { return gCLRCG_ID; } }
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _APP_ID { get { return gAPP_ID; } }
        public static DataField _CLRCT_DESC { get { return gCLRCT_DESC; } }
        public static DataField _CLRCT_REGDATE { get { return gCLRCT_REGDATE; } }
        public static DataField _CLRCT_REGUSER { get { return gCLRCT_REGUSER; } }
        public static DataField _CLRCT_STATUS { get { return gCLRCT_STATUS; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRCT_ID, gCLRCG_ID, gISS_ID, gAPP_ID, gCLRCT_DESC, gCLRCT_REGDATE, gCLRCT_REGUSER, gCLRCT_STATUS };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLRCT_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLRCT_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
