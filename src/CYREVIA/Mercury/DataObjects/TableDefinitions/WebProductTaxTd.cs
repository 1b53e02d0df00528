/*
 * Column metadata for WebProductTax: ten DataField definitions, a one-column key, a TableFields
 * list and the table name, each behind a read-only static property. Rows refer to a product
 * through WPD_ID and to a tax type through WPDTT_ID, using the same column names as the
 * WebProductTaxTypeTd key. Both lists are built from the static fields above them. C# runs static
 * initializers in text order, so the field declarations must stay first or the lists would hold
 * nulls.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebProductTaxTd
    {

        /// <summary>
        /// WPDT_ID alone is the key; WPD_ID is an ordinary column here, not part of the key as it
        /// is for cad fields and recharge templates.
        /// </summary>
        private static DataField gWPDT_ID = new DataField("WPDT_ID", DataFieldType.DecimalValue);
        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.DecimalValue);
        /// <summary>
        /// WPDTT_ID has the same column name as the WebProductTaxTypeTd key.
        /// </summary>
        private static DataField gWPDTT_ID = new DataField("WPDTT_ID", DataFieldType.DecimalValue);
        /// <summary>
        /// The min, max and admin-tax columns are all DecimalValue, so any conversion check treats
        /// them as numbers.
        /// </summary>
        private static DataField gWPDT_MINVALUE = new DataField("WPDT_MINVALUE", DataFieldType.DecimalValue);
        private static DataField gWPDT_MAXVALUE = new DataField("WPDT_MAXVALUE", DataFieldType.DecimalValue);
        private static DataField gWPDT_ADMINTAX = new DataField("WPDT_ADMINTAX", DataFieldType.DecimalValue);
        /// <summary>
        /// PM_CODE has no WPDT_ prefix, unlike the other columns of this table.
        /// </summary>
        private static DataField gPM_CODE = new DataField("PM_CODE", DataFieldType.DecimalValue);
        private static DataField gWPDT_STATUS = new DataField("WPDT_STATUS", DataFieldType.StringValue);
        private static DataField gWPDT_REGDATE = new DataField("WPDT_REGDATE", DataFieldType.DateTimeValue);
        private static DataField gWPDT_REGUSER = new DataField("WPDT_REGUSER", DataFieldType.StringValue);
        



        /// <summary>
        /// The key is just the row's own id, so several rows may share one WPD_ID.
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPDT_ID };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// Lists all ten columns in the order they are declared.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>()
            {gWPDT_ID, gWPD_ID, gWPDTT_ID, gWPDT_MINVALUE, gWPDT_MAXVALUE, gWPDT_ADMINTAX, gPM_CODE, gWPDT_STATUS, gWPDT_REGDATE, gWPDT_REGUSER};
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static string TableName
        {
            get { return "WebProductTax"; }
        }


        public static DataField _WPDT_ID
        {
            get
            {
                return gWPDT_ID;
            }
        }

        public static DataField _WPD_ID
        {
            get
            {
                return gWPD_ID;
            }
        }

        public static DataField _WPDTT_ID
        {
            get
            {
                return gWPDTT_ID;
            }
        }

        public static DataField _WPDT_MINVALUE
        {
            get
            {
                return gWPDT_MINVALUE;
            }
        }

        public static DataField _WPDT_MAXVALUE
        {
            get
            {
                return gWPDT_MAXVALUE;
            }
        }

        public static DataField _WPDT_ADMINTAX
        {
            get
            {
                return gWPDT_ADMINTAX;
            }
        }

        public static DataField _PM_CODE
        {
            get
            {
                return gPM_CODE;
            }
        }

        public static DataField _WPDT_STATUS
        {
            get
            {
                return gWPDT_STATUS;
            }
        }

        public static DataField _WPDT_REGDATE
        {
            get
            {
                return gWPDT_REGDATE;
            }
        }

        public static DataField _WPDT_REGUSER
        {
            get
            {
                return gWPDT_REGUSER;
            }
        }






    }
}
