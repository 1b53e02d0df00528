/*
 * Names six QuoteLimitUse columns as DataFields, together with a sequence name and a table name,
 * with no alias and no primary-key list. The two ID columns are typed Number. The other four are
 * built from the column name alone, so their type is whatever the one-argument DataField
 * constructor sets.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class QuoteLimitUseDetailsTd
    {

        public static string SequenceName { get { return "QLU_ID"; } }
        /// <summary>
        /// This table name and the sequence name above are the same strings that QuoteLimitUseTd
        /// returns.
        /// </summary>
        public static string TableName { get { return "QuoteLimitUse"; } }

        public static DataField _AAURM_ID { get { return gAAURM_ID; } }
        public static DataField _PUT_ID { get { return gPUT_ID; } }
        public static DataField _UQT_CODE { get { return gUQT_CODE; } }
        public static DataField _AAURD_STATUS { get { return gAAURD_STATUS; } }
        public static DataField _AAURD_REGDATE { get { return gAAURD_REGDATE; } }
        public static DataField _AAURD_REGUSER { get { return gAAURD_REGUSER; } }

        #region Fields

        private static DataField gAAURM_ID = new DataField("AAURM_ID", DataFieldType.Number);
        private static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.Number);
        private static DataField gUQT_CODE = new DataField("UQT_CODE");
        private static DataField gAAURD_STATUS = new DataField("AAURD_STATUS");
        private static DataField gAAURD_REGDATE = new DataField("AAURD_REGDATE");
        private static DataField gAAURD_REGUSER = new DataField("AAURD_REGUSER");



        #endregion
    }
}
