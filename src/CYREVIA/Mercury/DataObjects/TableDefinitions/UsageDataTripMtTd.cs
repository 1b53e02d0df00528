/*
 * Names the USAGEDATATRIPMT table and alias and exposes its UDTM_ID column as a Number DataField,
 * a column name that SAPIntegrationDtTd also declares.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UsageDataTripMtTd
    {

        public static string TableName { get { return "USAGEDATATRIPMT"; } }
        public static string TableAlias { get { return "UDTM"; } }

        public static DataField _UDTM_ID { get { return gUDTM_ID; } }
        private static DataField gUDTM_ID = new DataField("UDTM_ID", DataFieldType.Number);

    }
}
