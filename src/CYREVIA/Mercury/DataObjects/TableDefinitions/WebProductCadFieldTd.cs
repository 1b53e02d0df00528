/*
 * Column metadata for WebProductCadField. It holds a fixed DataField name and type for each
 * column, exposed through read-only static properties, plus the table name and a two-column key.
 * Unlike several sibling definitions, it has no TableFields list.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebProductCadFieldTd
    {
        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.DecimalValue);
        private static DataField gWPDCF_SEQNBR = new DataField("WPDCF_SEQNBR", DataFieldType.DecimalValue);
        private static DataField gWPDCF_FIELDNAME = new DataField("WPDCF_FIELDNAME", DataFieldType.StringValue);
        /// <summary>
        /// The not-null and allow-update columns are stored as decimal values, not booleans.
        /// </summary>
        private static DataField gWPDCF_NOTNULL = new DataField("WPDCF_NOTNULL", DataFieldType.DecimalValue);
        private static DataField gWPDCF_ALLOWUPDATE = new DataField("WPDCF_ALLOWUPDATE", DataFieldType.DecimalValue);


        public static string TableName
        {
            get { return "WebProductCadField"; }
        }


        public static DataField _WPD_ID
        {
            get
            {
                return gWPD_ID;
            }
        }

        public static DataField _WPDCF_SEQNBR
        {
            get
            {
                return gWPDCF_SEQNBR;
            }
        }

        public static DataField _WPDCF_FIELDNAME
        {
            get
            {
                return gWPDCF_FIELDNAME;
            }
        }

        public static DataField _WPDCF_NOTNULL
        {
            get
            {
                return gWPDCF_NOTNULL;
            }
        }

        public static DataField _WPDCF_ALLOWUPDATE
        {
            get
            {
                return gWPDCF_ALLOWUPDATE;
            }
        }        

        /// <summary>
        /// A composite key of WPD_ID and WPDCF_SEQNBR allows several rows per WPD_ID, one for each
        /// sequence number. It reuses the same DataField instances the properties return. The list
        /// must stay after those fields, because static initializers run in text order.
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPD_ID, gWPDCF_SEQNBR };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }




    }
}
