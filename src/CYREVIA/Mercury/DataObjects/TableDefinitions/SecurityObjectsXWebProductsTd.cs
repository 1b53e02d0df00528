/*
 * Maps the SecurityObjectsXWebProducts table, which links SO_OBJECTID to WPD_ID under its own
 * SOWPD_ID key, to static DataField objects. Read-only properties return each column, the table
 * name, the key list and the full column list. Both lists are single shared instances created when
 * the class is first used.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>    
    /// Classe que representa os campos da tabela SecurityObjectsXWebProducts
    /// </summary>    
    public static class SecurityObjectsXWebProductsTd
    {
        //Fields
        private static DataField gSOWPD_ID = new DataField("SOWPD_ID", DataFieldType.Number);
        private static DataField gSO_OBJECTID = new DataField("SO_OBJECTID", DataFieldType.Number);
        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.Number);
        private static DataField gSOWPD_STATUS = new DataField("SOWPD_STATUS", DataFieldType.Varchar);
        private static DataField gSOWPD_REGDATE = new DataField("SOWPD_REGDATE", DataFieldType.Date);
        private static DataField gSOWPD_REGUSER = new DataField("SOWPD_REGUSER", DataFieldType.Varchar);
        /// <summary>
        /// Declared after all six DataField fields: static initializers run in text order, so
        /// moving either list higher would leave null entries in it.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gSOWPD_ID };
        /// <summary>
        /// Holds all six columns in declaration order, key first.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() { gSOWPD_ID, gSO_OBJECTID, gWPD_ID, gSOWPD_STATUS, gSOWPD_REGDATE, gSOWPD_REGUSER };

        //Properties        
        public static string TableName { get { return "SecurityObjectsXWebProducts"; } }

        //Public field names
        public static DataField _SOWPD_ID { get { return gSOWPD_ID; } }
        public static DataField _SO_OBJECTID { get { return gSO_OBJECTID; } }
        public static DataField _WPD_ID { get { return gWPD_ID; } }
        public static DataField _SOWPD_STATUS { get { return gSOWPD_STATUS; } }
        public static DataField _SOWPD_REGDATE { get { return gSOWPD_REGDATE; } }
        public static DataField _SOWPD_REGUSER { get { return gSOWPD_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// Returns the shared list itself, so a change by any caller shows up for all the others.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
    }
}
