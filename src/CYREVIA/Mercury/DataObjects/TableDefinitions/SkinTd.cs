/*
 * Defines the Skin table's columns as static DataField objects and exposes each one, the table
 * name and the SKN_ID key list through read-only properties.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SkinTd
    {
        //Fields
        private static DataField gSKN_ID = new DataField("SKN_ID", DataFieldType.Number);
        private static DataField gSKN_DESC = new DataField("SKN_DESC", DataFieldType.Varchar);
        private static DataField gSKN_CSS_PATH = new DataField("SKN_CSS_PATH", DataFieldType.Varchar);
        /// <summary>
        /// The only column in these definitions typed DataFieldType.Binary; SKN_CSS_PATH, declared
        /// just before it, is plain Varchar text.
        /// </summary>
        private static DataField gSKN_DEMONSTRATIONIMAGE = new DataField("SKN_DEMONSTRATIONIMAGE", DataFieldType.Binary);
        private static DataField gSKN_STATUS = new DataField("SKN_STATUS", DataFieldType.Varchar);
        private static DataField gSKN_REGDATE = new DataField("SKN_REGDATE", DataFieldType.Date);
        private static DataField gSKN_REGUSER = new DataField("SKN_REGUSER", DataFieldType.Varchar);
        /// <summary>
        /// Key list with SKN_ID alone, built after the DataField fields because static initializers
        /// run top to bottom. PKFields returns this same instance on each call.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gSKN_ID };
        //Properties        
        public static string TableName { get { return "Skin"; } }

        //Public field names
        public static DataField _SKN_ID { get { return gSKN_ID; } }
        public static DataField _SKN_DESC { get { return gSKN_DESC; } }
        public static DataField _SKN_CSS_PATH { get { return gSKN_CSS_PATH; } }
        public static DataField _SKN_DEMONSTRATIONIMAGE { get { return gSKN_DEMONSTRATIONIMAGE; } }
        public static DataField _SKN_STATUS { get { return gSKN_STATUS; } }
        public static DataField _SKN_REGDATE { get { return gSKN_REGDATE; } }
        public static DataField _SKN_REGUSER { get { return gSKN_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
