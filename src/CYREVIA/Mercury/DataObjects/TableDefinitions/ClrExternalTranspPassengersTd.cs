using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLREXTERNALTRANSPPASSENGERS, the passenger counts per clearing period, TP_ID and
    /// credit type (CLRCT_ID).
    /// </summary>
    public static class ClrExternalTranspPassengersTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLREXTERNALTRANSPPASSENGERS"; } }
        public static string TableAlias { get { return "CLRETPSG"; } }

        //Fields
        private static DataField gCLRETPSG_ID = new DataField("CLRETPSG_ID", DataFieldType.Integer);
        private static DataField gCLRC_ID = new DataField("CLRC_ID", DataFieldType.Integer);
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Integer);
        private static DataField gCLRCT_ID = new DataField("CLRCT_ID", DataFieldType.Integer);
        /// <summary>
        /// The quantity is declared as Integer.
        /// </summary>
        private static DataField gCLRETPSG_PSGQTY = new DataField("CLRETPSG_PSGQTY", DataFieldType.Integer);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRETPSG_ID { get { return gCLRETPSG_ID; } }
        public static DataField _CLRC_ID { get { return gCLRC_ID; } }
        public static DataField _TP_ID { get { return gTP_ID; } }
        public static DataField _CLRCT_ID { get { return gCLRCT_ID; } }
        public static DataField _CLRETPSG_PSGQTY { get { return gCLRETPSG_PSGQTY; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRETPSG_ID, gCLRC_ID, gCLRETPSG_PSGQTY, gCLRCT_ID, gTP_ID };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLRETPSG_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLRETPSG_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
