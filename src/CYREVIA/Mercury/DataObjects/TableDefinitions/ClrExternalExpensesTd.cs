using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLREXTERNALEXPENSES, the expenses per clearing period (CLRC_ID) and TP_ID.
    /// </summary>
    public static class ClrExternalExpensesTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLREXTERNALEXPENSES"; } }
        public static string TableAlias { get { return "CLREE"; } }

        //Fields
        private static DataField gCLREE_ID = new DataField("CLREE_ID", DataFieldType.Integer);
        private static DataField gCLRC_ID = new DataField("CLRC_ID", DataFieldType.Integer);
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Integer);
        private static DataField gCLREE_DATE = new DataField("CLREE_DATE", DataFieldType.DateTime);
        /// <summary>
        /// The value is declared as Integer, so amounts are bound as whole numbers.
        /// </summary>
        private static DataField gCLREE_VALUE = new DataField("CLREE_VALUE", DataFieldType.Integer);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLREE_ID { get { return gCLREE_ID; } }
        public static DataField _CLRC_ID { get { return gCLRC_ID; } }
        public static DataField _TP_ID { get { return gTP_ID; } }
        public static DataField _CLREE_DATE { get { return gCLREE_DATE; } }
        public static DataField _CLREE_VALUE { get { return gCLREE_VALUE; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRC_ID, gCLREE_DATE, gCLREE_ID, gCLREE_VALUE, gTP_ID };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLREE_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLREE_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
