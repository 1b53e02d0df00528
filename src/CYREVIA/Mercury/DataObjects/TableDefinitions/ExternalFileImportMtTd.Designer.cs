using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalFileImportMtTd
    {
        #region Table information
        public static string TableName { get { return "EXTERNALFILEIMPORTMT"; } }
        public static string SequenceName { get { return gEFI_ID.Name; } }
        #endregion
        #region DataFieldObjects
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_ID = new CYREVIA.Mercury.DataObjects.DataField("EFI_ID");		// table PK
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_FILENAME = new CYREVIA.Mercury.DataObjects.DataField("EFI_FILENAME", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_REGQTY = new CYREVIA.Mercury.DataObjects.DataField("EFI_REGQTY");
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_HASH = new CYREVIA.Mercury.DataObjects.DataField("EFI_HASH", CYREVIA.Mercury.DataObjects.DataFieldType.String);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_FILESIZE = new CYREVIA.Mercury.DataObjects.DataField("EFI_FILESIZE");
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_TYPE = new CYREVIA.Mercury.DataObjects.DataField("EFI_TYPE", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_EXTCODE = new CYREVIA.Mercury.DataObjects.DataField("EFI_EXTCODE", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_STATUS = new CYREVIA.Mercury.DataObjects.DataField("EFI_STATUS", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_REGDATE = new CYREVIA.Mercury.DataObjects.DataField("EFI_REGDATE", CYREVIA.Mercury.DataObjects.DataFieldType.Date);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_REGUSER = new CYREVIA.Mercury.DataObjects.DataField("EFI_REGUSER", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gEFI_VERSION = new CYREVIA.Mercury.DataObjects.DataField("EFI_VERSION");
        private static CYREVIA.Mercury.DataObjects.DataField gQTD_STATUS_A = new CYREVIA.Mercury.DataObjects.DataField("QTD_STATUS_A", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gQTD_STATUS_W = new CYREVIA.Mercury.DataObjects.DataField("QTD_STATUS_W", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gQTD_STATUS_E = new CYREVIA.Mercury.DataObjects.DataField("QTD_STATUS_E", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gQTD_STATUS_R = new CYREVIA.Mercury.DataObjects.DataField("QTD_STATUS_R", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static CYREVIA.Mercury.DataObjects.DataField gQTD_TOTAL = new CYREVIA.Mercury.DataObjects.DataField("QTD_TOTAL", CYREVIA.Mercury.DataObjects.DataFieldType.Text);
        private static readonly List<DataField> _PKFields = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gEFI_ID																	// table PK
        };																			// table Fields for PK
        private static readonly List<DataField> _RequiredFieldsInsert = new List<CYREVIA.Mercury.DataObjects.DataField>()
        {
            gEFI_FILENAME, gEFI_TYPE, gEFI_STATUS, gEFI_REGDATE, gEFI_VERSION		// Set up all the default field (Dt Table Mt Dt)
        };																			// table Fields that are required for
        #endregion
        #region DataFields
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_ID { get { return gEFI_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_FILENAME { get { return gEFI_FILENAME; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_REGQTY { get { return gEFI_REGQTY; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_HASH { get { return gEFI_HASH; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_FILESIZE { get { return gEFI_FILESIZE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_TYPE { get { return gEFI_TYPE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_EXTCODE { get { return gEFI_EXTCODE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_STATUS { get { return gEFI_STATUS; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_REGDATE { get { return gEFI_REGDATE; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_REGUSER { get { return gEFI_REGUSER; } }
        public static CYREVIA.Mercury.DataObjects.DataField _EFI_VERSION { get { return gEFI_VERSION; } }
        public static CYREVIA.Mercury.DataObjects.DataField _QTD_STATUS_A { get { return gQTD_STATUS_A; } }
        public static CYREVIA.Mercury.DataObjects.DataField _QTD_STATUS_W { get { return gQTD_STATUS_W; } }
        public static CYREVIA.Mercury.DataObjects.DataField _QTD_STATUS_E { get { return gQTD_STATUS_E; } }
        public static CYREVIA.Mercury.DataObjects.DataField _QTD_STATUS_R { get { return gQTD_STATUS_R; } }
        public static CYREVIA.Mercury.DataObjects.DataField _QTD_TOTAL { get { return gQTD_TOTAL; } }
        public static List<DataField> PKFields { get { return _PKFields; } }										// table Fields for PK
        public static List<DataField> RequiredFieldsInsert { get { return _RequiredFieldsInsert; } }				// table Fields that are required for Update and Insert
        #endregion
    } //End of class
} //End of namespace
