/*
 * Describes the ProvidersXProviderTypes table, whose rows pair a PRV_ID with a PRVT_CODE, as
 * static DataField column definitions plus the list of primary-key fields. The key is composite,
 * so a lookup or update built from PKFields needs both the integer PRV_ID and the string
 * PRVT_CODE.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProvidersXProviderTypesTd
    {
        public static string TableName
        {
            get { return "ProvidersXProviderTypes"; }
        }

        public static DataField _PRV_ID { get { return gPRV_ID; } }
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Int);

        public static DataField _PRVT_CODE { get { return gPRVT_CODE; } }
        private static DataField gPRVT_CODE = new DataField("PRVT_CODE", DataFieldType.String);

        public static DataField _PRVST_ID { get { return gPRVST_ID; } }
        private static DataField gPRVST_ID = new DataField("PRVST_ID", DataFieldType.Int);

        public static DataField _PRVPRVT_EXPPERIOD { get { return gPRVPRVT_EXPPERIOD; } }
        private static DataField gPRVPRVT_EXPPERIOD = new DataField("PRVPRVT_EXPPERIOD", DataFieldType.Int);

        public static DataField _PRVPRVT_STATUS { get { return gPRVPRVT_STATUS; } }
        private static DataField gPRVPRVT_STATUS = new DataField("PRVPRVT_STATUS", DataFieldType.String);

        public static DataField _PRVPRVT_REGUSER { get { return gPRVPRVT_REGUSER; } }
        private static DataField gPRVPRVT_REGUSER = new DataField("PRVPRVT_REGUSER", DataFieldType.String);

        public static DataField _PRVPRVT_REGDATE { get { return gPRVPRVT_REGDATE; } }
        private static DataField gPRVPRVT_REGDATE = new DataField("PRVPRVT_REGDATE", DataFieldType.Date);
        
        /// <summary>
        /// Static initializers run in text order, so this list must stay below gPRV_ID and
        /// gPRVT_CODE; moved above them it would hold nulls. readonly only stops the field from
        /// being reassigned; the list's contents can still change.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gPRV_ID,
                gPRVT_CODE
            };

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

    }
}
