using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CONDO. It defines no Status enum, so the status text is left to callers.
    /// </summary>
    public static class CondoTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CONDO"; } }
        public static string TableAlias { get { return "CND"; } }

        //Fields
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);
        private static DataField gCND_ID = new DataField("CND_ID", DataFieldType.Integer);
        private static DataField gCND_DESC = new DataField("CND_DESC", DataFieldType.String);
        private static DataField gCND_STATUS = new DataField("CND_STATUS", DataFieldType.String);
        private static DataField gCND_REGDATE = new DataField("CND_REGDATE", DataFieldType.DateTime);
        private static DataField gCND_REGUSER = new DataField("CND_REGUSER", DataFieldType.String);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
        public static DataField _CND_ID { get { return gCND_ID; } }
        public static DataField _CND_DESC { get { return gCND_DESC; } }
        public static DataField _CND_STATUS { get { return gCND_STATUS; } }
        public static DataField _CND_REGDATE { get { return gCND_REGDATE; } }
        public static DataField _CND_REGUSER { get { return gCND_REGUSER; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCND_ID, gCND_DESC, gCND_STATUS, gCND_REGDATE, gCND_REGUSER };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CND_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCND_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
