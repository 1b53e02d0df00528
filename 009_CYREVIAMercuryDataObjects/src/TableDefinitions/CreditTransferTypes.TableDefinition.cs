namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Column layout of the CREDITTRANSFERTYPES table. The name is upper case here, unlike the
    /// other table names in this set.
    /// </summary>
    public static class CreditTransferTypesTd
    {

        public static string TableName
        {
            get { return "CREDITTRANSFERTYPES"; }
        }

        /// <summary>
        /// Sequence name returned for generating CTT_ID values.
        /// </summary>
        public static string SequenceName
        {
            get { return "CTT_ID"; }
        }


        public static DataField _CTT_ID { get { return gCTT_ID; } }
        private static DataField gCTT_ID = new DataField("CTT_ID", DataField.pkInt);

        public static DataField _CTT_DESC { get { return gCTT_DESC; } }
        private static DataField gCTT_DESC = new DataField("CTT_DESC", DataField.pkString);

        public static DataField _CTT_STATUS { get { return gCTT_STATUS; } }
        private static DataField gCTT_STATUS = new DataField("CTT_STATUS", DataField.pkString);

        public static DataField _CTT_REGDATE { get { return gCTT_REGDATE; } }
        private static DataField gCTT_REGDATE = new DataField("CTT_REGDATE", DataField.pkDate);

        public static DataField _CTT_REGUSER { get { return gCTT_REGUSER; } }
        private static DataField gCTT_REGUSER = new DataField("CTT_REGUSER", DataField.pkString);



    }
}
