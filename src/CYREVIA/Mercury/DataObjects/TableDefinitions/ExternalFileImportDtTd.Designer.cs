using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalFileImportDtTd
    {
        #region Table information
        public static string TableName { get { return "EXTERNALFILEIMPORTDT"; } }
        public static string SequenceName { get { return gEFID_ID.Name; } }
        #endregion
        #region DataFieldObjects
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_ID = new CYREVIA.Mercury.DataObjects.DataField("EFID_ID");		// table PK
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_ID = new CYREVIA.Mercury.DataObjects.DataField("EFI_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_LINE = new CYREVIA.Mercury.DataObjects.DataField("EFID_LINE", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_ERROR = new CYREVIA.Mercury.DataObjects.DataField("EFID_ERROR", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_STATUS = new CYREVIA.Mercury.DataObjects.DataField("EFID_STATUS", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_REGDATE = new CYREVIA.Mercury.DataObjects.DataField("EFID_REGDATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_REGDATEINI = new CYREVIA.Mercury.DataObjects.DataField("EFID_REGDATEINI", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_REGDATEEND = new CYREVIA.Mercury.DataObjects.DataField("EFID_REGDATEEND", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gEFID_REGUSER = new CYREVIA.Mercury.DataObjects.DataField("EFID_REGUSER", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static readonly List<DataField> _PKFields = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gEFID_ID																// table PK
        };																			// table Fields for PK
        private static readonly List<DataField> _RequiredFieldsInsert = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gEFID_STATUS, gEFID_REGDATE, gEFID_REGUSER								// Set up all the default field (Dt Table Mt Dt)
        };																			// table Fields that are required for
        #endregion
        #region DataFields
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_ID { get { return gEFID_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_ID { get { return gEFI_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_LINE { get { return gEFID_LINE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_ERROR { get { return gEFID_ERROR; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_STATUS { get { return gEFID_STATUS; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_REGDATE { get { return gEFID_REGDATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_REGDATEINI { get { return gEFID_REGDATEINI; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_REGDATEEND { get { return gEFID_REGDATEEND; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFID_REGUSER { get { return gEFID_REGUSER; } }
        public static List<DataField> PKFields { get { return _PKFields; } }										// table Fields for PK
        public static List<DataField> RequiredFieldsInsert { get { return _RequiredFieldsInsert; } }				// table Fields that are required for Update and Insert
        #endregion
    } //End of class
} //End of namespace
