using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalRecordCardMtTd
    {
        #region Table information
        public static string TableName { get { return "EXTERNALRECORDCARDMT"; } }
        public static string SequenceName { get { return "ERCM_ID"; } }
        #endregion
        #region DataFieldObjects
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_ID = new CYREVIA.Mercury.DataObjects.DataField("ERCM_ID");		// table PK
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_DATE = new CYREVIA.Mercury.DataObjects.DataField("ERCM_DATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_STATUS = new CYREVIA.Mercury.DataObjects.DataField("ERCM_STATUS", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_REGDATE = new CYREVIA.Mercury.DataObjects.DataField("ERCM_REGDATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_REGUSER = new CYREVIA.Mercury.DataObjects.DataField("ERCM_REGUSER", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_FILENAME = new CYREVIA.Mercury.DataObjects.DataField("ERCM_FILENAME");
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_REGQTY = new CYREVIA.Mercury.DataObjects.DataField("ERCM_REGQTY");
        #endregion
        #region DataFields
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_ID { get { return gERCM_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_DATE { get { return gERCM_DATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_STATUS { get { return gERCM_STATUS; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_REGDATE { get { return gERCM_REGDATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_REGUSER { get { return gERCM_REGUSER; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_FILENAME { get { return gERCM_FILENAME; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_REGQTY { get { return gERCM_REGQTY; } }
        #endregion
    } //End of class
} //End of namespace
