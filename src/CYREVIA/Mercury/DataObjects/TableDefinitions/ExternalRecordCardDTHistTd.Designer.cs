using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalRecordCardDtHistTd
    {
        #region Table information
        public static string TableName { get { return "EXTERNALRECORDCARDDT_HIST"; } }
        public static string SequenceName { get { return "ERCDH_ID"; } }
        #endregion
        #region DataFieldObjects
        private static CYREVIA.Mercury.DataObjects.DataField gERCDH_ID = new CYREVIA.Mercury.DataObjects.DataField("ERCDH_ID");		// table PK
        private static CYREVIA.Mercury.DataObjects.DataField gERCD_ID = new CYREVIA.Mercury.DataObjects.DataField("ERCD_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gERCDH_STATUS = new CYREVIA.Mercury.DataObjects.DataField("ERCDH_STATUS", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gERCDH_REGDATE = new CYREVIA.Mercury.DataObjects.DataField("ERCDH_REGDATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gERCDH_REGUSER = new CYREVIA.Mercury.DataObjects.DataField("ERCDH_REGUSER", CYREVIA.Mercury.DataObjects.DataFieldType.Text);

        private static readonly List<DataField> _PKFields = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gERCDH_ID																// table PK
        };																			// table Fields for PK

        private static readonly List<DataField> _DisableForUpdateFields = new List<DataField>()
        {
                                                            // Set up all the fields that cannot be updated
        };

        private static readonly List<DataField> _RequiredForInsertFields = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gERCD_ID															// Set up all the default field (Dt Table Mt Dt)
        };																			// table Fields that are required for
        #endregion
        #region DataFields
        public static CYREVIA.Mercury.DataObjects.DataField _ERCDH_ID { get { return gERCDH_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCD_ID { get { return gERCD_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCDH_STATUS { get { return gERCDH_STATUS; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCDH_REGDATE { get { return gERCDH_REGDATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ERCDH_REGUSER { get { return gERCDH_REGUSER; } }
        public static List<DataField> PKFields { get { return _PKFields; } }
        public static List<DataField> SequenceField { get { return _PKFields; } }
        public static List<DataField> DisableForUpdateFields { get { return _DisableForUpdateFields; } }
        public static List<DataField> RequiredForInsertFields { get { return _RequiredForInsertFields; } }
        #endregion
    } //End of class
} //End of namespace
