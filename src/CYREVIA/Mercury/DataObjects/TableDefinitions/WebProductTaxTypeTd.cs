/*
 * Column metadata for WebProductTaxType, with just an id and a description. It exposes the key,
 * all columns and the table name through read-only static properties.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebProductTaxTypeTd
    {

        private static DataField gWPDTT_ID = new DataField("WPDTT_ID", DataFieldType.DecimalValue);
        private static DataField gWPDTT_DESC = new DataField("WPDTT_DESC", DataFieldType.StringValue);
        



        /// <summary>
        /// This single-column key is the id WebProductTaxTd stores in its WPDTT_ID column.
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPDTT_ID };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// Both columns appear in declaration order; the list must stay below the fields it uses.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>()
            {gWPDTT_ID, gWPDTT_DESC};
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static string TableName
        {
            get { return "WebProductTaxType"; }
        }


        public static DataField _WPDTT_ID
        {
            get
            {
                return gWPDTT_ID;
            }
        }

        public static DataField _WPDTT_DESC
        {
            get
            {
                return gWPDTT_DESC;
            }
        }






    }
}
