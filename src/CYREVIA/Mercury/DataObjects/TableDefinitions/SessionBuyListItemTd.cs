/*
 * Declares five numeric columns of the SessionBuyListItem table as static DataField objects and
 * returns them, with the table name, through read-only properties; it defines no key list and no
 * whole-table column list.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SessionBuyListItemTd
    {
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
        private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
        private static DataField gODT_ID = new DataField("ODT_ID", DataFieldType.Number);
        /// <summary>
        /// The column name is spelled ODDT_ORDEVALUE and is passed exactly as written.
        /// </summary>
        private static DataField gODDT_ORDEVALUE = new DataField("ODDT_ORDEVALUE", DataFieldType.Number);
     
        public static string TableName { get { return "SessionBuyListItem"; } }
        
        //Public field names
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _CD_ID { get { return gCD_ID; } }
        public static DataField _CRD_SNR { get { return gCRD_SNR; } }
        public static DataField _ODT_ID { get { return gODT_ID; } }
        public static DataField _ODDT_ORDEVALUE { get { return gODDT_ORDEVALUE; } }
    }
}
