/*
 * Maps the RECHARGEVALIDITYGROUPS table to static DataField objects: an ID key, a numeric
 * RVG_DAYSTORECHARGE column, a description, and registration and status columns. Callers read the
 * table name, the alias RVG and the key name from properties, and take the full column set or the
 * key set from TableFields and PKFields.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public class RechargeValidityGroupsTd
    {
        #region Private Variables

        private static DataField gRVG_ID = new DataField("RVG_ID", DataFieldType.Number);
        private static DataField gRVG_DAYSTORECHARGE = new DataField("RVG_DAYSTORECHARGE", DataFieldType.Number);
        private static DataField gRVG_DESC = new DataField("RVG_DESC", DataFieldType.Varchar);
        private static DataField gRVG_REGDATE = new DataField("RVG_REGDATE", DataFieldType.Date);
        private static DataField gRVG_REGUSER = new DataField("RVG_REGUSER", DataFieldType.Varchar);
        private static DataField gRVG_STATUS = new DataField("RVG_STATUS", DataFieldType.Varchar);
        /// <summary>
        /// Lists all six columns in declaration order. It sits below them because static
        /// initializers run top to bottom; placed earlier, it would be filled with nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() { gRVG_ID, gRVG_DAYSTORECHARGE, gRVG_DESC, gRVG_REGDATE, gRVG_REGUSER, gRVG_STATUS };
        /// <summary>
        /// Single-column key on RVG_ID, the same text that SequenceName returns.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gRVG_ID };

        #endregion Private Variables

        #region Public Fields

        /// <summary>
        /// Returns the name in upper case, unlike the mixed-case names in sibling definitions; the
        /// string is used exactly as written.
        /// </summary>
        public static string TableName { get { return "RECHARGEVALIDITYGROUPS"; } }
        public static string TableAlias { get { return "RVG"; } }
        public static string SequenceName { get { return "RVG_ID"; } }
        //Public field names
        public static DataField _RVG_ID { get { return gRVG_ID; } }
        public static DataField _RVG_DAYSTORECHARGE { get { return gRVG_DAYSTORECHARGE; } }
        public static DataField _RVG_DESC { get { return gRVG_DESC; } }
        public static DataField _RVG_REGDATE { get { return gRVG_REGDATE; } }
        public static DataField _RVG_REGUSER { get { return gRVG_REGUSER; } }
        public static DataField _RVG_STATUS { get { return gRVG_STATUS; } }
        public static List<DataField> TableFields { get { return gTableFields; } }
        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion Public Fields
    }
}
