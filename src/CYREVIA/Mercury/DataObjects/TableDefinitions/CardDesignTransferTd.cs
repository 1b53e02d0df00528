/*
 * Describes the CARDDESIGNTRANSFER table with six column definitions, each behind a get-only
 * property. It also gives a SequenceName and two nested classes of status strings. No key list and
 * no column list are declared.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardDesignTransferTd
    {
        #region Fields
        static DataField gCDT_ID = new DataField("CDT_ID");
        static DataField gCD_ID_ORIG = new DataField("CD_ID_ORIG");
        static DataField gCD_ID_DEST = new DataField("CD_ID_DEST");
        static DataField gCDT_STATUS = new DataField("CDT_STATUS", DataFieldType.String);
        static DataField gCDT_REGDATE = new DataField("CDT_REGDATE", DataFieldType.Date);
        static DataField gCDT_REGUSER = new DataField("CDT_REGUSER");
        #endregion


        #region Properties
        public static string TableName
        {
            get { return "CARDDESIGNTRANSFER"; }
        }
        /// <summary>
        /// Returns the same text as the CDT_ID column name. Callers get only the string, not a
        /// DataField.
        /// </summary>
        public static string SequenceName
        {
            get { return "CDT_ID"; }
        }
        public static DataField _CDT_ID
        {
            get { return gCDT_ID; }
        }
        public static DataField _CD_ID_ORIG
        {
            get { return gCD_ID_ORIG; }
        }
        public static DataField _CD_ID_DEST
        {
            get { return gCD_ID_DEST; }
        }
        public static DataField _CDT_STATUS
        {
            get { return gCDT_STATUS; }
        }
        public static DataField _CDT_REGDATE
        {
            get { return gCDT_REGDATE; }
        }
        public static DataField _CDT_REGUSER
        {
            get { return gCDT_REGUSER; }
        }
        #endregion

        /// <summary>
        /// StatusText and StatusCode pair up by member name: Active goes with "A", Inactive with
        /// "I", and All with string.Empty. These are public static fields without readonly, so any
        /// code can overwrite them for the whole process.
        /// </summary>
        public static class StatusText
        {
            public static string Active = "Ativo";
            public static string Inactive = "Inativo";
            public static string All = "Todos";
        }

        public static class StatusCode
        {
            public static string Active = "A";
            public static string Inactive = "I";
            public static string All = string.Empty;
        }
    }
}
