/*
 * Describes the UsagePlanAppFare table as nine static DataField objects built when the class is
 * first used. Read-only properties expose them, the table name, the UPFRE alias, the key name, a
 * full column list and a key list. It also declares a Status enum whose members take the letters
 * 'A' and 'I' as values.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa os campos da tabela UsagePlanAppFare (UPFRE)
    /// </summary>
    public static class UsagePlanAppFareTd
    {
        #region Private Variables

        private static DataField gUPFRE_ID = new DataField("UPFRE_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        /// <summary>
        /// The period uses two Date columns, UPFRE_STARTPERIOD and UPFRE_ENDPERIOD, with the end
        /// declared first; the fare amount is a separate Number column.
        /// </summary>
        private static DataField gUPFRE_ENDPERIOD = new DataField("UPFRE_ENDPERIOD", DataFieldType.Date);
        private static DataField gUPFRE_STARTPERIOD = new DataField("UPFRE_STARTPERIOD", DataFieldType.Date);
        private static DataField gUPFRE_FAREVALUE = new DataField("UPFRE_FAREVALUE", DataFieldType.Number);
        private static DataField gUPFRE_REGDATE = new DataField("UPFRE_REGDATE", DataFieldType.Date);
        private static DataField gUPFRE_REGUSER = new DataField("UPFRE_REGUSER", DataFieldType.Varchar);
        private static DataField gUPFRE_STATUS = new DataField("UPFRE_STATUS", DataFieldType.Varchar);

        /// <summary>
        /// Columns are listed alphabetically by name, not in declaration order, so UPFRE_ID is at
        /// index 4 rather than 0; code reading TableFields by position gets this order. The list
        /// must stay below the DataField fields, because static initializers run in text order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() { gAPP_ID, gISS_ID, gUPFRE_ENDPERIOD, gUPFRE_FAREVALUE, gUPFRE_ID, gUPFRE_REGDATE, gUPFRE_REGUSER, gUPFRE_STARTPERIOD, gUPFRE_STATUS };

        private static readonly List<DataField> _PKFields = new List<DataField>() { gUPFRE_ID };


        #endregion

        #region Public Properties

        public static string TableName { get { return "UsagePlanAppFare"; } }

        public static string TableAlias { get { return "UPFRE"; } }

        /// <summary>
        /// Returns the same text as the key column name, UPFRE_ID.
        /// </summary>
        public static string SequenceName { get { return "UPFRE_ID"; } }

        //Public field names
        public static DataField _UPFRE_ID { get { return gUPFRE_ID; } }
        public static DataField _APP_ID { get { return gAPP_ID; } }
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _UPFRE_ENDPERIOD { get { return gUPFRE_ENDPERIOD; } }
        public static DataField _UPFRE_STARTPERIOD { get { return gUPFRE_STARTPERIOD; } }
        public static DataField _UPFRE_FAREVALUE { get { return gUPFRE_FAREVALUE; } }
        public static DataField _UPFRE_REGDATE { get { return gUPFRE_REGDATE; } }
        public static DataField _UPFRE_REGUSER { get { return gUPFRE_REGUSER; } }
        public static DataField _UPFRE_STATUS { get { return gUPFRE_STATUS; } }

        public static List<DataField> TableFields { get { return gTableFields; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion

        #region Enums

        /// <summary>
        /// (char)Status.Active gives 'A' and (int)Status.Active gives 65; the enum's underlying
        /// type is still int.
        /// </summary>
        public enum Status { Active = 'A', Inactive = 'I' };

        #endregion
    }
}
