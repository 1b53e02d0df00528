using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLREXTERNALCHECKINGACCOUNT, the account entries per clearing period (CLRC_ID),
    /// TP_ID and account type (CLRCAT_ID).
    /// </summary>
    public static class ClrExternalCheckingAccountTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLREXTERNALCHECKINGACCOUNT"; } }
        public static string TableAlias { get { return "CLRECA"; } }

        //Fields
        private static DataField gCLRECA_ID = new DataField("CLRECA_ID", DataFieldType.String);
        private static DataField gCLRC_ID = new DataField("CLRC_ID", DataFieldType.Integer);
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Integer);
        private static DataField gCLRCAT_ID = new DataField("CLRCAT_ID", DataFieldType.Integer);
        private static DataField gCLRECA_DATE = new DataField("CLRECA_DATE", DataFieldType.DateTime);
        /// <summary>
        /// The value is declared as Integer, so amounts are bound as whole numbers.
        /// </summary>
        private static DataField gCLRECA_VALUE = new DataField("CLRECA_VALUE", DataFieldType.Integer);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRECA_ID { get { return gCLRECA_ID; } }
        public static DataField _CLRC_ID { get { return gCLRC_ID; } }
        public static DataField _TP_ID { get { return gTP_ID; } }
        public static DataField _CLRCAT_ID { get { return gCLRCAT_ID; } }
        public static DataField _CLRECA_DATE { get { return gCLRECA_DATE; } }
        public static DataField _CLRECA_VALUE { get { return gCLRECA_VALUE; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRC_ID, gCLRCAT_ID, gCLRECA_DATE, gCLRECA_ID, gCLRECA_VALUE, gTP_ID };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single string column CLRECA_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLRECA_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
