using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalRecordCardDtTd
    {
        #region Table information
        public static string TableName { get { return "EXTERNALRECORDCARDDT"; } }
        public static string SequenceName { get { return "ERCD_ID"; } }
        #endregion
        #region DataFieldObjects
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_ID = new CYREVIA.Mercury.DataObjects.DataField("ERCD_ID");		// table PK
        private static CYREVIA.Mercury.DataObjects.DataField gERCM_ID = new CYREVIA.Mercury.DataObjects.DataField("ERCM_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gISS_ID = new CYREVIA.Mercury.DataObjects.DataField("ISS_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gCD_ID = new CYREVIA.Mercury.DataObjects.DataField("CD_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gCRD_SNR = new CYREVIA.Mercury.DataObjects.DataField("CRD_SNR");
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_CTE_ID = new CYREVIA.Mercury.DataObjects.DataField("ERCD_CTE_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_TEMPLATEVERSION = new CYREVIA.Mercury.DataObjects.DataField("ERCD_TEMPLATEVERSION");
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_USR_BIRTHDATE = new CYREVIA.Mercury.DataObjects.DataField("ERCD_USR_BIRTHDATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_ERROR = new CYREVIA.Mercury.DataObjects.DataField("ERCD_ERROR", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_STATUS = new CYREVIA.Mercury.DataObjects.DataField("ERCD_STATUS", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_REGDATE = new CYREVIA.Mercury.DataObjects.DataField("ERCD_REGDATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_REGUSER = new CYREVIA.Mercury.DataObjects.DataField("ERCD_REGUSER", CYREVIA.Mercury.DataObjects.DataFieldType.Text);

        private static readonly List<DataField> _PKFields = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gERCD_ID																// table PK
        };																			// table Fields for PK

        private static readonly List<DataField> _DisableForUpdateFields = new List<DataField>()
        {
            gISS_ID, gCD_ID, gCRD_SNR								// Set up all the fields that cannot be updated
        };
        
        private static readonly List<DataField> _RequiredForInsertFields = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gERCD_REGDATE, gERCD_REGUSER, gERCM_ID													// Set up all the default field (Dt Table Mt Dt)
        };																			// table Fields that are required for
        #endregion
        #region DataFields
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_ID { get { return gERCD_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCM_ID { get { return gERCM_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ISS_ID { get { return gISS_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CD_ID { get { return gCD_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CRD_SNR { get { return gCRD_SNR; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_CTE_ID { get { return gERCD_CTE_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_TEMPLATEVERSION { get { return gERCD_TEMPLATEVERSION; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_USR_BIRTHDATE { get { return gERCD_USR_BIRTHDATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_ERROR { get { return gERCD_ERROR; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_STATUS { get { return gERCD_STATUS; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_REGDATE { get { return gERCD_REGDATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_REGUSER { get { return gERCD_REGUSER; } }
        public static List<DataField> PKFields { get { return _PKFields; } }
        public static List<DataField> SequenceField { get { return _PKFields; } }
        public static List<DataField> DisableForUpdateFields { get { return _DisableForUpdateFields; } }
        public static List<DataField> RequiredForInsertFields { get { return _RequiredForInsertFields; } }
        #endregion
    } //End of class
} //End of namespace
