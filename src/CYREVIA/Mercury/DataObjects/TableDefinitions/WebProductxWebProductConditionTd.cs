/*
 * Column metadata for WebProductxWebProductCondition, which links WPD_ID to a WPDC_ID with a
 * sequence number and audit columns. It exposes each DataField, a three-column key, all columns
 * and the table name through read-only static properties. It also holds the _WPB enum of condition
 * ids. The lists reuse the field instances, so they must be declared after them.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WebProductxWebProductConditionTd
    {
        /// <summary>
        /// Web product conditions (WPDC_ID) the code checks for; the WEBPRODUCTCONDITION rows
        /// carry these ids.
        /// </summary>
        public enum _WPB
        {
            /// <summary>
            /// The explicit 1 must stay equal to the stored id; renumbering the enum would silently
            /// stop the match.
            /// </summary>
            DeliverableMessageAfterScheduleCall = 1
        }

        private static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.DecimalValue);
        private static DataField gWPDC_ID = new DataField("WPDC_ID", DataFieldType.DecimalValue);
        private static DataField gWPDWPDC_SEQNBR = new DataField("WPDWPDC_SEQNBR", DataFieldType.DecimalValue);
        private static DataField gWPDWPDC_STATUS = new DataField("WPDWPDC_STATUS", DataFieldType.StringValue);
        private static DataField gWPDWPDC_REGDATE = new DataField("WPDWPDC_REGDATE", DataFieldType.DateTimeValue);
        private static DataField gWPDWPDC_REGUSER = new DataField("WPDWPDC_REGUSER", DataFieldType.StringValue);

        /// <summary>
        /// The sequence number is part of the key, so one product and condition pair may appear
        /// several times, as (5, 1, 1) and (5, 1, 2).
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWPD_ID, gWPDC_ID, gWPDWPDC_SEQNBR };

        /// <summary>
        /// Holds all six columns in declaration order; PKFields and TableFields below only return
        /// these lists.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>()
            { gWPD_ID, 
              gWPDC_ID, 
              gWPDWPDC_SEQNBR,
              gWPDWPDC_STATUS,
              gWPDWPDC_REGDATE, 
              gWPDWPDC_REGUSER };

        public static string TableName
        {
            get { return "WebProductxWebProductCondition"; }
        }

        public static DataField _WPD_ID
        {
            get
            {
                return gWPD_ID;
            }
        }

        public static DataField _WPDC_ID
        {
            get
            {
                return gWPDC_ID;
            }
        }

        public static DataField _WPDWPDC_SEQNBR
        {
            get
            {
                return gWPDWPDC_SEQNBR;
            }
        }

        public static DataField _WPDWPDC_STATUS
        {
            get
            {
                return gWPDWPDC_STATUS;
            }
        }

        public static DataField _WPDWPDC_REGDATE
        {
            get
            {
                return gWPDWPDC_REGDATE;
            }
        }

        public static DataField _WPDWPDC_REGUSER
        {
            get
            {
                return gWPDWPDC_REGUSER;
            }
        }

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
    }
}
