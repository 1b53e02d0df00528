/*
 * Describes the DEVICETYPES table to the data layer: its name, the alias DVT, a sequence name, one
 * static DataField per column, a key list holding only DVT_ID and a column list holding all five
 * fields. Static field initializers build everything once, so every caller shares the same
 * DataField and list objects.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class DeviceTypesTd 
    {
        // MetaInfo
        public static string TableName
        {
            get { return "DEVICETYPES"; }
        }
        public static string TableAlias
        {
            get { return "DVT"; }
        }
        /// <summary>
        /// Returns the same text as the key column name, DVT_ID, and is the only sequence name
        /// among these table definitions.
        /// </summary>
        public static string SequenceName
        {
            get { return "DVT_ID"; }
        }

        // Fields
        private static DataField gDVT_ID = new DataField("DVT_ID", DataFieldType.Numeric);
        private static DataField gDVT_DESC = new DataField("DVT_DESC", DataFieldType.Varchar);
        private static DataField gDVT_STATUS = new DataField("DVT_STATUS", DataFieldType.Varchar);
        private static DataField gDVT_REGDATE = new DataField("DVT_REGDATE", DataFieldType.Date);
        private static DataField gDVT_REGUSER = new DataField("DVT_DVT_REGUSER", DataFieldType.Date);
        /// <summary>
        /// Static initializers run top to bottom, so both lists must stay below the fields they
        /// hold; moved above them, the lists would capture null entries.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gDVT_ID };
        private static List<DataField> gTableFields = new List<DataField> { gDVT_ID, gDVT_DESC, gDVT_STATUS, gDVT_REGDATE, gDVT_REGUSER };

        // Properties
        public static DataField _DVT_ID
        {
            get { return gDVT_ID; }
        }
        public static DataField _DVT_DESC
        {
            get { return gDVT_DESC; }
        }
        public static DataField _DVT_STATUS
        {
            get { return gDVT_STATUS; }
        }
        public static DataField _DVT_REGDATE
        {
            get { return gDVT_REGDATE; }
        }
        public static DataField _DVT_DVT_REGUSER
        {
            get { return gDVT_REGUSER; }
        }

        /// <summary>
        /// Returns the one shared list, not a copy; readonly only stops the field being reassigned,
        /// so an Add or Remove through this getter changes the key list for every caller.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
    }
}
