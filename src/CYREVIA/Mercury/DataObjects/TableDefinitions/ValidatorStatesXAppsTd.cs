/*
 * Describes the VALIDATORSTATESXAPPS table, alias VSAPP, with one static DataField per column:
 * three Numeric ID columns, a Varchar status, a Date registration date and a Varchar registration
 * user. Unlike its neighbours it builds no TableFields or PKFields list, so callers can reach
 * these columns only one at a time through the properties.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorStatesXAppsTd
    {
        public static string TableName
        {
            get { return "VALIDATORSTATESXAPPS"; }
        }

        public static string TableAlias
        {
            get { return "VSAPP"; }
        }

        /// <summary>
        /// These six fields are the whole definition; nothing here marks which of them form a key.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Numeric);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Numeric);
        private static DataField gVS_ID = new DataField("VS_ID", DataFieldType.Numeric);
        private static DataField gVSAPP_STATUS = new DataField("VSAPP_STATUS", DataFieldType.Varchar);
        private static DataField gVSAPP_REGDATE = new DataField("VSAPP_REGDATE", DataFieldType.Date);
        private static DataField gVSAPP_REGUSER = new DataField("VSAPP_REGUSER", DataFieldType.Varchar);

        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }
        public static DataField _APP_ID
        {
            get { return gAPP_ID; }
        }
        public static DataField _VS_ID
        {
            get { return gVS_ID; }
        }
        public static DataField _VSAPP_STATUS
        {
            get { return gVSAPP_STATUS; }
        }
        public static DataField _VSAPP_REGDATE
        {
            get { return gVSAPP_REGDATE; }
        }
        public static DataField _VSAPP_REGUSER
        {
            get { return gVSAPP_REGUSER; }
        }
    }
}
