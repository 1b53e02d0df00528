/*
 * Describes the WebContentGroup table, alias WCG, as five static DataField columns, a column list
 * of all five and a key list holding WCG_ID. The name is returned in mixed case, unlike the
 * uppercase names of the other definitions. Fields and lists are created once by static
 * initializers and shared.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebContentGroupTd
    {
        #region "Instance variables"

        private static DataField gWCG_ID = new DataField("WCG_ID", DataFieldType.Numeric);
        private static DataField gWCG_DESC = new DataField("WCG_DESC", DataFieldType.Varchar);
        private static DataField gWCG_STATUS = new DataField("WCG_STATUS", DataFieldType.Varchar);
        private static DataField gWCG_REGDATE = new DataField("WCG_REGDATE", DataFieldType.Date);
        private static DataField gWCG_REGUSER = new DataField("WCG_REGUSER", DataFieldType.Varchar);
        /// <summary>
        /// Lists all five fields in declaration order. It must follow them, since static
        /// initializers run top to bottom and would otherwise capture nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gWCG_ID, gWCG_DESC, gWCG_STATUS, gWCG_REGDATE, gWCG_REGUSER
        };
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gWCG_ID
        };
        #endregion
        #region "Propeties"
        /// <summary>
        /// These getters return literals, so, unlike the lists, they can sit after the fields
        /// without depending on initialization order.
        /// </summary>
        public static string TableName
        {
            get { return "WebContentGroup"; }
        }
        public static string TableAlias
        {
            get { return "WCG"; }
        }
        public static DataField _WCG_ID
        {
            get { return gWCG_ID; }
        }
        public static DataField _WCG_DESC
        {
            get { return gWCG_DESC; }
        }
        public static DataField _WCG_STATUS
        {
            get { return gWCG_STATUS; }
        }
        public static DataField _WCG_REGDATE
        {
            get { return gWCG_REGDATE; }
        }
        public static DataField _WCG_REGUSER
        {
            get { return gWCG_REGUSER; }
        }

        /// <summary>
        /// Returns the shared list instance; callers that modify it change it for everyone.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
    }
}
