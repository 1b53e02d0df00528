using CYREVIA.Mercury.DataObjects.DataObjects;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLRCREDITCLASSTYPE. It has only field accessors, with no insert order, key list or
    /// status codes.
    /// </summary>
    public static class ClrCreditClassTypeTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLRCREDITCLASSTYPE"; } }
        public static string TableAlias { get { return "CLRCCT"; } }

        //Fields
        private static DataField gCLRCCT_ID = new DataField("CLRCCT_ID", DataFieldType.Integer);
        private static DataField gCLRCCT_DESC = new DataField("CLRCCT_DESC", DataFieldType.String);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRCCT_ID { get { return gCLRCCT_ID; } }
        public static DataField _CLRCCT_DESC { get { return gCLRCCT_DESC; } }
    }
}
