/*
 * Describes the WebContentType table, alias WCT, with just two columns, Numeric WCT_ID and Varchar
 * WCT_DESC. It builds a column list of both and a key list of WCT_ID, all created once by static
 * initializers and shared.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebContentTypeTd
    {
        #region "Instance variables"

        private static DataField gWCT_ID = new DataField("WCT_ID", DataFieldType.Numeric);
        private static DataField gWCT_DESC = new DataField("WCT_DESC", DataFieldType.Varchar);
        /// <summary>
        /// Both lists must stay below the two fields, because static initializers run in textual
        /// order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gWCT_ID, gWCT_DESC
        };
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gWCT_ID
        };
        #endregion
        #region "Propeties"
        public static string TableName
        {
            get { return "WebContentType"; }
        }
        public static string TableAlias
        {
            get { return "WCT"; }
        }
        public static DataField _WCT_ID
        {
            get { return gWCT_ID; }
        }
        public static DataField _WCT_DESC
        {
            get { return gWCT_DESC; }
        }
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// readonly fixes only the reference; the single-entry list returned here can still be
        /// changed by callers.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
    }
}
