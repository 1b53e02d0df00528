/*
 * Column metadata for WebProductCondition: DataField names and types for six columns, exposed
 * through read-only static properties, with the table name and a one-column key. It has no
 * TableFields list, so code that needs every column must list the properties itself.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebProductConditionTd
    {

        /// <summary>
        /// WPDC_ID is the column the WebProductxWebProductCondition link table and its _WPB enum
        /// values refer to.
        /// </summary>
        private static DataField gWPDC_ID = new DataField("WPDC_ID", DataFieldType.DecimalValue);
        private static DataField gWPDC_DESC = new DataField("WPDC_DESC", DataFieldType.StringValue);
        private static DataField gWPDC_COMMENT = new DataField("WPDC_COMMENT", DataFieldType.StringValue);
        private static DataField gWPDC_STATUS = new DataField("WPDC_STATUS", DataFieldType.StringValue);
        /// <summary>
        /// Only the registration date is DateTimeValue; the status and user audit columns are
        /// strings.
        /// </summary>
        private static DataField gWPDC_REGDATE = new DataField("WPDC_REGDATE", DataFieldType.DateTimeValue);
        private static DataField gWPDC_REGUSER = new DataField("WPDC_REGUSER", DataFieldType.StringValue);
        


        public static string TableName
        {
            get { return "WebProductCondition"; }
        }


        public static DataField _WPDC_ID
        {
            get
            {
                return gWPDC_ID;
            }
        }

        public static DataField _WPDC_DESC
        {
            get
            {
                return gWPDC_DESC;
            }
        }

        public static DataField _WPDC_COMMENT
        {
            get
            {
                return gWPDC_COMMENT;
            }
        }

        public static DataField _WPDC_STATUS
        {
            get
            {
                return gWPDC_STATUS;
            }
        }

        public static DataField _WPDC_REGDATE
        {
            get
            {
                return gWPDC_REGDATE;
            }
        }

        public static DataField _WPDC_REGUSER
        {
            get
            {
                return gWPDC_REGUSER;
            }
        }
                


        /// <summary>
        /// The single-column key reuses gWPDC_ID, which is declared above; moving this list above
        /// the fields would give it a null entry.
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPDC_ID };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }


    }
}
