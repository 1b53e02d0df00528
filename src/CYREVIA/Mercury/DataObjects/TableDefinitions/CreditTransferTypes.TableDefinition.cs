/*
 * Describes one database table for the data-object layer: its name, the sequence name used with
 * it, and one static DataField per column, each pairing a column name with its DataFieldType.
 * Callers read these static members rather than writing table and column names as literals.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CreditTransferTypesTd
    {

        public static string TableName
        {
            get { return "CREDITTRANSFERTYPES"; }
        }

        /// <summary>
        /// Returns the same text as the CTT_ID column name.
        /// </summary>
        public static string SequenceName
        {
            get { return "CTT_ID"; }
        }


        public static DataField _CTT_ID { get { return gCTT_ID; } }
        private static DataField gCTT_ID = new DataField("CTT_ID", DataFieldType.Int);

        public static DataField _CTT_DESC { get { return gCTT_DESC; } }
        private static DataField gCTT_DESC = new DataField("CTT_DESC", DataFieldType.String);

        public static DataField _CTT_STATUS { get { return gCTT_STATUS; } }
        private static DataField gCTT_STATUS = new DataField("CTT_STATUS", DataFieldType.String);

        public static DataField _CTT_REGDATE { get { return gCTT_REGDATE; } }
        private static DataField gCTT_REGDATE = new DataField("CTT_REGDATE", DataFieldType.Date);

        public static DataField _CTT_REGUSER { get { return gCTT_REGUSER; } }
        private static DataField gCTT_REGUSER = new DataField("CTT_REGUSER", DataFieldType.String);



    }
}
