/*
 * Column metadata for WebProductRechargeTemplate. It has eight DataField definitions, a two-column
 * key, a TableFields list of all columns, and the table name, all through read-only static
 * properties. The lists are built from the same DataField instances the properties return, so a
 * field taken from TableFields is the same object as the matching property.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebProductRechargeTemplateTd
    {
       
        /// <summary>
        /// WPD_ID has the same column name used by the cad-field, tax and condition-link
        /// definitions.
        /// </summary>
        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.DecimalValue);
        private static DataField gWPDRT_SEQNBR = new DataField("WPDRT_SEQNBR", DataFieldType.DecimalValue);
        private static DataField gWPDRT_DESC = new DataField("WPDRT_DESC", DataFieldType.StringValue);
        /// <summary>
        /// Value and priority are both decimal columns.
        /// </summary>
        private static DataField gWPDRT_VALUE = new DataField("WPDRT_VALUE", DataFieldType.DecimalValue);
        private static DataField gWPDRT_PRIORITY = new DataField("WPDRT_PRIORITY", DataFieldType.DecimalValue);
        private static DataField gWPDRT_STATUS = new DataField("WPDRT_STATUS", DataFieldType.StringValue);
        private static DataField gWPDRT_REGDATE = new DataField("WPDRT_REGDATE", DataFieldType.DateTimeValue);
        private static DataField gWPDRT_REGUSER = new DataField("WPDRT_REGUSER", DataFieldType.StringValue);

        /// <summary>
        /// With the key (WPD_ID, WPDRT_SEQNBR), one product can hold many templates. For example,
        /// product 7 may have rows with sequence 1 and 2, and the pair (7, 2) must be unique.
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPD_ID, gWPDRT_SEQNBR };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// The order here puts PRIORITY before VALUE, unlike the declarations, so anything that
        /// walks TableFields sees that order. Each of the eight fields appears once.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>()
            {gWPD_ID, gWPDRT_SEQNBR, gWPDRT_DESC, gWPDRT_PRIORITY, gWPDRT_VALUE, gWPDRT_STATUS, gWPDRT_REGDATE, gWPDRT_REGUSER};
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static string TableName
        {
            get { return "WebProductRechargeTemplate"; }
        }


        public static DataField _WPD_ID
        {
            get
            {
                return gWPD_ID;
            }
        }

        public static DataField _WPDRT_SEQNBR
        {
            get
            {
                return gWPDRT_SEQNBR;
            }
        }

        public static DataField _WPDRT_DESC
        {
            get
            {
                return gWPDRT_DESC;
            }
        }

        public static DataField _WPDRT_VALUE
        {
            get
            {
                return gWPDRT_VALUE;
            }
        }

        public static DataField _WPDRT_PRIORITY
        {
            get
            {
                return gWPDRT_PRIORITY;
            }
        }

        public static DataField _WPDRT_STATUS
        {
            get
            {
                return gWPDRT_STATUS;
            }
        }

        public static DataField _WPDRT_REGDATE
        {
            get
            {
                return gWPDRT_REGDATE;
            }
        }

        public static DataField _WPDRT_REGUSER
        {
            get
            {
                return gWPDRT_REGUSER;
            }
        }






    }
}
