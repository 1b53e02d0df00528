/*
 * Describes the UserExport_Hist table, whose columns include USRE_ID and USRES_ID, the same column
 * names UserExportTd uses, each defined here as its own DataField.
 */
using System;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserExportHistTd
    {
        public static string TableName { get { return "UserExport_Hist"; } }
        public static string SequenceName { get { return "USREH_ID"; } }
        #region USRESUserExport_Hist fields

        /// <summary>
        /// USREH_ID, the key, has the same name as the table's sequence.
        /// </summary>
        private static readonly DataField gUSREH_ID = new DataField("USREH_ID");
        private static readonly DataField gUSRE_ID = new DataField("USRE_ID");
        private static readonly DataField gUSREH_COMMENT = new DataField("USREH_COMMENT", DataFieldType.String);
        private static readonly DataField gUSRES_ID = new DataField("USRES_ID");
        private static readonly DataField gUSREH_STATUS = new DataField("USREH_STATUS", DataFieldType.String);
        private static readonly DataField gUSREH_REGDATE = new DataField("USREH_REGDATE", DataFieldType.DateTime);
        /// <summary>
        /// The backing field is named gUSRHE_REGUSER, but its column is USREH_REGUSER and the
        /// _USREH_REGUSER property returns it; the string passed to DataField, not the field name,
        /// is what matches the property.
        /// </summary>
        private static readonly DataField gUSRHE_REGUSER = new DataField("USREH_REGUSER", DataFieldType.String);

        #endregion

        #region TablesProperties

        public static DataField _USREH_ID { get { return UserExportHistTd.gUSREH_ID; } }
        public static DataField _USRE_ID  { get { return UserExportHistTd.gUSRE_ID; } }
        public static DataField _USREH_COMMENT { get { return UserExportHistTd.gUSREH_COMMENT; } }
        public static DataField _USRES_ID { get { return UserExportHistTd.gUSRES_ID; } }
        public static DataField _USREH_STATUS { get { return UserExportHistTd.gUSREH_STATUS; } }
        public static DataField _USREH_REGDATE { get { return UserExportHistTd.gUSREH_REGDATE; } }
        public static DataField _USREH_REGUSER { get { return UserExportHistTd.gUSRHE_REGUSER; } }
        #endregion

    }
}
